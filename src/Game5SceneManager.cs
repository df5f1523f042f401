/*
 * Runs a colour-matching round: the player sees a picture, hears its name and presses one of six
 * colour buttons to turn a wheel. Start runs LevelStartRoutine, which loads a picture from a
 * shuffled sequence, spins the wheel and plays the instructions before enabling input. A button
 * press runs SpinWheel; iTween then calls OnSpinWheelOver by name, which fades the chosen colour
 * and goes to the correct or wrong handler, depending on the colour letter read from the sprite
 * name. inputEnabled and currAngle are the state each step reads or sets, and Update keeps the
 * characters animating and lowers the music while voices play.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Game5SceneManager : MonoBehaviour
{
	/// <summary>
	/// Z rotation the wheel is turned to for each colour button; the same values are compared with
	/// currAngle to decide which colour sprite, voice clip and letter apply.
	/// </summary>
	private const float RED_ANGLE = 180;
	private const float GRAY_ANGLE = 0;
	private const float PURPLE_ANGLE = 60;
	private const float ORANGE_ANGLE = 120;
	private const float GREEN_ANGLE = 240;
	private const float YELLOW_ANGLE = 300;
	/// <summary>
	/// Number of pictures in the shuffled sequence; Awake fills it with 1 to 24.
	/// </summary>
	private const int AMOUNT_OF_IMAGES = 24;
	
	/// <summary>
	/// Gates the six colour buttons; it is cleared as soon as a spin starts and set again only
	/// after the answer's feedback has finished, so presses during a spin are ignored.
	/// </summary>
	public bool inputEnabled = false;
	/// <summary>
	/// Once set by ZeppelinButton, this class never clears it, so input stays off and Update keeps
	/// fading the music toward silence.
	/// </summary>
	public bool pressedZeppelin = false;
	
	private int currImageNumber;
	private float currAngle;
	
	#region SFX and SFX variables
	public AudioSource themeMusicPlayer;
	public AudioSource sfxPlayer;
	public AudioClip wrongSound;
	public AudioClip rightSound;
	public AudioClip colorGameOpenSound;
	#endregion
	
	public Transform wheel;
	public UISprite whitePicture;
	public UISprite picture;
	public UISprite red;
	public UISprite green;
	public UISprite purple;
	public UISprite gray;
	public UISprite yellow;
	public UISprite orange;
	public UISprite hippoSprite;
	public UISprite girlSprite;
	public UISprite dogSprite;
	public UISprite zepplinSprite;
	/// <summary>
	/// One-letter colour code taken from the sprite name in LoadImages (r, h, g, o, p or y) and
	/// compared in FadeWheelColor with the letter for the chosen angle.
	/// </summary>
	string correctColor = string.Empty;
	
	
	/// <summary>
	/// Seconds iTween takes to turn the wheel to the chosen angle before OnSpinWheelOver is called.
	/// </summary>
	public float wheelRotateTime = 1.0f;
	public iTween.EaseType wheelRotateEaseType = iTween.EaseType.linear;
	
	private int[] _randomizedImagesArray;	// keeps track of the randomized image group indices
	private int _currRandomizedGroupIndex;	// keeps track of which group in the randomized array has just been played
	
	void Awake()
	{
		// initialize the images array
		_randomizedImagesArray = new int[Game5SceneManager.AMOUNT_OF_IMAGES];
		// Fills the array with 1..24 rather than 0..23, because these values are picture numbers
		// used in sprite and clip names.
		for (int arrIndex = 1; arrIndex <= _randomizedImagesArray.Length; arrIndex++)
		{
			_randomizedImagesArray[arrIndex - 1] = arrIndex;
		}
		
		// and randomize it
		int temp;
		int randomIndex;
		// Swaps each slot with a random slot; swaps only move values, so every number from 1 to 24
		// still appears exactly once.
		for ( int i = 0; i < _randomizedImagesArray.Length; i++ ) {
			temp = _randomizedImagesArray[i];
			randomIndex = UnityEngine.Random.Range( 0, _randomizedImagesArray.Length );
			_randomizedImagesArray[i] = _randomizedImagesArray[ randomIndex ];     
			_randomizedImagesArray[ randomIndex ] = temp;
		}
		
		// log out the randomized values
		for( int i = 0; i < _randomizedImagesArray.Length; i++ )
		{
			Debug.Log(_randomizedImagesArray[i].ToString());
		}
	}
	
	/// <summary>
	/// Returns the next picture number and advances the index; after all 24 are used it wraps to
	/// index 0 and repeats the same shuffled order.
	/// </summary>
	private int GetNextRandomizedGroup()
	{
		// reinitialize the counter if we went over
		if ( _currRandomizedGroupIndex >= _randomizedImagesArray.Length)
		{
			_currRandomizedGroupIndex = 0;
		}
		
		// return the value at the next index
		return _randomizedImagesArray[_currRandomizedGroupIndex++];
	}
	
	// Use this for initialization
	void Start()
	{
		// Started by name so it can be stopped by name; StopAllCoroutines in ZeppelinEnter also
		// ends it.
		StartCoroutine("LevelStartRoutine");
		sfxPlayer.PlayOneShot(colorGameOpenSound);
	}
	
	/// <summary>
	/// Restarts each character's idle animation whenever its current animation has ended, so happy
	/// and sad clips fall back to idle on their own.
	/// </summary>
	void Update()
	{
		// Dog
		if (!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
		{
			PlayDogIdle();
		}
		
		// Girl
		if (!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
		{
			PlayGirlIdle();
		}
		
		// Hippo
		if (!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
		{
			PlayHippoIdle();
		}
		// Music Manager 
		if ( (GetComponent<AudioSource>() != null) && (sfxPlayer != null) && (!GetComponent<AudioSource>().isPlaying) && ( !sfxPlayer.GetComponent<AudioSource>().isPlaying ) && !pressedZeppelin)
		{
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f * Time.deltaTime);
		}
		else if (themeMusicPlayer.GetComponent<AudioSource>() != null)
		{
			// While anything else plays, the music falls toward 0 four times as fast, about 1.7%
			// of the gap per frame at 60 fps.
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0f, 1f * Time.deltaTime);
		}
	}
	
	#region Level Starting and Ending Code
	IEnumerator LevelStartRoutine()
	{
		// A one-hundredth-second wait before the first picture is loaded.
		yield return new WaitForSeconds(0.01f); // delay when going back to this level
		
		LoadImages();
		
		SpinWheelStart();
		
		// Two seconds into the roughly five-second opening spin, the instructions start.
		yield return new WaitForSeconds(2);
		
		AudioClip objectClip = Resources.Load("sfx/eng/game5/instructions", typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip =  objectClip;
		GetComponent<AudioSource>().Play();
		
		// Waits until the instructions finish so the picture's name is not cut off.
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		
		objectClip = Resources.Load("sfx/eng/game5/objects/" + currImageNumber.ToString(), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip =  objectClip;
		GetComponent<AudioSource>().Play();
		
		// Input opens as the name starts playing, not after it ends.
		inputEnabled = true;
	}
	
	#endregion
	
	#region Buttons
	/// <summary>
	/// Each colour button stores its angle in currAngle before SpinWheel, so SpinWheel's colour
	/// check sees the new choice.
	/// </summary>
	public void RedButton()
	{
		Debug.Log("Red button clicked");
		if (inputEnabled)
		{
			currAngle = RED_ANGLE;
			SpinWheel(RED_ANGLE);
		}
	}
	
	public void YellowButton()
	{
		Debug.Log("Yellow button clicked");
		if (inputEnabled)
		{
			currAngle = YELLOW_ANGLE;
			SpinWheel(YELLOW_ANGLE);
		}
	}
	
	public void GreenButton()
	{
		Debug.Log("Green button clicked");
		if (inputEnabled)
		{
			currAngle = GREEN_ANGLE;
			SpinWheel(GREEN_ANGLE);
		}
	}
	
	public void GrayButton()
	{
		Debug.Log("Gray button clicked");
		if (inputEnabled)
		{
			currAngle = GRAY_ANGLE;
			SpinWheel(GRAY_ANGLE);
		}
	}
	
	public void PurpleButton()
	{
		Debug.Log("Purple button clicked");
		if (inputEnabled)
		{
			currAngle = PURPLE_ANGLE;
			SpinWheel(PURPLE_ANGLE);
		}
	}
	
	public void OrangeButton()
	{
		Debug.Log("Orange button clicked");
		if (inputEnabled)
		{
			currAngle = ORANGE_ANGLE;
			SpinWheel(ORANGE_ANGLE);
		}
	}
	
	public void ZeppelinButton()
	{
		// Accepts only the first press; it also disables the colour buttons.
		if (!pressedZeppelin)
		{
			pressedZeppelin = true;
			inputEnabled = false;
			ZeppelinEnter();
		}
	}
	#endregion
	
	#region Character Button Animations
	public void OnHippoClicked()
	{	
		// Hippo sprite and SFX
		if (UIButtonMessage.clickedObject == hippoSprite.gameObject && !hippoSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands"))
		{
			PlayHippoHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo", typeof(AudioClip)) as AudioClip);
		}
		
		// Girl Sprite and SFX
		else if (UIButtonMessage.clickedObject == girlSprite.gameObject && !girlSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands"))
		{
			PlayGirlHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl", typeof(AudioClip)) as AudioClip);
		}
		
		// Dog Sprite and SFX
		if (UIButtonMessage.clickedObject == dogSprite.gameObject && !dogSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands"))
		{
			PlayDogHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog", typeof(AudioClip)) as AudioClip);
		}
	}
	
	public void PlayHippoHappy()
	{
		// The prefix selects which frames RebuildSpriteList gathers, so it must be set before the
		// rebuild and play calls.
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "hippo hands";
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayHippoSad()
	{
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "hippo no";
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayHippoIdle()
	{
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "hippo idle";
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayGirlHappy()
	{
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl hands";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		girlSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayGirlSad()
	{
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl no";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		girlSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayGirlIdle()
	{
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl idle";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Play(true, false);
	}
	
	public void PlayDogHappy()
	{
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dig hands";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayDogSad()
	{
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dog no";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayDogIdle()
	{
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dog idle";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Play(true, true);
	}
	#endregion
	
	#region Zeppelin Code
	/// <summary>
	/// Plays the zeppelin's sprite animation; the arguments differ from those used for the
	/// characters' idle loops.
	/// </summary>
	public void PlayZeppelin() 
	{
		zepplinSprite.gameObject.GetComponent<SpriteAnimation>().Play(false, true);
	}
	
	public void ZeppelinEnter() 
	{
		// Stops every coroutine this component started, including the level start, the
		// correct-answer sequence and the wrong-answer wait, before the zeppelin fades in.
		StopAllCoroutines();
		PlayZeppelin();
		zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
	}
	#endregion
	
	#region spinwheel code
	private void SpinWheelStart()
	{
		StartCoroutine("SpinWheelStartRoutine");
	}
	
	IEnumerator SpinWheelStartRoutine()
	{
		// Spins from the current rotation at 360 degrees a second until the total reaches 1800
		// degrees (five turns, about five seconds from 0), then snaps back to 0.
		float angle = wheel.localEulerAngles.z;
		while (angle < 1800f)
		{
			angle += Time.deltaTime * 360f;
			wheel.localEulerAngles = new Vector3(wheel.localEulerAngles.x, wheel.localEulerAngles.y, angle);
			yield return 0;
		}
		wheel.localEulerAngles = new Vector3(wheel.localEulerAngles.x, wheel.localEulerAngles.y, 0);
	}
	
	private void SpinWheel(float angle) 
	{
		// Plays wrongSound on every press, whatever the outcome, and disables input before the
		// spin starts.
		sfxPlayer.PlayOneShot(wrongSound);
		inputEnabled = false;
		if (currAngle == RED_ANGLE)
		{
			AudioClip objectClip = Resources.Load("sfx/eng/game5/colors/red", typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip =  objectClip;
			GetComponent<AudioSource>().Play();
		}
		else if (currAngle == GRAY_ANGLE)
		{
			AudioClip objectClip = Resources.Load("sfx/eng/game5/colors/gray", typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip =  objectClip;
			GetComponent<AudioSource>().Play();
		}
		else if (currAngle == GREEN_ANGLE)
		{
			AudioClip objectClip = Resources.Load("sfx/eng/game5/colors/green", typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip =  objectClip;
			GetComponent<AudioSource>().Play();
		}
		else if (currAngle == PURPLE_ANGLE)
		{
			// The purple angle plays the clip named pink.
			AudioClip objectClip = Resources.Load("sfx/eng/game5/colors/pink", typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip =  objectClip;
			GetComponent<AudioSource>().Play();
		}
		else if (currAngle == YELLOW_ANGLE)
		{
			AudioClip objectClip = Resources.Load("sfx/eng/game5/colors/yellow", typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip =  objectClip;
			GetComponent<AudioSource>().Play();
		}
		else if (currAngle == ORANGE_ANGLE)
		{
			AudioClip objectClip = Resources.Load("sfx/eng/game5/colors/orange", typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip =  objectClip;
			GetComponent<AudioSource>().Play();
		}
		currAngle = angle;
		// iTween calls OnSpinWheelOver by name on this object when the rotation ends, so renaming
		// that method breaks the chain.
		iTween.RotateTo(wheel.gameObject, iTween.Hash("z", angle, "time", wheelRotateTime, "easetype", wheelRotateEaseType, "oncompletetarget", gameObject, "oncomplete", "OnSpinWheelOver"));
	}
	
	public void OnSpinWheelOver() 
	{
		Debug.Log("Spin over");
		// Ends any wrong-answer wait still running from a previous try and cuts off the colour
		// name so the feedback that follows is heard clearly.
		StopCoroutine("PlayWrongSound");
		GetComponent<AudioSource>().Stop();
		FadeWheelColor();
	}
	
	private void FadeWheelColor() 
	{
		// For a match, the colour and the white overlay fade out together and only the overlay's
		// tween calls back, to the correct handler; for a mismatch only the colour fades, calling
		// the wrong handler. Matching letters: red r, gray h, green g, orange o, purple p, yellow
		// y.
		if (currAngle == RED_ANGLE)
		{
			if (correctColor == "r")
			{
				iTween.FadeTo(red.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));
				iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteCorrect"));
			}
			else
				iTween.FadeTo(red.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteWrong"));
		}
		else if (currAngle == GRAY_ANGLE)
		{
			if (correctColor == "h")
			{
				iTween.FadeTo(gray.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));
				iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteCorrect"));
			}
			else
				iTween.FadeTo(gray.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteWrong"));
		}
		else if (currAngle == GREEN_ANGLE)
		{
			if (correctColor == "g")
			{
				iTween.FadeTo(green.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));
				iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteCorrect"));
			}
			else
				iTween.FadeTo(green.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteWrong"));
		}
		else if (currAngle == ORANGE_ANGLE)
		{
			if (correctColor == "o")
			{
				iTween.FadeTo(orange.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));
				iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteCorrect"));
			}
			else
				iTween.FadeTo(orange.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteWrong"));
		}
		else if (currAngle == PURPLE_ANGLE)
		{
			if (correctColor == "p")
			{
				iTween.FadeTo(purple.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));
				iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteCorrect"));
			}
			else
				iTween.FadeTo(purple.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteWrong"));
		}
		else if (currAngle == YELLOW_ANGLE)
		{
			if (correctColor == "y")
			{
				iTween.FadeTo(yellow.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));
				iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteCorrect"));
			}
			else
				iTween.FadeTo(yellow.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFadeWheelCompleteWrong"));
		}
	}
	
	/// <summary>
	/// Cheers all three characters and, two seconds later, fades the chosen colour back in over one
	/// second; the white overlay stays hidden.
	/// </summary>
	public void OnFadeWheelCompleteCorrect() 
	{
		Debug.Log("fade completed");
		PlayDogHappy();
		PlayHippoHappy();
		PlayGirlHappy();
		if (currAngle == RED_ANGLE)
		{
			iTween.FadeTo(red.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == GRAY_ANGLE)
		{
			iTween.FadeTo(gray.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == GREEN_ANGLE)
		{
			iTween.FadeTo(green.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == ORANGE_ANGLE)
		{
			iTween.FadeTo(orange.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == YELLOW_ANGLE)
		{
			iTween.FadeTo(yellow.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == PURPLE_ANGLE)
		{
			iTween.FadeTo(purple.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		
		// Repeats the picture's name; DoOnFadeCorrectComplete waits for it to finish before going
		// on.
		AudioClip objectClip = Resources.Load("sfx/eng/game5/objects/" + currImageNumber.ToString(), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip =  objectClip;
		GetComponent<AudioSource>().Play();
		StartCoroutine("DoOnFadeCorrectComplete");
	}
	
	IEnumerator DoOnFadeCorrectComplete()
	{
		inputEnabled = false;
		// Both one-shots play on the effects source, so the music stays lowered while they sound,
		// and the wheel spins again.
		sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters correct", typeof(AudioClip)) as AudioClip);
		sfxPlayer.PlayOneShot(rightSound);
		SpinWheelStart();
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		
		// Random.Range with integers excludes the upper bound, so this picks a feedback clip
		// numbered 1 to 9.
		AudioClip objectClip = Resources.Load("sfx/eng/feedback/correct/" + UnityEngine.Random.Range(1,10), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip =  objectClip;
		GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(1f);

		iTween.FadeTo(picture.gameObject, iTween.Hash("alpha", 0, "time", 3, "easetype", iTween.EaseType.linear));
		// The overlay was already faded to 0 by FadeWheelColor; setting it keeps it hidden while
		// the picture fades out over three seconds.
		whitePicture.alpha = 0f;
		
		yield return new WaitForSeconds(5f);
		
		// The next picture is loaded five seconds after the fade begins, once it is invisible.
		LoadImages();
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
	
		objectClip = Resources.Load("sfx/eng/game5/objects/" + currImageNumber.ToString(), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip =  objectClip;
		GetComponent<AudioSource>().Play();
		// The new white overlay fades in over one second; OnWhitePictureFinishFade then shows the
		// coloured picture underneath and reopens input.
		iTween.FadeTo(whitePicture.gameObject, iTween.Hash("alpha", 1, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnWhitePictureFinishFade"));
	}
	
	public void OnWhitePictureFinishFade()
	{
		picture.alpha = 1f;
		inputEnabled = true;
	}
	
	/// <summary>
	/// Makes all three characters sad, fades the chosen colour back in after two seconds and starts
	/// the wait that reopens input.
	/// </summary>
	public void OnFadeWheelCompleteWrong() 
	{
		Debug.Log("fade completed");
		PlayDogSad();
		PlayHippoSad();
		PlayGirlSad();
		
		if (currAngle == RED_ANGLE)
		{
			iTween.FadeTo(red.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == GRAY_ANGLE)
		{
			iTween.FadeTo(gray.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == GREEN_ANGLE)
		{
			iTween.FadeTo(green.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == ORANGE_ANGLE)
		{
			iTween.FadeTo(orange.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == YELLOW_ANGLE)
		{
			iTween.FadeTo(yellow.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		else if (currAngle == PURPLE_ANGLE)
		{
			iTween.FadeTo(purple.gameObject, iTween.Hash("delay", 2, "alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
		
		// Stopping first keeps only one wait running if a wrong answer arrives while an earlier
		// one is still running.
		StopCoroutine("PlayWrongSound");
		StartCoroutine("PlayWrongSound");
	}
	
	IEnumerator PlayWrongSound()
	{
		GetComponent<AudioSource>().clip = Resources.Load("CharactersSFX/characters incorrect", typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().Play();
		// Reopens input once two thirds of the clip has played or it stops early: for a 3-second
		// clip, at 3 − 1 = 2 seconds.
		while (GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().time < (GetComponent<AudioSource>().clip.length - GetComponent<AudioSource>().clip.length / 3))
		{
			yield return 0;
		}
		inputEnabled = true;
	}
	#endregion
	
	#region image code
	private void LoadImages()
	{
		// Picture number 9 is skipped by drawing again; since each number appears once per pass,
		// the second draw is never 9.
		currImageNumber = GetNextRandomizedGroup();
		if (currImageNumber == 9)
		{
			currImageNumber = GetNextRandomizedGroup();
		}
		UIAtlas atlas = whitePicture.atlas;
		List< string > spriteNames = atlas.GetListOfSprites();
		int testParse = 0;
		foreach (string sprite in spriteNames)
		{
			// Sprite names begin with the picture number and then a colour letter, and a w is
			// added for the white overlay. For two-digit numbers the first sprite starting with
			// that number is used.
			if (currImageNumber > 9)
			{
				if (sprite.StartsWith(currImageNumber.ToString()))
				{
					string trimmed = sprite.Remove(0, currImageNumber.ToString().Length);
					correctColor = trimmed[0].ToString();
					Debug.Log(correctColor);
					break;
				}
			}
			else if (!int.TryParse(sprite[1].ToString(), out testParse) && sprite.StartsWith(currImageNumber.ToString()))
			{
				string trimmed = sprite.Remove(0, currImageNumber.ToString().Length);
				correctColor = trimmed[0].ToString();
				Debug.Log(correctColor);
				break;
			}
		}
		// Builds both sprite names from the number and letter, so picture 7 with letter g uses 7gw
		// for the overlay and 7g for the coloured picture.
		whitePicture.spriteName = currImageNumber.ToString() + correctColor + "w";
		whitePicture.MakePixelPerfect();
		picture.spriteName = currImageNumber.ToString() + correctColor;
		picture.MakePixelPerfect();
		whitePicture.gameObject.active = true;
		picture.gameObject.active = true;
	}
	#endregion
}
