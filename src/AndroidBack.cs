using UnityEngine;

public class AndroidBack : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Android's back button arrives as Escape; it returns to the main menu.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("MainMenu");
	}
}
