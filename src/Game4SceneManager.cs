/*
 * Runs a matching round: each round shows three puzzle sprites and three choice sprites from one
 * numbered group, and the player taps a choice or drags it onto a target area. Awake shuffles
 * group numbers 1 to 19 once, and LoadImages draws the next one, writes the sprite names and
 * records which choice holds the "a3" image. The press and release handlers share one drag state
 * while Update sums how far the held choice moved. CheckIfCorrect starts a feedback coroutine; the
 * correct-answer coroutine loads the next group when its audio ends, and the zeppelin button stops
 * all coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game4SceneManager : MonoBehaviour {
	/// <summary>
	/// Number of picture groups; group numbers run from 1 to this value, and it is also one
	/// threshold in LoadImages.
	/// </summary>
	const int AMOUNT_OF_GROUPS = 19;
	public bool inputEnabled = false,
		pressedZeppelin = false;
	public AudioSource themeMusicPlayer, sfxPlayer;
	public AudioClip wrongSound, rightSound, appearSound;
	public UISprite choice1, choice2, choice3,
		puzzle1, puzzle2, puzzle3,
		answer;
	public UISprite hippoSprite, girlSprite, dogSprite, zepplinSprite;
	public GameObject area, inputBlocker;
	/// <summary>
	/// Home positions captured in Start; every release puts all three choices back here.
	/// </summary>
	Vector3 _initialChoice1Pos, _initialChoice2Pos, _initialChoice3Pos;
	Vector3 _previousDraggedPos = Vector3.zero;
	UISprite _currentCorrectChoice;
	/// <summary>
	/// _currGroup picks the voice clip in CorrectAnswerRoutine; _heldDepthForCurrChoice keeps the
	/// pressed choice's original draw depth for restoring on release, one value shared by all three
	/// choices.
	/// </summary>
	int _currGroup,
		_heldDepthForCurrChoice;
	/// <summary>
	/// Screen-space distance in pixels the held choice has travelled since it was pressed, summed
	/// frame by frame in Update.
	/// </summary>
	float _dragAmount = 0;
	bool _isChoice1BeingDragged,
		_isChoice2BeingDragged,
		_isChoice3BeingDragged;
	/// <summary>
	/// Group numbers 1 to 19 in shuffled order, read in sequence by GetNextRandomizedGroup.
	/// </summary>
	int[] _randomizedImagesArray;
	int _currRandomizedGroupIndex = 0;

	void Awake()
	{
		_randomizedImagesArray = new int[AMOUNT_OF_GROUPS];
		// i runs from 1 to 19 so index i-1 gets i, giving [1, 2, ..., 19] before shuffling.
		for(int i = 1; i-1 < _randomizedImagesArray.Length; i++){
			_randomizedImagesArray[i-1] = i;
		}
		// Each position swaps with a random index anywhere in the array, possibly itself; the
		// values stay 1 to 19, each present once.
		for(int i = 0; i < _randomizedImagesArray.Length; i++){
			int temp = _randomizedImagesArray[i];
			int randomIndex = Random.Range(0, _randomizedImagesArray.Length);
			_randomizedImagesArray[i] = _randomizedImagesArray[randomIndex];
			_randomizedImagesArray[randomIndex] = temp;
			
		}
		for(int i = 0; i < _randomizedImagesArray.Length; i++){
			Debug.Log(_randomizedImagesArray[i].ToString());
		}
	}
	//will get next randomized group - restarts array upon reaching end
	int GetNextRandomizedGroup()
	{
		// After all 19 groups the index wraps to 0 and the same shuffled order repeats, as the
		// array is not reshuffled.
		if(_currRandomizedGroupIndex >= _randomizedImagesArray.Length){
			_currRandomizedGroupIndex = 0;
		}
		return _randomizedImagesArray[_currRandomizedGroupIndex++];
	}
	void Start () {
		Input.multiTouchEnabled = false;
		// Positions are read here, after every Awake has run, and reused as the reset targets.
		_initialChoice1Pos = choice1.gameObject.transform.position;
		_initialChoice2Pos = choice2.gameObject.transform.position;
		_initialChoice3Pos = choice3.gameObject.transform.position;
		// Started by name, so it can be stopped by name or by StopAllCoroutines in ZeppelinEnter.
		StartCoroutine("LevelStartRoutine");
	}

	void Update () {
		// A finished animation falls back to the idle loop on the next frame, so happy and sad
		// animations return to idle by themselves.
		if(!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) PlayDogIdle();
		if(!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) PlayGirlIdle();
		if(!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) PlayHippoIdle();
		
		// Theme music eases toward half volume only while this object's voice source and the
		// effects player are both silent and the zeppelin is not pressed; otherwise it eases
		// toward zero. At 60 fps t = 0.25 * deltaTime closes about 0.4% of the gap per frame, so
		// the rise is slow and the fall four times faster.
		if(GetComponent<AudioSource>() != null &&
			sfxPlayer != null &&
			!GetComponent<AudioSource>().isPlaying &&
			!sfxPlayer.GetComponent<AudioSource>().isPlaying &&
			!pressedZeppelin){
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f * Time.deltaTime);
		}else if(themeMusicPlayer.GetComponent<AudioSource>() != null){
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0, 1.0f * Time.deltaTime);
		}

		// Adds this frame's screen movement of whichever choice is held; the release handlers use
		// the total to tell a tap from a drag.
		if(_isChoice1BeingDragged){
			Vector3 temp = UICamera.mainCamera.WorldToScreenPoint(choice1.gameObject.transform.position);
			_dragAmount += (temp - _previousDraggedPos).magnitude;
			_previousDraggedPos = temp;
		}
		else if(_isChoice2BeingDragged){
			Vector3 temp = UICamera.mainCamera.WorldToScreenPoint(choice2.gameObject.transform.position);
			_dragAmount += (temp - _previousDraggedPos).magnitude;
			_previousDraggedPos = temp;
		}
		else if(_isChoice3BeingDragged){
			Vector3 temp = UICamera.mainCamera.WorldToScreenPoint(choice3.gameObject.transform.position);
			_dragAmount += (temp - _previousDraggedPos).magnitude;
			_previousDraggedPos = temp;
		}
	}

	IEnumerator LevelStartRoutine(){
		// Short wait before the first round loads and the instructions play.
		yield return new WaitForSeconds(.01f);

		LoadImages();
		
		AudioClip objectClip = Resources.Load("sfx/eng/game4/instructions", typeof(AudioClip)) as AudioClip;
		
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Restores the depth saved on press before judging; _dragAmount is zeroed at the end so the
	/// next press starts from nothing.
	/// </summary>
	public void Choice1Released(){
		Debug.Log("choice 1 released");
		choice1.depth = _heldDepthForCurrChoice;
		_isChoice1BeingDragged = false;
		// Under 10 pixels of total movement counts as a tap: the choice snaps back and is judged
		// at once without reaching the area.
		if(_dragAmount < 10){
			ResetChoicesPositions();
			CheckIfCorrect(choice1);
		}
		else{
			CheckIfChoiceIsInArea(choice1);
		}
		_dragAmount = 0;
	}
	public void Choice2Released(){
		Debug.Log("choice 2 released");
		choice2.depth = _heldDepthForCurrChoice;
		_isChoice2BeingDragged = false;
		if(_dragAmount < 10){
			ResetChoicesPositions();
			CheckIfCorrect(choice2);
		}
		else{
			CheckIfChoiceIsInArea(choice2);
		}
		_dragAmount = 0;
	}
	public void Choice3Released(){
		Debug.Log("choice 3 released");
		choice3.depth = _heldDepthForCurrChoice;
		_isChoice3BeingDragged = false;
		if(_dragAmount < 10){
			ResetChoicesPositions();
			CheckIfCorrect(choice3);
		}
		else{
			CheckIfChoiceIsInArea(choice3);
		}
		_dragAmount = 0;
	}
	public void Choice1Pressed(){
		Debug.Log("choice 1 pressed");
		_isChoice1BeingDragged = true;
		// Starting point for drag measurement, so the first Update frame adds only real movement.
		_previousDraggedPos = UICamera.mainCamera.WorldToScreenPoint(choice1.gameObject.transform.position);
		// Saves the current depth and lifts the choice to 100 so it draws above the other sprites
		// while held.
		_heldDepthForCurrChoice = choice1.depth;
		choice1.depth = 100;
	}
	public void Choice2Pressed(){
		Debug.Log("choice 2 pressed");
		_isChoice2BeingDragged = true;
		_previousDraggedPos = UICamera.mainCamera.WorldToScreenPoint(choice2.gameObject.transform.position);
		_heldDepthForCurrChoice = choice2.depth;
		choice2.depth = 100;
	}
	public void Choice3Pressed(){
		Debug.Log("choice 3 pressed");
		_isChoice3BeingDragged = true;
		_previousDraggedPos = UICamera.mainCamera.WorldToScreenPoint(choice3.gameObject.transform.position);
		_heldDepthForCurrChoice = choice3.depth;
		choice3.depth = 100;
	}

	void CheckIfChoiceIsInArea(UISprite choice){
		// Both points are projected to screen space with z dropped, so the 250 test is in screen
		// pixels. Example: choice at (600,300) and area at (800,300) are 200 apart, so the choice
		// is judged.
		Vector3 choice3D = UICamera.mainCamera.WorldToScreenPoint(choice.gameObject.transform.position);
		choice3D.z = 0;
		Vector3 target3D = UICamera.mainCamera.WorldToScreenPoint(area.transform.position);
		target3D.z = 0;
		Debug.Log(choice3D);
		if(Vector3.Distance (choice3D, target3D) < 250){
			Debug.Log("is within area");
			CheckIfCorrect(choice);
		}

		// Runs whether or not the drop counted, so a drop outside the area just sends the choice
		// home with no feedback.
		ResetChoicesPositions();
	}

	public void ZeppelinButton() {
		// Only the first press acts; pressedZeppelin is never reset in this class, so later
		// presses are ignored.
		if (!pressedZeppelin) {
			pressedZeppelin = true;
			inputEnabled = false;
			ZeppelinEnter();
		}
	}

	/// <summary>
	/// UIButtonMessage.clickedObject tells which character was clicked; a character already in its
	/// happy animation, detected by its prefix, is ignored so clicks don't restart it or stack
	/// sounds.
	/// </summary>
	public void OnHippoClicked(){
		if(UIButtonMessage.clickedObject == hippoSprite.gameObject
			&& !hippoSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands")){
			PlayHippoHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo", typeof(AudioClip)) as AudioClip);
		}
		else if(UIButtonMessage.clickedObject == girlSprite.gameObject
			&& !girlSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands")){
			PlayGirlHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl", typeof(AudioClip)) as AudioClip);
		}
		// A plain if rather than else-if, but clickedObject matches at most one sprite, so at most
		// one branch runs; "dig hands" is the prefix PlayDogHappy sets.
		if(UIButtonMessage.clickedObject == dogSprite.gameObject
			&& !dogSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands")){
			PlayDogHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog", typeof(AudioClip)) as AudioClip);
		}
	}

	/// <summary>
	/// Each Play method swaps the SpriteAnimation prefix and rebuilds the frame list before
	/// playing, since the prefix selects which frames are used.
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
	// Play the hippo's idle animation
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

	public void ZeppelinEnter() {
		// Stops every coroutine started on this component, feedback and start routines included,
		// then mutes this object's voice source.
		StopAllCoroutines();
		GetComponent<AudioSource>().volume = 0;
		PlayZeppelin();
		zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
		
	}

	void CheckIfCorrect(UISprite choice){
		// LoadImages always gives the correct image the "a3" suffix, so this name test matches
		// only the correct choice wherever it was placed.
		if(choice.spriteName.EndsWith("3")){
			Debug.Log ("Correct");
			PlayHippoHappy();
			PlayDogHappy();
			PlayGirlHappy();
			// Stopping IncorrectSoundRoutine keeps its follow-up clip from playing over the
			// correct-answer audio; on a wrong answer it is restarted from the beginning instead.
			StopCoroutine("IncorrectSoundRoutine");
			StartCoroutine ("CorrectAnswerRoutine");
		}
		else{
			Debug.Log ("Incorrect");
			PlayHippoSad();
			PlayGirlSad();
			PlayDogSad();
			StopCoroutine("IncorrectSoundRoutine");
			StartCoroutine("IncorrectSoundRoutine");
		}
	}

	IEnumerator IncorrectSoundRoutine(){
		sfxPlayer.PlayOneShot(wrongSound);
		GetComponent<AudioSource>().clip = Resources.Load("CharactersSFX/characters incorrect", typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().Play();
		
		while (GetComponent<AudioSource>().isPlaying) yield return 0;
		
		// Integer Random.Range excludes the upper bound, so this picks clip 1 to 5, played only
		// after the characters' clip has finished.
		AudioClip objectClip = Resources.Load("sfx/eng/feedback/incorrect/" + Random.Range (1, 6).ToString(), typeof(AudioClip)) as AudioClip;
		
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
	}

	void ResetChoicesPositions(){
		choice1.gameObject.transform.position = _initialChoice1Pos;
		choice2.gameObject.transform.position = _initialChoice2Pos;
		choice3.gameObject.transform.position = _initialChoice3Pos;
	}

	IEnumerator CorrectAnswerRoutine(){
		// inputBlocker stays active for the whole sequence, so the choices can't be pressed again
		// before the next group loads.
		inputBlocker.active = true;
		// Hides the correct choice and shows answer, which LoadImages set to the same "a3" image.
		_currentCorrectChoice.gameObject.active = false;
		answer.gameObject.active = true;
		sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters correct", typeof(AudioClip)) as AudioClip);
		sfxPlayer.PlayOneShot(rightSound);
		// Voice clip named after the group number, e.g. group 7 loads "sfx/eng/game4/7".
		AudioClip objectClip = Resources.Load("sfx/eng/game4/" + _currGroup.ToString(), typeof(AudioClip)) as AudioClip;
		
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
		
		while (GetComponent<AudioSource>().isPlaying) yield return 0;

		// Correct feedback clip 1 to 9, started once the group clip ends.
		objectClip = Resources.Load("sfx/eng/feedback/correct/" + Random.Range(1, 10).ToString(), typeof(AudioClip)) as AudioClip;
		
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();

		while (GetComponent<AudioSource>().isPlaying) yield return 0;
		
		yield return new WaitForSeconds(2);
		answer.gameObject.active = false;
		_currentCorrectChoice.gameObject.active = true;
		// After a 2-second pause the next group loads and the hidden choice reappears with its new
		// image.
		LoadImages();
		GetComponent<AudioSource>().PlayOneShot(appearSound);
		inputBlocker.active = false;
	}

	//checks which group is next and loads the images for it.  also sets which choice is the correct one.
	void LoadImages(){
		// Draws the next group and gives the puzzle sprites its "b1" to "b3" images; choices get
		// "a1" to "a3".
		int currRandomGroup = GetNextRandomizedGroup();
		_currGroup = currRandomGroup;
		int shuffleY;
	
		// shuffleY in 0..99 picks one of six orders: 84-99, 68-83, 52-67, 36-51 and 20-35 span 16
		// values each, 0-19 spans 20. Example: group 7 with 70 gives "7a1", "7a3", "7a2", with
		// choice2 correct.
		shuffleY = Random.Range(0, 100);
		puzzle1.spriteName = currRandomGroup + "b1";
		puzzle2.spriteName = currRandomGroup + "b2";
		puzzle3.spriteName = currRandomGroup + "b3";

		if(shuffleY > 83){
			choice1.spriteName = currRandomGroup + "a1";
			choice2.spriteName = currRandomGroup + "a2";
			choice3.spriteName = currRandomGroup + "a3";
			_currentCorrectChoice = choice3;
			
		}
		else if(shuffleY > 67){
			choice1.spriteName = currRandomGroup + "a1";
			choice2.spriteName = currRandomGroup + "a3";
			choice3.spriteName = currRandomGroup + "a2";
			_currentCorrectChoice = choice2;
			
		}
		else if(shuffleY > 51){
			choice1.spriteName = currRandomGroup + "a2";
			choice2.spriteName = currRandomGroup + "a1";
			choice3.spriteName = currRandomGroup + "a3";
			_currentCorrectChoice = choice3;
			
		}
		else if(shuffleY > 35){
			choice1.spriteName = currRandomGroup + "a2";
			choice2.spriteName = currRandomGroup + "a3";
			choice3.spriteName = currRandomGroup + "a1";
			_currentCorrectChoice = choice2;
			
		}
		else if(shuffleY > AMOUNT_OF_GROUPS){
			choice1.spriteName = currRandomGroup + "a3";
			choice2.spriteName = currRandomGroup + "a2";
			choice3.spriteName = currRandomGroup + "a1";
			_currentCorrectChoice = choice1;
			
		}
		else{
			choice1.spriteName = currRandomGroup + "a3";
			choice2.spriteName = currRandomGroup + "a1";
			choice3.spriteName = currRandomGroup + "a2";
			_currentCorrectChoice = choice1;
			
		}
		
		answer.spriteName = currRandomGroup + "a3";
	}

}
