using UnityEngine;

public class LoadNextLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the next scene in build order as soon as this one starts.
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
