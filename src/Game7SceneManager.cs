/*
 * Runs a picture-matching round game: Awake shuffles the group numbers 1 to 26 into a deck, and
 * each round draws the next number as the target. SetImagesByGroupNumber puts the target picture
 * in one of four slots and fills the others with distinct other pictures. A tap on a choice plays
 * that picture's sound and turns input off. ChoiceRoutine then compares the picture's texture name
 * with the target: a match runs the praise chain and then the next round, and a miss plays wrong
 * feedback and turns input back on. Update keeps the three characters animating, replays the
 * target sound after 20 idle seconds, and fades the theme music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game7SceneManager : MonoBehaviour 
{
	/// <summary>
	/// Group numbers run from 1 to this value; it sets the deck size in Awake and the draw range in
	/// GetRandomImageNumber.
	/// </summary>
	private const int AMOUNT_OF_GROUPS = 26;
	/// <summary>
	/// Gates the four choice buttons and the sound button. PlayChoiceSound clears it, and it is set
	/// again at the end of both start routines and 0.2 s into IncorrectChoiceRoutine.
	/// </summary>
	public bool inputEnabled = false;
	/// <summary>
	/// Once set it is never cleared here, so the zeppelin fires only once and Update keeps fading
	/// the theme music toward zero.
	/// </summary>
	public bool pressedZeppelin = false;
	
	public AudioSource themeMusicPlayer;
	public AudioSource sfxPlayer;
	public AudioClip rightSound;
	public AudioClip wrongSound;
	public AudioClip gameOpenSound;
	public AudioClip charactersCorrect;
	public AudioClip appearSound;
	public AudioClip rightSound2;
	
	public UITexture[] choiceTextures;
	public GameObject choiceOnObject;
	public UITexture playButtonTextureObject;
	public Texture2D playButtonTextureOn;
	public Texture2D playButtonTextureOff;
	public UISprite hippoSprite;
	public UISprite girlSprite;
	public UISprite dogSprite;
	public UISprite zepplinSprite;
	public SpriteAnimation machineAnimation;
	
	private int _currGroup;
	/// <summary>
	/// A button press clears this; the next Update zeroes the idle counter and sets it true again,
	/// so the counter measures time since the last press.
	/// </summary>
	private bool _playerIsIdle;
	public float _idleTimeCounter = 0f;
	
	/// <summary>
	/// Deck of group numbers 1 to 26 in shuffled order, read in sequence through
	/// _currRandomizedGroupIndex.
	/// </summary>
	private int[] _randomizedImagesArray;
	private int _currRandomizedGroupIndex = 0;

	void Start()
	{
		StartCoroutine("LevelStartRoutineFirstTime");
	}
	void Update()
	{
		// When a character's reaction animation ends, its idle loop restarts, so happy and sad
		// reactions return to idle on their own.
		if(!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
		{
			PlayDogIdle();
		}
		if(!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
		{
			PlayGirlIdle();
		}
		if(!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
		{
			PlayHippoIdle();
		}
		if(_playerIsIdle)
		{
			_idleTimeCounter += Time.deltaTime;
		}
		else
		{
			_idleTimeCounter = 0;
			_playerIsIdle = true;
		}
		// After 20 seconds with no press, the target sound is replayed. PlaySoundButton does
		// nothing while input is disabled, but the counter is still reset.
		if(_idleTimeCounter >= 20)
		{
			_idleTimeCounter = 0;
			PlaySoundButton();
		}
		// The theme eases toward volume 0.5 only when the voice source and the sfx source are both
		// silent and the zeppelin has not been pressed; otherwise it eases toward 0 four times
		// faster. At 60 fps, a factor of 0.25 times deltaTime closes about 0.4% of the gap each
		// frame.
		if(GetComponent<AudioSource>() != null && sfxPlayer != null && !GetComponent<AudioSource>().isPlaying && !sfxPlayer.GetComponent<AudioSource>().isPlaying && !pressedZeppelin)
		{
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f*Time.deltaTime);
		}
		else
		{
			if(themeMusicPlayer.GetComponent<AudioSource>() != null)
				themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0, 1*Time.deltaTime);
		}
	}
	
	IEnumerator LevelStartRoutineFirstTime()
	{
		_currGroup = GetNextRandomizedGroup();
		SetImagesByGroupNumber (_currGroup);
		sfxPlayer.PlayOneShot(gameOpenSound);
		AudioClip instructionsClip = Resources.Load ("sfx/eng/game7/instructions/instructions") as AudioClip;
		GetComponent<AudioSource>().clip = instructionsClip;
		// The instructions start 2.4 s later so the opening sound plays first.
		GetComponent<AudioSource>().PlayDelayed(2.4f);
		yield return new WaitForSeconds(4);
		// Yielding on the nested coroutine waits until the target sound finishes, so input opens
		// only after the player has heard it.
		yield return StartCoroutine ("PlaySoundButtonRoutine");
		inputEnabled = true;
	}
	
	/// <summary>
	/// Starts every round after the first: it hides the choices, runs the machine animation while
	/// rightSound plays, draws the next target, shows the new pictures, then plays the target
	/// sound.
	/// </summary>
	IEnumerator LevelStartRoutine()
	{
		// The pictures stay hidden while their textures are swapped, so the old set is not seen
		// changing.
		for(int i = 0; i < choiceTextures.Length; i++)
		{
			choiceTextures[i].enabled = false;
		}
		
		machineAnimation.Play(false, true);
		GetComponent<AudioSource>().clip = rightSound;
		GetComponent<AudioSource>().Play();
		// Yielding 0 checks once per frame until the clip ends.
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		GetComponent<AudioSource>().clip = appearSound;
		GetComponent<AudioSource>().Play();
		_currGroup = GetNextRandomizedGroup();
		SetImagesByGroupNumber (_currGroup);
		
		for(int i = 0; i < choiceTextures.Length; i++)
		{
			choiceTextures[i].enabled = true;
		}
		machineAnimation.Stop();
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine ("PlaySoundButtonRoutine");
		inputEnabled = true;
	}
	
	/// <summary>
	/// Input opens again 0.2 s in, so the player can answer while feedback is still playing. A
	/// choice button stops this routine, which cuts off the spoken clip if it has not started yet.
	/// </summary>
	IEnumerator IncorrectChoiceRoutine()
	{
		GetComponent<AudioSource>().clip = wrongSound;
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.2f);
		PlayHippoSad();
		PlayGirlSad();
		PlayDogSad();
		inputEnabled = true;
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		// The integer Random.Range excludes its upper bound, so this loads one of clips 1 to 5.
		AudioClip objectClip = Resources.Load ("sfx/eng/feedback/incorrect/" + Random.Range (1, 6).ToString()) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Input stays off throughout, because PlayChoiceSound cleared it. Each clip waits for the
	/// previous one on the same source: rightSound2, then a random praise clip, then the target's
	/// dub, and finally the next round.
	/// </summary>
	IEnumerator DoWhenCorrectAnswerRoutine()
	{
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		GetComponent<AudioSource>().clip = rightSound2;
		GetComponent<AudioSource>().Play();
		sfxPlayer.PlayOneShot(charactersCorrect);
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		// Draws from 1 to 9 and redraws on 5, so the praise clip is one of 1–4 or 6–9.
		int randomReaction = Random.Range (1,10);
		while(randomReaction == 5)
		{
			randomReaction = Random.Range (1,10);
		}
		AudioClip objectClip = Resources.Load ("sfx/eng/feedback/correct/" + randomReaction.ToString()) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		objectClip = Resources.Load ("sfx/eng/game7/dubs/" + _currGroup.ToString()) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("LevelStartRoutine");
	}
	
	/// <summary>
	/// All four choice buttons are identical apart from the slot index. Stopping
	/// IncorrectChoiceRoutine first keeps its feedback clip from starting over the new choice.
	/// </summary>
	public void Choice1Button()
	{
		if(inputEnabled)
		{
			StopCoroutine("IncorrectChoiceRoutine");
			Debug.Log ("Choice 1 Button Clicked");
			_playerIsIdle = false;
			SetEffect (0);
			PlayChoiceSound(0);
			StartCoroutine("ChoiceRoutine", 0);
		}
	}
	
	public void Choice2Button()
	{
		if(inputEnabled)
		{
			StopCoroutine("IncorrectChoiceRoutine");
			Debug.Log ("Choice 2 Button Clicked");
			_playerIsIdle = false;
			SetEffect (1);
			PlayChoiceSound(1);
			StartCoroutine("ChoiceRoutine", 1);
		}
	}
	
	public void Choice3Button()
	{
		if(inputEnabled)
		{
			StopCoroutine("IncorrectChoiceRoutine");
			Debug.Log ("Choice 3 Button Clicked");
			_playerIsIdle = false;
			SetEffect (2);
			PlayChoiceSound(2);
			StartCoroutine("ChoiceRoutine", 2);
		}
	}
	
	public void Choice4Button()
	{
		if(inputEnabled)
		{
			StopCoroutine("IncorrectChoiceRoutine");
			Debug.Log ("Choice 4 Button Clicked");
			_playerIsIdle = false;
			SetEffect (3);
			PlayChoiceSound(3);
			StartCoroutine("ChoiceRoutine", 3);
		}
	}

	/// <summary>
	/// Restarting the routine makes repeated presses begin the target sound again instead of
	/// overlapping it.
	/// </summary>
	public void PlaySoundButton()
	{
		if(inputEnabled)
		{
			_playerIsIdle = false;
			StopCoroutine("PlaySoundButtonRoutine");
			StartCoroutine("PlaySoundButtonRoutine");
		}
	}
	
	/// <summary>
	/// Plays the chosen picture's own sound on sfxPlayer, looked up by its texture name. It stops
	/// the voice source first so the two do not overlap.
	/// </summary>
	private void PlayChoiceSound(int buttonIndex)
	{
		GetComponent<AudioSource>().Stop ();
		playButtonTextureObject.material.mainTexture = playButtonTextureOff;
		playButtonTextureObject.MarkAsChanged ();
		AudioClip objectClip = Resources.Load ("sfx/eng/game7/objects/" + choiceTextures[buttonIndex].material.mainTexture.name) as AudioClip;
		sfxPlayer.clip = objectClip;
		sfxPlayer.Play ();
		inputEnabled = false;
		
	}
	
	/// <summary>
	/// Moves the highlight onto the chosen slot, 5 units further along z than the picture.
	/// </summary>
	private void SetEffect(int buttonIndex)
	{
		Vector3 tempTransformPosition = choiceTextures[buttonIndex].transform.localPosition;
		tempTransformPosition.z = tempTransformPosition.z + 5;
		choiceOnObject.transform.localPosition = tempTransformPosition;
		choiceOnObject.SetActive(true);
	}
	
	private IEnumerator ChoiceRoutine(int buttonIndex)
	{
		// The answer is judged only after the chosen picture's sound has finished.
		while(sfxPlayer.isPlaying)
		{
			yield return 0;
		}
		// Correct only when the texture's name equals the target number as text: with target 7,
		// only a texture named "7" matches.
		if(choiceTextures[buttonIndex].material.mainTexture.name == _currGroup.ToString())
		{	
			PlayHippoHappy();
			PlayGirlHappy();
			PlayDogHappy();
			choiceOnObject.SetActive(false);
			StartCoroutine ("DoWhenCorrectAnswerRoutine");
		}
		else
		{
			choiceOnObject.SetActive(false);
			StartCoroutine ("IncorrectChoiceRoutine");
		}
		yield break;
	}
	
	
	/// <summary>
	/// Plays the target's sound and shows the play button as on while it plays.
	/// </summary>
	IEnumerator PlaySoundButtonRoutine()
	{
		AudioClip objectClip = Resources.Load ("sfx/eng/game7/objects/" + _currGroup.ToString()) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
		playButtonTextureObject.material.mainTexture = playButtonTextureOn;
		while(GetComponent<AudioSource>().isPlaying)
		{
			yield return 0;
		}
		playButtonTextureObject.material.mainTexture = playButtonTextureOff;
		yield break;
	}
	
	
	/// <summary>
	/// Runs before Start, so the deck exists before LevelStartRoutineFirstTime draws from it.
	/// </summary>
	void Awake()
	{
		//RANDOMIZE IMAGES
		_randomizedImagesArray = new int[AMOUNT_OF_GROUPS];
		// Writes the value i at index i - 1, filling the deck with 1 to 26.
		for(int i = 1; i - 1 < _randomizedImagesArray.Length; i ++)
		{
			_randomizedImagesArray[i - 1] = i;
		}
		// Each slot in turn is swapped with a slot chosen at random from the whole array.
		for (int i = 0; i < _randomizedImagesArray.Length; i ++ )
		{
			int tmp = _randomizedImagesArray [i];
			int r = Random.Range(0, _randomizedImagesArray.Length);
			_randomizedImagesArray[i] = _randomizedImagesArray[r];
			_randomizedImagesArray[r] = tmp;
		}
		for(int i = 0; i < _randomizedImagesArray.Length; i ++)
		{
			Debug.Log (_randomizedImagesArray[i].ToString ());
		}
	}
	/// <summary>
	/// After all 26 entries are used, the index wraps to 0 and the same order repeats, because the
	/// deck is not reshuffled.
	/// </summary>
	private int GetNextRandomizedGroup()
	{
		if(_currRandomizedGroupIndex >= _randomizedImagesArray.Length)
		{
			_currRandomizedGroupIndex = 0;	
		}
		return _randomizedImagesArray[_currRandomizedGroupIndex++];
	}
	
	/// <summary>
	/// The target goes into a random slot from 0 to 3, and each other slot gets a number not yet
	/// used. For example, with target 12 in slot 2, slots 0, 1 and 3 draw from 1 to 26, excluding
	/// 12 and any earlier draw.
	/// </summary>
	private void SetImagesByGroupNumber(int number)
	{
		List<int> tempGroupsList = new List<int>();
		tempGroupsList.Add(number);
		int randomI = Random.Range(0, 4);
		choiceTextures[randomI].material.mainTexture = Resources.Load("game7/choices/" + number.ToString()) as Texture2D;
		choiceTextures[randomI].MarkAsChanged();
		for(int i = 0; i < choiceTextures.Length; i++)
		{
			if(i != randomI)
			{
				int randomNumber;
				randomNumber = GetRandomImageNumber(tempGroupsList.ToArray());
				tempGroupsList.Add (randomNumber);
				choiceTextures[i].material.mainTexture = Resources.Load ("game7/choices/" +randomNumber.ToString()) as Texture2D;
				choiceTextures[i].MarkAsChanged();
			}
		}
	}
	
	/// <summary>
	/// Redraws until the number is not excluded. With four slots, at most three numbers are
	/// excluded out of 26, so the loop ends.
	/// </summary>
	private int GetRandomImageNumber (int[] exclude)
	{
		int randomNumber = Random.Range (1, AMOUNT_OF_GROUPS + 1);
		while(isNumberWithinArray(randomNumber, exclude))
		{
			randomNumber = Random.Range (1, AMOUNT_OF_GROUPS + 1);
		}
		return randomNumber;
	}
	
	private bool isNumberWithinArray (int num, int[] array)
	{
		for(int i = 0 ; i < array.Length; i ++)
		{
			if(num == array[i])
			{
				return true;
			}
		}
		return false;
	}
	
	public void ZeppelinButton()
	{
		
		if (pressedZeppelin == false)
		{
			pressedZeppelin = true;	
			inputEnabled = false;
			ZeppelinEnter();
		}
	}

	/// <summary>
	/// UIButtonMessage.clickedObject tells which character was tapped. A character already in its
	/// happy animation (prefix starting with "hippo hands", "girl hands" or "dig hands") is
	/// ignored, so tapping does not restart it.
	/// </summary>
	public void OnHippoClicked()
	{
		if(UIButtonMessage.clickedObject == hippoSprite.gameObject && !hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands"))
		{
			PlayHippoHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo") as AudioClip);
		}
		else if(UIButtonMessage.clickedObject == girlSprite.gameObject && !girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands"))
		{
			PlayGirlHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl") as AudioClip);
		}
		
		if(UIButtonMessage.clickedObject == dogSprite.gameObject && !dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands"))
		{
			PlayDogHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog") as AudioClip);
		}
	}
	public void PlayHippoHappy()
	{
		// The prefix selects the frame set, and RebuildSpriteList must follow a prefix change
		// before playing. The other Play methods follow the same pattern.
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
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Play (true, true);
	}
	
	public void PlayZeppelin()
	{
		zepplinSprite.gameObject.GetComponent<SpriteAnimation>().Play (false, true);
	}
	
	public void ZeppelinEnter()
	{
		// Stopping all coroutines ends any round or feedback chain. inputEnabled stays false, so
		// nothing in this class resumes the game afterwards.
		StopAllCoroutines();	
		GetComponent<AudioSource>().volume = 0;
		PlayZeppelin();
		zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
	}
}
