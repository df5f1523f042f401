using UnityEngine;

// Marks a legacy button: ButtonsGUIManager raises SceneButton with it when it is pressed and released.
public class GUIButton : MonoBehaviour {
}
