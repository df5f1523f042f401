using UnityEngine;

// Runs the main menu: waits for the intro (IntroSceneManager) on the first visit, then plays
// the music, fades in and loads the game of the machine that is tapped.
[RequireComponent(typeof(AudioSource))]
public class NewMainMenuManager : MonoBehaviour {

	public static NewMainMenuManager instance = null;
	public static bool isIntroNeeded = true;

	public GameObject introOverlay;		// the parent of IntroSceneManager and its quit button
	public MainMenuFadeout fadeout;

	private bool _guiEnabled = false;
	private bool _loading = false;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if(!isIntroNeeded)
		{
			if(introOverlay != null)
			{
				introOverlay.SetActive(false);
				Destroy(introOverlay);
			}
			EnableAllGUI();
			DoAfterAd();
		}
	}

	public void EnableAllGUI()
	{
		_guiEnabled = true;
	}

	public void DoAfterAd()
	{
		GetComponent<AudioSource>().Play();
		if(fadeout != null)
			fadeout.FadeIn();
	}

	// UIButtonMessage of a game machine: loads the scene named after the machine.
	public void OnMachineClicked()
	{
		if(_guiEnabled && !_loading && UIButtonMessage.clickedObject != null)
		{
			_loading = true;
			Application.LoadLevel(UIButtonMessage.clickedObject.name);
		}
	}
}
