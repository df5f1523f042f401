/*
 * Plays a splash movie, then, if online, asks BabyAdsManager for ads and shows one on this
 * object's material. Once ads are ready, the ad stays for 5 seconds; tapping it opens its link,
 * and tapping the quit button leaves early. GoMainMenu hands control to NewMainMenuManager and
 * destroys the parent object. It runs only once, whether reached by timeout, quit, or being
 * offline.
 */
using UnityEngine;
using System.Collections;

public class IntroSceneManager : MonoBehaviour 
{
	/// <summary>
	/// The first instance to wake keeps the slot; later ones do not overwrite it.
	/// </summary>
	public static IntroSceneManager instance = null;
	
	
	public NewMainMenuManager mainMenuManager;
	bool doOnce = true;
	
	/// <summary>
	/// Counts down only after ads are ready; at zero, Update calls GoMainMenu.
	/// </summary>
	float timeCounter = 5.0f;
	public GameObject quitButton;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		
		// Read once here; GoMainMenu calls into it, so the menu manager's instance must already
		// exist.
		mainMenuManager = NewMainMenuManager.instance;
		
		quitButton.active = false;  // don't show quit button untill movie is over
	}
		
	IEnumerator Start () {
		Handheld.PlayFullScreenMovie ("splash.mp4", new Color(0, 0, 0, 0), FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
		yield return 0;
		// After the movie call, waits one frame and half a second before showing the quit button
		// and requesting ads.
		yield return new WaitForSeconds(.5f);
		quitButton.active = true;// don't show quit button untill movie is over
		ShowAd();
	}
	
	public bool markedForDestroy = false;
	
	void Update ()
	{
		if(BabyAdsManager.instance.isReady)
		{
			timeCounter -= Time.deltaTime;
			if(timeCounter <= 0.0f)
			{
				GoMainMenu();
			}
			// On the first ready frame, GetNextAd is called 1 to 9 times, so the shown ad varies
			// between launches.
			if(doOnce == true)
			{
				quitButton.active = true;
				doOnce = false;
				int adsToSkip = UnityEngine.Random.Range(1, 10);
				for (int i = 0; i < adsToSkip; ++i)
				{
					BabyAdsManager.instance.GetNextAd();
				}	
				BabyAdsManager.instance.SetTextureByAd(BabyAdsManager.instance.currentAd, GetComponent<Renderer>().material);
				
			}
			RaycastHit hit;
			// Only the first touch's began phase counts. A raycast up to 1000 units is matched
			// against this object's collider (the ad) and the quit button's collider.
			if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began && Physics.Raycast(Camera.main.ScreenPointToRay(Input.touches[0].position), out hit, 1000.0f))
			{
				if(hit.collider == GetComponent<Collider>())
				{
					Debug.Log("pressed pic");
					if(BabyAdsManager.instance.currentAd.linkURL != null && BabyAdsManager.instance.currentAd.linkURL != string.Empty)
					{
						Application.OpenURL(BabyAdsManager.instance.currentAd.linkURL);
					}
				}
				else if(hit.collider == quitButton.GetComponent<Collider>())
				{
					GoMainMenu();	
				}
			}
		}
	}
	
	void ShowAd()
	{
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			Debug.Log ("Loading Commercials - internet is on");
			BabyAdsManager.instance.TryGetAds(BabyAdsManager.AdsLink);
		}
		else
		{
			GoMainMenu();
		}
	}
	
	public void GoMainMenu()
	{
		// Update keeps calling this every frame once the timer reaches zero, and the quit and
		// offline paths can call it too; the flag makes the handoff happen once.
		if(!markedForDestroy)
		{
			markedForDestroy = true;
			if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			{	
				if(BabyAdsManager.instance != null)
				{
					Debug.Log("Loading Inner Commercials - internet is on");
					// Requests the inner ad set before leaving the intro.
					BabyAdsManager.instance.TryGetAds(BabyAdsManager.AdsInnerLink);
				}
			}
			NewMainMenuManager.isIntroNeeded = false;
			mainMenuManager.EnableAllGUI();
			mainMenuManager.DoAfterAd();
			Destroy(transform.parent.gameObject);
		}
	}
}
