/*
 * Runs a three-choice picture round: each round shows one of 18 image groups on a machine display
 * and the player picks which of three choices matches. Awake shuffles the group numbers once;
 * LevelStartRoutineFirstTime or LevelStartRoutine then animates the keys and caps, fills the
 * sprites through SetImagesByGroupNumber, plays the spoken instructions and enables input. The
 * three choice buttons check the picked sprite's name and start either the correct chain
 * (OpenYellowCapRoutine plus DoWhenCorrectAnswerRoutine, which restarts LevelStartRoutine) or
 * IncorrectChoiceRoutine. This object's own AudioSource carries voice clips and is polled by the
 * coroutines, while Update keeps character idles running and ducks the theme music whenever either
 * audio source is busy. The zeppelin button ends the loop by stopping every coroutine.
 */
using UnityEngine;
using System.Collections;

public class Game2SceneManager : MonoBehaviour {
	
	/// <summary>
	/// Group numbers run from 1 to this value; they name the instruction clips, object clip folders
	/// and sprite names ("g" + group + index).
	/// </summary>
	private const int AMOUNT_OF_GROUPS = 18;
	
	/// <summary>
	/// Gates the three choice buttons; set true only at the end of a level start routine and
	/// cleared on a correct answer or a zeppelin press.
	/// </summary>
	public bool inputEnabled = false;
	/// <summary>
	/// Once set, the zeppelin button is ignored and Update keeps fading the theme music toward
	/// zero.
	/// </summary>
	public bool pressedZeppelin = false;
	
	public AudioSource themeMusicPlayer;
	public AudioSource sfxPlayer;
	public AudioClip rightSound;
	public AudioClip wrongSound;
	public AudioClip gameOpenSound;
	
	public GameObject[] keys;
	public GameObject[] caps;
	
	public UISprite[] machineDisplaySprites;
	public UISprite[] choicesSprites;
	
	public UISprite hippoSprite;
	public UISprite girlSprite;
	public UISprite dogSprite;
	public UISprite zepplinSprite;
	
	private int _currGroup;
	/// <summary>
	/// Holds the shuffled group order built in Awake and walked by GetNextRandomizedGroup.
	/// </summary>
	private int[] _randomizedImagesArray;
	private int _currRandomizedGroupIndex;
	
	private bool _firstTime = true;
	/// <summary>
	/// Fills the array with 1..18 and shuffles it in place by swapping each slot with a random slot
	/// anywhere in the array.
	/// </summary>
	void Awake() {
		_randomizedImagesArray = new int[AMOUNT_OF_GROUPS];
		
		// i starts at 1 so slot 0 holds 1 and slot 17 holds 18; there is no group 0.
		for (int i = 1; i - 1 < _randomizedImagesArray.Length; i++)	{
			_randomizedImagesArray[i - 1] = i;
		}
		
		for (int i = 0; i < _randomizedImagesArray.Length; i++) {
			int holdValue = _randomizedImagesArray[i];
			int randomIndex = UnityEngine.Random.Range(0, _randomizedImagesArray.Length);
			
			_randomizedImagesArray[i] = _randomizedImagesArray[randomIndex];
			_randomizedImagesArray[randomIndex] = holdValue;
		}
		
		for (int i = 0; i < _randomizedImagesArray.Length; i++)	{
			Debug.Log(_randomizedImagesArray[i].ToString());
		}
	}
	
	/// <summary>
	/// Returns groups in the shuffled order; after all 18 are used the index wraps to 0, so the
	/// same order repeats.
	/// </summary>
	int GetNextRandomizedGroup() {
		if (_currRandomizedGroupIndex >= _randomizedImagesArray.Length) {
			_currRandomizedGroupIndex = 0;
		}
		
		return _randomizedImagesArray[_currRandomizedGroupIndex++];
	}
		
	void Start() {
		StartCoroutine("LevelStartRoutineFirstTime");
	}
	
	/// <summary>
	/// Any character whose animation has finished is restarted in its idle, which also brings it
	/// back from a happy or sad animation.
	/// </summary>
	void Update() {
		if (!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayDogIdle();
		}
		
		if (!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayGirlIdle();
		}
		
		if (!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayHippoIdle();
		}
		
		// Raises the theme volume toward 0.5 only while both voice and sfx sources are silent and
		// the zeppelin has not been pressed; with t = 0.25 * deltaTime, at 60 fps the volume
		// closes about 0.4% of the gap each frame.
		if (this.GetComponent<AudioSource>() != null && sfxPlayer != null && !this.GetComponent<AudioSource>().isPlaying && !sfxPlayer.GetComponent<AudioSource>().isPlaying && !pressedZeppelin) {
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f * Time.deltaTime);
		}
		else if (themeMusicPlayer.GetComponent<AudioSource>() != null) {
			// Fades four times faster than the rise, so the theme drops out quickly under speech
			// or effects.
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.0f, 1 * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Same sequence as LevelStartRoutine plus the opening sound and the right sound; from start to
	/// inputEnabled it waits 2 + 0.2 + 0.5 + 0.2 + 0.5 + 3 * 0.25 = 4.15 seconds.
	/// </summary>
	IEnumerator LevelStartRoutineFirstTime() {
		this.sfxPlayer.PlayOneShot(this.gameOpenSound);
		PlayAllKeysUp();
		
		yield return new WaitForSeconds(2.0f);
		
		PlayKeyClose(Game2Cap.RED);
		
		// Reuses the right sound clip, starting 7.5 seconds into it.
		this.sfxPlayer.GetComponent<AudioSource>().clip = this.rightSound;
		this.sfxPlayer.GetComponent<AudioSource>().time = 7.5f;
		this.sfxPlayer.GetComponent<AudioSource>().Play(1);
		
		yield return new WaitForSeconds(0.2f);
		
		PlayCapOpen(Game2Cap.RED);
		
		_currGroup = RandomGroup();
		SetImagesByGroupNumber(_currGroup);
		
		yield return new WaitForSeconds(0.5f);
		
		PlayKeyClose(Game2Cap.ORANGE);
		
		yield return new WaitForSeconds(0.2f);
		
		// The clip path uses the current group number, so each group needs a file named 1 to 18
		// under this folder.
		AudioClip instructionsClip = Resources.Load("sfx/eng/game2/instructions/" + _currGroup.ToString(), typeof(AudioClip)) as AudioClip;
		this.GetComponent<AudioSource>().clip = instructionsClip;
		this.GetComponent<AudioSource>().Play(2);
		
		PlayCapOpen(Game2Cap.ORANGE);
		
		yield return new WaitForSeconds(0.5f);
		
		// Choices appear one by one, 0.25 seconds apart, before input is enabled.
		this.choicesSprites[0].gameObject.active = true;
		
		yield return new WaitForSeconds(0.25f);
		
		this.choicesSprites[1].gameObject.active = true;
		
		yield return new WaitForSeconds(0.25f);
		
		this.choicesSprites[2].gameObject.active = true;
		
		yield return new WaitForSeconds(0.25f);
		
		inputEnabled = true;
	}
	
	/// <summary>
	/// Started by name from DoWhenCorrectAnswerRoutine, so StopAllCoroutines in ZeppelinEnter can
	/// cut it off midway.
	/// </summary>
	IEnumerator LevelStartRoutine() {
		PlayAllKeysUp();
		
		yield return new WaitForSeconds(2.0f);
		
		PlayKeyClose(Game2Cap.RED);
		
		yield return new WaitForSeconds(0.2f);
		
		PlayCapOpen(Game2Cap.RED);
		
		_currGroup = RandomGroup();
		SetImagesByGroupNumber(_currGroup);
		
		yield return new WaitForSeconds(0.5f);
		
		PlayKeyClose(Game2Cap.ORANGE);
		
		yield return new WaitForSeconds(0.2f);
		
		AudioClip instructionsClip = Resources.Load("sfx/eng/game2/instructions/" + _currGroup.ToString(), typeof(AudioClip)) as AudioClip;
		this.GetComponent<AudioSource>().clip = instructionsClip;
		this.GetComponent<AudioSource>().Play(2);
		
		PlayCapOpen(Game2Cap.ORANGE);
		
		yield return new WaitForSeconds(0.5f);
		this.choicesSprites[0].gameObject.active = true;
		
		yield return new WaitForSeconds(0.25f);
		
		this.choicesSprites[1].gameObject.active = true;
		
		yield return new WaitForSeconds(0.25f);
		
		this.choicesSprites[2].gameObject.active = true;
		
		yield return new WaitForSeconds(0.25f);
		
		inputEnabled = true;
	}
	
	/// <summary>
	/// Waits for the object clip the choice button started, plays a random praise clip, then closes
	/// the caps and begins the next round.
	/// </summary>
	IEnumerator DoWhenCorrectAnswerRoutine() {
		HideAllChoices();
		
		while (this.GetComponent<AudioSource>().isPlaying) {
			yield return 0;
		}
		
		// Random.Range with ints excludes the upper bound, so this picks 1 to 9 and rerolls 5,
		// giving eight possible clips.
		int randomReaction = Random.Range(1,10);
		while (randomReaction == 5) {
			randomReaction = Random.Range(1,10);
		}
		
		AudioClip objectClip = Resources.Load("sfx/eng/feedback/correct/" + randomReaction.ToString(), typeof(AudioClip)) as AudioClip;
		this.GetComponent<AudioSource>().clip = objectClip;
		this.GetComponent<AudioSource>().Play();
		
		// Fixed wait for the praise clip rather than polling isPlaying.
		yield return new WaitForSeconds(4.30f);

		PlayAllCapsClose();
		_firstTime = false;
		StartCoroutine("LevelStartRoutine");
	}
	
	/// <summary>
	/// Stops any running wrong-answer feedback by name, then closes the yellow key and opens the
	/// yellow cap with the right sound from its start.
	/// </summary>
	IEnumerator OpenYellowCapRoutine() {
		StopCoroutine("IncorrectChoiceRoutine");
		
		this.PlayKeyClose(Game2Cap.YELLOW);
		
		yield return new WaitForSeconds(0.2f);
		
		this.sfxPlayer.clip = this.rightSound;
		this.sfxPlayer.GetComponent<AudioSource>().time = 0;
		this.sfxPlayer.Play();
		
		yield return new WaitForSeconds(0.2f);
		
		this.PlayCapOpen(Game2Cap.YELLOW);
	}
	
	/// <summary>
	/// Choice handlers differ only in the choicesSprites index they read; on a wrong pick input
	/// stays enabled so the player can try again.
	/// </summary>
	public void Choice1Button() {
		if (inputEnabled) {
			Debug.Log("Choice 1 Button Clicked");
			
			// Answer sprites built by SetImagesByGroupNumber end in 1, 2 or 3, while the two
			// distractors end in 4 and 5, so the last digit alone decides correctness.
			if (choicesSprites[0].spriteName.EndsWith("3") || choicesSprites[0].spriteName.EndsWith("2") || choicesSprites[0].spriteName.EndsWith("1")) {
				// The last character of the sprite name picks the clip, e.g. group 7 and sprite
				// g72 load sfx/eng/game2/objects/7/2.
				AudioClip objectClip = Resources.Load("sfx/eng/game2/objects/" + _currGroup.ToString() + "/" + choicesSprites[0].spriteName[choicesSprites[0].spriteName.Length - 1], typeof(AudioClip)) as AudioClip;
				this.GetComponent<AudioSource>().clip = objectClip;
				this.GetComponent<AudioSource>().Play();
				
				StartCoroutine("OpenYellowCapRoutine");
				
				PlayHippoHappy();
				PlayGirlHappy();
				PlayDogHappy();
				
				// Cleared before DoWhenCorrectAnswerRoutine starts so further clicks during the
				// feedback are ignored.
				inputEnabled = false;
				StartCoroutine("DoWhenCorrectAnswerRoutine");
			}
			else {
				StartCoroutine("IncorrectChoiceRoutine");
			}
		}
	}
	
	public void Choice2Button() {
		if (inputEnabled) {
			Debug.Log("Choice 2 Button Clicked");
			
			if (choicesSprites[1].spriteName.EndsWith("3") || choicesSprites[1].spriteName.EndsWith("2") || choicesSprites[1].spriteName.EndsWith("1")) {
				AudioClip objectClip = Resources.Load("sfx/eng/game2/objects/" + _currGroup.ToString() + "/" + choicesSprites[1].spriteName[choicesSprites[1].spriteName.Length - 1], typeof(AudioClip)) as AudioClip;
				this.GetComponent<AudioSource>().clip = objectClip;
				this.GetComponent<AudioSource>().Play();
				
				StartCoroutine("OpenYellowCapRoutine");
				
				PlayHippoHappy();
				PlayGirlHappy();
				PlayDogHappy();
				
				inputEnabled = false;
				StartCoroutine("DoWhenCorrectAnswerRoutine");
			}
			else {
				StartCoroutine("IncorrectChoiceRoutine");
			}
		}
	}
	
	public void Choice3Button() {
		if (inputEnabled) {
			Debug.Log("Choice 3 Button Clicked");
			
			if (choicesSprites[2].spriteName.EndsWith("3") || choicesSprites[2].spriteName.EndsWith("2") || choicesSprites[2].spriteName.EndsWith("1")) {
				AudioClip objectClip = Resources.Load("sfx/eng/game2/objects/" + _currGroup.ToString() + "/" + choicesSprites[2].spriteName[choicesSprites[2].spriteName.Length - 1], typeof(AudioClip)) as AudioClip;
				this.GetComponent<AudioSource>().clip = objectClip;
				this.GetComponent<AudioSource>().Play();
				
				StartCoroutine("OpenYellowCapRoutine");
				
				PlayHippoHappy();
				PlayGirlHappy();
				PlayDogHappy();
				
				inputEnabled = false;
				StartCoroutine("DoWhenCorrectAnswerRoutine");
			}
			else {
				StartCoroutine("IncorrectChoiceRoutine");
			}
		}
	}
	
	/// <summary>
	/// Plays the wrong sound, shows sad animations after 0.2 seconds, then waits for the sound to
	/// end before a random incorrect clip from 1 to 5.
	/// </summary>
	IEnumerator IncorrectChoiceRoutine() {
		this.GetComponent<AudioSource>().clip = this.wrongSound;
		this.GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(0.2f);
		
		PlayHippoSad();
		PlayGirlSad();
		PlayDogSad();
		
		while (this.GetComponent<AudioSource>().isPlaying) {
			yield return 0;
		}
		
		AudioClip objectClip = Resources.Load("sfx/eng/feedback/incorrect/" + Random.Range(1, 6).ToString(), typeof(AudioClip)) as AudioClip;
		this.GetComponent<AudioSource>().clip = objectClip;
		this.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Runs only once; setting inputEnabled false blocks the choices even though the level routines
	/// are also stopped.
	/// </summary>
	public void ZeppelinButton() {
		if (!pressedZeppelin) {
			pressedZeppelin = true;
			inputEnabled = false;
			
			ZeppelinEnter();
		}
	}
	
	/// <summary>
	/// Reacts to the object reported by UIButtonMessage.clickedObject; a click is skipped while
	/// that character's happy animation prefix is already set, so it is not restarted or its sound
	/// stacked.
	/// </summary>
	public void OnHippoClicked() {
		if (UIButtonMessage.clickedObject == hippoSprite.gameObject && 
		    !hippoSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands")) {
			PlayHippoHappy();
			this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo", typeof(AudioClip)) as AudioClip);
		}
		else if (UIButtonMessage.clickedObject == girlSprite.gameObject && 
		         !girlSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands")) {
			PlayGirlHappy();
			this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl", typeof(AudioClip)) as AudioClip);
		}
		
		// Checked separately from the hippo and girl branch; the prefix test matches the one
		// PlayDogHappy sets.
		if (UIButtonMessage.clickedObject == dogSprite.gameObject && 
		    !dogSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands")) {
			
			PlayDogHappy();
			this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog", typeof(AudioClip)) as AudioClip);
		}
	}
	
	/// <summary>
	/// Plays each key at 30 fps with the same arguments PlayCapOpen uses to open a cap, while the
	/// closing calls pass true first.
	/// </summary>
	public void PlayAllKeysUp() {
		for (int i = 0; i < this.keys.Length; i++) {
			this.keys[i].GetComponent<SpriteAnimation>().FPS = 30;
			this.keys[i].GetComponent<SpriteAnimation>().Play(false, false);
		}
	}
	
	/// <summary>
	/// The loop bound comes from keys, so caps must have at least as many entries as keys.
	/// </summary>
	public void PlayAllCapsClose() {
		for (int i = 0; i < this.keys.Length; i++) {
			this.caps[i].GetComponent<SpriteAnimation>().FPS = 30;
			this.caps[i].GetComponent<SpriteAnimation>().Play(true, false);
		}
	}
	
	/// <summary>
	/// Maps RED, ORANGE and YELLOW to keys 0, 1 and 2 and plays them at 100 fps; any other value
	/// does nothing.
	/// </summary>
	public void PlayKeyClose(Game2Cap capColor) {
		switch (capColor) {
		case Game2Cap.RED:
			keys[0].GetComponent<SpriteAnimation>().FPS = 100;
			keys[0].GetComponent<SpriteAnimation>().Play(true, false);
			break;
		case Game2Cap.ORANGE:
			keys[1].GetComponent<SpriteAnimation>().FPS = 100;
			keys[1].GetComponent<SpriteAnimation>().Play(true, false);
			break;
		case Game2Cap.YELLOW:
			keys[2].GetComponent<SpriteAnimation>().FPS = 100;
			keys[2].GetComponent<SpriteAnimation>().Play(true, false);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Sets no FPS, so each cap plays at its last set rate, such as the 30 fps from
	/// PlayAllCapsClose.
	/// </summary>
	public void PlayCapOpen(Game2Cap capColor) {
		switch (capColor) {
		case Game2Cap.RED:
			caps[0].GetComponent<SpriteAnimation>().Play(false, false);
			break;
		case Game2Cap.ORANGE:
			caps[1].GetComponent<SpriteAnimation>().Play(false, false);
			break;
		case Game2Cap.YELLOW:
			caps[2].GetComponent<SpriteAnimation>().Play(false, false);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Each character animation swaps the sprite prefix and rebuilds the frame list before playing;
	/// Update relies on isPlaying turning false afterwards to return to idle.
	/// </summary>
	public void PlayHippoHappy() {
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "hippo hands";
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayHippoSad() {
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "hippo no";
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayHippoIdle() {
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "hippo idle";
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		hippoSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayGirlHappy() {
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl hands";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		girlSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayGirlSad() {
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl no";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		girlSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayGirlIdle() {
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl idle";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		// Unlike the hippo idle, the girl and dog idles use Play, the dog's with both arguments
		// true.
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Play(true, false);
	}
	
	public void PlayDogHappy() {
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dig hands";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayDogSad() {
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dog no";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();
	}
	
	public void PlayDogIdle() {
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dog idle";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Play(true, true);
	}
	
	public void PlayZeppelin() {
		zepplinSprite.gameObject.GetComponent<SpriteAnimation>().Play(false, true);
	}
	
	/// <summary>
	/// Stops every coroutine started by this component, including a pending level start or feedback
	/// routine, and mutes the voice source before handing over to ZeppelinManager.
	/// </summary>
	public void ZeppelinEnter() {
		StopAllCoroutines();
		this.GetComponent<AudioSource>().volume = 0;
		this.PlayZeppelin();
		zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
	}
	
	int RandomGroup() {
		return GetNextRandomizedGroup();
	}
	
	/// <summary>
	/// Builds display names g{n}1 to g{n}k, one per display sprite, and needs at least three
	/// display and three choice sprites.
	/// </summary>
	void SetImagesByGroupNumber(int number) {
		string[] returnedSpriteNames = new string[machineDisplaySprites.Length];
		
		for (int i = 0; i < returnedSpriteNames.Length; i++) {
			returnedSpriteNames[i] = "g" + number.ToString() + (i + 1).ToString();
		}
		
		// Swaps slot 2 with a random slot among 0 to 2, so the last display slot holds a random
		// one of the three pictures; e.g. n = 7 and randomIndex 1 gives g71, g73, g72.
		int randomIndex = Random.Range(0,3);
		string holdValue = returnedSpriteNames[2];
		returnedSpriteNames[2] = returnedSpriteNames[randomIndex];
		returnedSpriteNames[randomIndex] = holdValue;
		
		for (int i = 0; i < machineDisplaySprites.Length; i++) {
			machineDisplaySprites[i].spriteName = returnedSpriteNames[i];
			machineDisplaySprites[i].MakePixelPerfect();
		}
		
		string[] returnedChoiceSpriteNames = new string[choicesSprites.Length];
		// The correct choice is the name in display slot 2, joined by the distractors g{n}4 and
		// g{n}5.
		returnedChoiceSpriteNames[0] = returnedSpriteNames[2];
		returnedChoiceSpriteNames[1] = "g" + number.ToString() + "4";
		returnedChoiceSpriteNames[2] = "g" + number.ToString() + "5";
		
		// Moves the correct answer to a random button; continuing the example, randomIndex 2 gives
		// g75, g74, g72, so Choice3Button is correct.
		randomIndex = Random.Range(0,3);
		holdValue = returnedChoiceSpriteNames[0];
		returnedChoiceSpriteNames[0] = returnedChoiceSpriteNames[randomIndex];
		returnedChoiceSpriteNames[randomIndex] = holdValue;
		
		for (int i = 0; i < choicesSprites.Length; i++) {
			choicesSprites[i].spriteName = returnedChoiceSpriteNames[i];
			choicesSprites[i].MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Hides the choices until the next level start routine shows them again one by one.
	/// </summary>
	void HideAllChoices() {
		for (int i = 0; i < this.choicesSprites.Length; i++) {
			this.choicesSprites[i].gameObject.active = false;
		}
	}
}
