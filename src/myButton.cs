using UnityEngine;

// The label of a legacy button; XMLUtil sets its text in the selected language.
public class myButton : MonoBehaviour {

	public string text;
}
