using UnityEngine;

public class AndroidExit : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Android's back button arrives as Escape; here it quits the app.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
