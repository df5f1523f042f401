using UnityEngine;
using System.Collections;

public class advertisingManager : MonoBehaviour {
	public Camera cam;
	public GameObject tex;
	public Renderer ad;

	private RaycastHit hit;
	private bool quitButton;
	private string hitName;
	private bool canReadTouch;

	void Awake()
	{
		canReadTouch = true;
		quitButton = false;
		tex = GameObject.Find("tex");
	}

	// Use this for initialization
	void Start () 
	{
		// Without a click, the ad closes after 5 seconds.
		StartCoroutine("StartAd");
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckMouseClick();
		if(quitButton)
		{
			// Input is cut off before loading, so no click is processed during the transition.
			canReadTouch = false;
			Destroy(tex);
			quitButton = false;
			Application.LoadLevel("MainMenu");
		}
	}

	IEnumerator StartAd()
	{
		yield return new WaitForSeconds(5);
		quitButton = true;
	}

	/// <summary>
	/// A click counts only when the press and release rays hit objects with the same name within
	/// 100 units.
	/// </summary>
	void CheckMouseClick()
	{

		//if any mouse button is pressed
		if(Input.GetMouseButtonDown(0) && canReadTouch)
		{
			//if the ray hits something
			if( Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit , 100)) 
			{
				//check if it hit anything
				if (hit.transform != null)
					hitName = hit.transform.name;
				else
					hitName = null;
			}
			else
				hitName = null;
		}
		
		else if(Input.GetMouseButtonUp(0) && canReadTouch)
		{
			//if the ray hits something
			if( Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit , 100 ) && hit.transform != null && hitName == hit.transform.name) 
				CheckHit(hitName);
		}
	}

	void CheckHit(string hitName)
	{
		// "ad" opens the stored URL, and "quitBtn" leaves through the same path as the timeout.
		if(hitName == "ad")
		{
			Application.OpenURL(staticsManager.AdUrl);
		}
		else if(hitName == "quitBtn")
		{
			quitButton = true;
		}
	}

}
