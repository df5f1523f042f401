/*
 * Runs a three-wheel picture-matching round. The player drags the two outer wheels to snap stops,
 * and a wheel counts as correct only at the stop with x rotation 340. Awake shuffles the group
 * numbers. StartLevel, and later RestartLevel, load a group with LoadImages, spin the wheels and
 * hand input back through EnableInput. Update turns the first touch into drags or taps; a drag
 * release goes through CheckIfCorrect, a snap tween and AfterSnapCheckIfCorrect, which sets
 * per-wheel flags, animates the three characters and starts feedback audio. The inputEnabled and
 * pressedZeppelin flags are shared by all of these, and once pressedZeppelin is set, EnableInput
 * and AfterSnapCheckIfCorrect keep input off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game3SceneManager : MonoBehaviour {
	
	/// <summary>
	/// Groups are numbered 1 to AMOUNT_OF_GROUPS - 1, so 1..20: the shuffle array holds 20 entries,
	/// and Random.Range(1, 21) excludes 21.
	/// </summary>
	private const int AMOUNT_OF_GROUPS = 21;

	/// <summary>
	/// Only wheels[0] and wheels[2] can be grabbed and judged; wheels[1] is spun and textured but
	/// never turned by touch.
	/// </summary>
	public GameObject[] wheels = new GameObject[3];
	public UISprite hippoSprite, girlSprite, dogSprite, zepplinSprite;
	public GameObject area, inputBlocker;
	public bool inputEnabled, pressedZeppelin;
	public AudioSource themeMusicPlayer, sfxPlayer;
	public AudioClip firstCorrect, bothCorrect, wheelRoll, wrongSound;
	public Camera wheelCamera;
	public LayerMask wheelLayer;
	
	private int _currGroup;
	/// <summary>
	/// Set on a touch Began that hits an outer wheel not yet marked correct, and cleared on every
	/// touch end; a single Began sets at most one of them.
	/// </summary>
	private bool isWheel1Grabbed, isWheel3Grabbed;
	/// <summary>
	/// Stay true until RestartLevel clears them, so a solved wheel can no longer be grabbed.
	/// </summary>
	private bool isWheel1Correct, isWheel3Correct;
	private float _previousYPos;
	/// <summary>
	/// Tap detection: seconds the first touch has been Stationary or Moved, paired with _heldPos,
	/// where it began.
	/// </summary>
	private float _heldTime;
	private Vector2 _heldPos = Vector2.zero;
	private Vector3 _previousDraggedPos = Vector3.zero;
	
	/// <summary>
	/// Matches the x of the last snapAngles entry, the only stop AfterSnapCheckIfCorrect accepts.
	/// </summary>
	private const float SNAP_X_ANGLE = 340.0f;
	/// <summary>
	/// Four stops for the outer wheels. With Unity's Euler order, y and z of 180 mirror the x
	/// rotation, so the middle entries are x turns of 180 - 17 = 163 and 180 - 288 = -108, i.e.
	/// 252; with 68 and 340 the stops sit roughly a quarter turn apart.
	/// </summary>
	private Vector3[] snapAngles = new Vector3[]{new Vector3(68f, 0f, 0f), new Vector3(17f, 180f, 180f), new Vector3(288f, 180f, 180f), new Vector3(340f, 0f, 0f)};
	private float[] xSnapRotations = new float[]{};
	private const float ANGLE_DEVIATION = 15f;
	
	private int[] _randomizedImagesArray;
	private int _currRandomizedGroupIndex;
	
	/// <summary>
	/// Fills the array with 1..20, then swaps each slot with a random slot, so groups come up in
	/// mixed order with no repeats until all 20 are used.
	/// </summary>
	void Awake() {
		_randomizedImagesArray = new int[AMOUNT_OF_GROUPS - 1];
		for(int i = 1; i < _randomizedImagesArray.Length + 1; i++) {
			_randomizedImagesArray[i - 1] = i;
		}
		
		for(int i = 0; i < _randomizedImagesArray.Length; i++) {
			int oldValue = _randomizedImagesArray[i];
			int randomIndex = UnityEngine.Random.Range(0, _randomizedImagesArray.Length);

			_randomizedImagesArray[i] = _randomizedImagesArray[randomIndex];
			_randomizedImagesArray[randomIndex] = oldValue;
		}

		for(int i = 0; i < _randomizedImagesArray.Length; i++) {
			Debug.Log(_randomizedImagesArray[i]);
		}
	}
	
	/// <summary>
	/// Reads the shuffled array with a post-incremented index and wraps to 0 past the end, so the
	/// same order repeats every 20 groups. Example: index 20 resets to 0, entry 0 is returned and
	/// the index becomes 1.
	/// </summary>
	private int GetNextRandomizedGroup() {
		if(_currRandomizedGroupIndex >= _randomizedImagesArray.Length) {
			_currRandomizedGroupIndex = 0;
		}
		
		return _randomizedImagesArray[_currRandomizedGroupIndex++];
	}

	/// <summary>
	/// Update reads only Input.touches[0]; multitouch is switched off before the level-start
	/// coroutine begins.
	/// </summary>
	void Start () {
		Input.multiTouchEnabled = false;
		LevelStartRoutine();
	}
	
	/// <summary>
	/// Any character whose animation has stopped is put back into idle, so a happy or sad animation
	/// falls back to idle once it ends.
	/// </summary>
	void Update() {
		if(!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayDogIdle();
		}
		
		if(!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayGirlIdle();
		}
		
		if(!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayHippoIdle();
		}
		
		//auditory feedback
		if(GetComponent<AudioSource>() != null && sfxPlayer != null && !GetComponent<AudioSource>().isPlaying && !sfxPlayer.GetComponent<AudioSource>().isPlaying && !pressedZeppelin) {
			// Theme volume eases toward 0.5 only while this object's source and sfxPlayer are both
			// silent and the zeppelin has not been pressed; otherwise it eases toward 0 four times
			// faster. At 60 fps, t = 0.25 * 0.0167 ≈ 0.004, so from 0 the volume gains about 0.002
			// per frame.
			themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f * Time.deltaTime);
		} else {
			if(themeMusicPlayer.GetComponent<AudioSource>() != null) {
				themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0f, 1f * Time.deltaTime);
			}
		}
		
		if(inputEnabled) {
			if(Input.touches.Length > 0)  {
				if(Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved) {
					_heldTime += Time.deltaTime;
				}
				
				// The start point is stored for tap detection. A raycast from wheelCamera against
				// wheelLayer picks the wheel by a collider name ending in 1 or 3, and
				// _previousYPos is set only on a hit, so the first drag delta is zero.
				if(Input.touches[0].phase == TouchPhase.Began) {
					_heldPos = Input.touches[0].position;
					RaycastHit hit;
					
					if(Physics.Raycast(wheelCamera.ScreenPointToRay(Input.touches[0].position), out hit, 10000, wheelLayer.value)) {
						Debug.Log(hit.collider.name);
						if(hit.collider.name.StartsWith("Wheel")) {
							if(hit.collider.name.EndsWith("1") && !isWheel1Correct) {
								isWheel1Grabbed = true;
							} else if(hit.collider.name.EndsWith("3") && !isWheel3Correct) {
								isWheel3Grabbed = true;
							}
						}

						_previousYPos = Input.touches[0].position.y;
					}
				} else if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) {
					// A release within 0.5 s that moved under 35 pixels is a tap: it snaps both
					// outer wheels to their nearest stops without judging them. A longer touch
					// judges only the grabbed wheel.
					if(_heldTime < 0.5f && Vector3.Distance(_heldPos, Input.touches[0].position) < 35f) {
						TweenWheels(wheels[0]);
						TweenWheels(wheels[2]);
					} else {
						if(isWheel1Grabbed) {
							CheckIfCorrect(wheels[0]);
						} else if(isWheel3Grabbed) {
							CheckIfCorrect(wheels[2]);
						}
					}
					
					// Cleared on every release so the next touch starts ungrabbed with a fresh
					// timer; this runs before the drag block below, so the release frame adds no
					// rotation.
					isWheel1Grabbed = false;
					isWheel3Grabbed = false;
					_heldTime = 0;
					_heldPos = Vector2.zero;
				}
				
				// Vertical movement since the last frame turns the grabbed wheel about its local x
				// axis; 100 pixels upward passes -1 to RotateAroundLocal. The stored y then
				// advances, so each frame applies only its own delta.
				if(isWheel1Grabbed) {
					wheels[0].transform.RotateAroundLocal(Vector3.right, -(Input.touches[0].position.y - _previousYPos) / 100);
					_previousYPos = Input.touches[0].position.y;
				} else if(isWheel3Grabbed) {
					wheels[2].transform.RotateAroundLocal(Vector3.right, -(Input.touches[0].position.y - _previousYPos) / 100);
					_previousYPos = Input.touches[0].position.y;
				}
			}
		}
	}
	
	private void LevelStartRoutine() {
		StartCoroutine("StartLevel");
	}
	
	/// <summary>
	/// Acts once: pressedZeppelin also makes Update fade the theme out and stops EnableInput and
	/// AfterSnapCheckIfCorrect from re-enabling input.
	/// </summary>
	public void ZeppelinButton() {
		if(!pressedZeppelin) {
			pressedZeppelin = true;
			inputEnabled = false;
			ZeppelinEnter();
		}
	}
	
	/// <summary>
	/// One click handler serves all three characters, told apart by UIButtonMessage.clickedObject.
	/// A character whose prefix already starts with its happy prefix is skipped, so repeated clicks
	/// do not restart the animation and sound; the dog check uses "dig hands", the prefix
	/// PlayDogHappy sets.
	/// </summary>
	public void OnHippoClicked() {
		if(UIButtonMessage.clickedObject == hippoSprite.gameObject && !hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands")) {
			PlayHippoHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo", typeof(AudioClip)) as AudioClip);
		} else if(UIButtonMessage.clickedObject == girlSprite.gameObject && !girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands")) {
			PlayGirlHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl", typeof(AudioClip)) as AudioClip);
		}
		if(UIButtonMessage.clickedObject == dogSprite.gameObject && !dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands")) {
			PlayDogHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog", typeof(AudioClip)) as AudioClip);
		}
	}
	
	/// <summary>
	/// Each character method sets Prefix, calls RebuildSpriteList, then plays; the girl and dog
	/// idle methods call Play with flags instead of PlayAndThenReverse.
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
	/// Stops every coroutine on this component, including a level start, restart or feedback sound
	/// in progress, and mutes this object's source before the zeppelin animation and fade.
	/// </summary>
	public void ZeppelinEnter() {
		StopAllCoroutines();
		GetComponent<AudioSource>().volume = 0;
		PlayZeppelin();
		zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
	}
	
	/// <summary>
	/// Input stays off during the 0.5 s easeOutBack snap; iTween then calls AfterSnapCheckIfCorrect
	/// on this object with the wheel, and that method decides whether input returns.
	/// </summary>
	private void CheckIfCorrect(GameObject wheel) {
		inputEnabled = false;
		Vector3 nearestSnapAngle = GetClosestSnapAngle(wheel.transform.localEulerAngles);
		iTween.RotateTo(wheel, iTween.Hash("islocal", true, "rotation", nearestSnapAngle, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack,
										   "oncompletetarget", gameObject, "oncomplete", "AfterSnapCheckIfCorrect", "oncompleteparams", wheel));
	}

	/// <summary>
	/// Same snap as CheckIfCorrect but with no callback, so input stays on and nothing is judged.
	/// </summary>
	private void TweenWheels(GameObject wheel) {
		Vector3 nearestSnapAngle = GetClosestSnapAngle(wheel.transform.localEulerAngles);
		iTween.RotateTo(wheel, iTween.Hash("islocal", true, "rotation", nearestSnapAngle, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// Correct means the local x after the snap lies strictly between 325 and 355; of the
	/// snapAngles entries, only (340,0,0) has an x there. A right answer stops any incorrect sound
	/// before the success routine; a wrong one restarts the incorrect routine so only one copy
	/// runs.
	/// </summary>
	private void AfterSnapCheckIfCorrect(GameObject wheel) {
		float lower = 325f;
		float upper = 355f;
		float x = wheel.transform.localEulerAngles.x;
		bool isCorrect = false;
		if(x > lower && x < upper) {
			Debug.Log("Correct");
			if(wheel == wheels[0]) {
				isWheel1Correct = true;
			} else if(wheel == wheels[2]) {
				isWheel3Correct = true;
			}

			PlayHippoHappy();
			PlayGirlHappy();
			PlayDogHappy();
			
			StopCoroutine("IncorrectSoundRoutine");
			StartCoroutine("SuccessSoundRoutine");
			isCorrect = true;
		}
		
		if(!isCorrect) {
			PlayHippoSad();
			PlayGirlSad();
			PlayDogSad();
			
			StopCoroutine("IncorrectSoundRoutine");
			StartCoroutine("IncorrectSoundRoutine");
		}
		
		// With both outer wheels solved, the next round starts and input stays off until its spin
		// ends; otherwise input returns unless the zeppelin was pressed.
		if(isWheel1Correct && isWheel3Correct) {
			StopCoroutine("IncorrectSoundRoutine");
			Debug.Log("Both wheels are correct");
			StartCoroutine("RestartLevel");
		} else {
			inputEnabled = !pressedZeppelin;
		}
	}
	
	/// <summary>
	/// The second solved wheel plays bothCorrect on this object's source, waits for it, then plays
	/// a praise clip numbered 1 to 9, since Range excludes 10. The first solved wheel gets only
	/// one-shots.
	/// </summary>
	private IEnumerator SuccessSoundRoutine() {
		if(isWheel1Correct && isWheel3Correct) {
			sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters correct", typeof(AudioClip)) as AudioClip);
			GetComponent<AudioSource>().clip = bothCorrect;
			GetComponent<AudioSource>().Play();
			while(GetComponent<AudioSource>().isPlaying) {
				yield return 0;
			}
			AudioClip objectClip = Resources.Load("sfx/eng/feedback/correct/" + UnityEngine.Random.Range(1, 10), typeof(AudioClip)) as AudioClip;
			GetComponent<AudioSource>().clip = objectClip;
			
			GetComponent<AudioSource>().Play();
		} else {
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/characters correct", typeof(AudioClip)) as AudioClip);
			GetComponent<AudioSource>().PlayOneShot(firstCorrect);
		}
	}
	
	/// <summary>
	/// Plays the incorrect clip, waits for this source to finish, then plays a random clip numbered
	/// 1 to 5.
	/// </summary>
	private IEnumerator IncorrectSoundRoutine() {
		sfxPlayer.PlayOneShot(wrongSound);
		GetComponent<AudioSource>().clip = Resources.Load("CharactersSFX/characters incorrect", typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().Play();
		while(GetComponent<AudioSource>().isPlaying) {
			yield return 0;
		}
		AudioClip objectClip = Resources.Load("sfx/eng/feedback/incorrect/" + UnityEngine.Random.Range(1, 6), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		
		GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Waits one frame, then sets the wheel directly to the next stop from GetNextSnapXAngle, with
	/// y and z at 0.
	/// </summary>
	private IEnumerator RotateNext(GameObject wheel) {
		yield return 0;
		float nextX = GetNextSnapXAngle(wheel);
		wheel.transform.localEulerAngles = new Vector3(nextX, 0, 0);
	}
	
	/// <summary>
	/// Compares real orientations with Quaternion.Angle, because equal rotations can have different
	/// Euler triples. The start distance 10000 exceeds the largest possible angle of 180, so the
	/// first entry is always taken, and later ones replace it only when strictly closer.
	/// </summary>
	private Vector3 GetClosestSnapAngle(Vector3 angles) {
		float closestDistance = 10000f;
		Vector3 closestAngle = Vector3.zero;
		for(int i = 0; i < snapAngles.Length; i++) {
			if(Quaternion.Angle(Quaternion.Euler(snapAngles[i]), Quaternion.Euler(angles)) < closestDistance) {
				closestAngle = snapAngles[i];
				closestDistance = Quaternion.Angle(Quaternion.Euler(snapAngles[i]), Quaternion.Euler(angles));
			}
		}
		
		return closestAngle;
	}
	
	/// <summary>
	/// Steps through the stops in the order 340, 68, 160, 251: 17 also leads to 160, and 288 to
	/// 251. The tests use exact float equality, so any other x, such as 339.99, falls through to
	/// 340.
	/// </summary>
	private float GetNextSnapXAngle(GameObject wheel) {
		if(wheel.transform.localEulerAngles.x == SNAP_X_ANGLE) {
			return 68;
		} else if(wheel.transform.localEulerAngles.x == 68 || wheel.transform.localEulerAngles.x == 17) {
			return 160;
		} else if(wheel.transform.localEulerAngles.x == 160 || wheel.transform.localEulerAngles.x == 288) {
			return 251;
		} else if(wheel.transform.localEulerAngles.x == 251) {
			return SNAP_X_ANGLE;
		}
		
		return SNAP_X_ANGLE;
	}
	
	/// <summary>
	/// Child "1" of wheel n gets picture n of the current group. Children "2" to "4" get the
	/// matching picture from random other groups, redrawn while equal to the current group; these
	/// distractor groups can repeat among themselves.
	/// </summary>
	private void LoadImages() {
		_currGroup = GetNextRandomizedGroup();
		wheels[0].transform.FindChild("1").GetComponent<Renderer>().material.mainTexture = Resources.Load("game3/" + _currGroup + "/1", typeof(Texture2D)) as Texture2D;
		wheels[1].transform.FindChild("1").GetComponent<Renderer>().material.mainTexture = Resources.Load("game3/" + _currGroup + "/2", typeof(Texture2D)) as Texture2D;
		wheels[2].transform.FindChild("1").GetComponent<Renderer>().material.mainTexture = Resources.Load("game3/" + _currGroup + "/3", typeof(Texture2D)) as Texture2D;
		for(int i = 2; i < 5; i++) {
			int randomGroup = UnityEngine.Random.Range(1, AMOUNT_OF_GROUPS);
			while(randomGroup == _currGroup) {
				randomGroup = UnityEngine.Random.Range(1, AMOUNT_OF_GROUPS);
			}
			wheels[0].transform.FindChild(i.ToString()).GetComponent<Renderer>().material.mainTexture = Resources.Load("game3/" + randomGroup + "/1", typeof(Texture2D)) as Texture2D;
			wheels[1].transform.FindChild(i.ToString()).GetComponent<Renderer>().material.mainTexture = Resources.Load("game3/" + randomGroup + "/2", typeof(Texture2D)) as Texture2D;
			wheels[2].transform.FindChild(i.ToString()).GetComponent<Renderer>().material.mainTexture = Resources.Load("game3/" + randomGroup + "/3", typeof(Texture2D)) as Texture2D;
		}
	}
	
	/// <summary>
	/// iTween RotateBy counts in whole turns, so each wheel spins six turns over staggered times.
	/// Only wheels[0]'s 4 s tween calls EnableInput, so input opens after the longest spin.
	/// </summary>
	private IEnumerator StartLevel() {
		LoadImages();
		iTween.RotateBy(wheels[0], iTween.Hash("x", 6, "time", 4f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "EnableInput"));
		iTween.RotateBy(wheels[1], iTween.Hash("x", 6, "time", 3f, "easetype", iTween.EaseType.linear));
		iTween.RotateBy(wheels[2], iTween.Hash("x", 6, "time", 3.5f, "easetype", iTween.EaseType.linear));
		
		// Range(0, 3) yields 0 to 2, so each outer wheel starts on one of the first three stops,
		// never on the (340,0,0) stop that counts as correct.
		int factor1 = UnityEngine.Random.Range(0, 3);
		int factor2 = UnityEngine.Random.Range(0, 3);
		
		wheels[0].transform.localEulerAngles = snapAngles[factor1];
		wheels[2].transform.localEulerAngles = snapAngles[factor2];
		
		// Plays the roll sound every 0.1 s while the timer drains from 3.5, about 35 times, then
		// plays the instructions clip.
		float timer = 3.5f;
		while(timer > 0) {
			timer -= 0.1f;
			GetComponent<AudioSource>().PlayOneShot(wheelRoll);
			
			yield return new WaitForSeconds(0.1f);
		}
		
		AudioClip objectClip = Resources.Load("sfx/eng/game3/instructions", typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Waits for this source to go quiet, plays the clip named after the finished group and waits
	/// again. It then clears both correct flags before loading the next group so its outer wheels
	/// can be grabbed, and repeats the StartLevel spin without the instructions.
	/// </summary>
	private IEnumerator RestartLevel() {
		while(GetComponent<AudioSource>().isPlaying) {
			yield return 0;
		}
		
		AudioClip segmentClip = Resources.Load("sfx/eng/game3/" + _currGroup, typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip = segmentClip;
		GetComponent<AudioSource>().Play();
		
		while(GetComponent<AudioSource>().isPlaying) {
			yield return 0;
		}
		
		isWheel1Correct = false;
		isWheel3Correct = false;
		LoadImages();
		iTween.RotateBy(wheels[0], iTween.Hash("x", 6, "time", 4f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "EnableInput"));
		iTween.RotateBy(wheels[1], iTween.Hash("x", 6, "time", 3f, "easetype", iTween.EaseType.linear));
		iTween.RotateBy(wheels[2], iTween.Hash("x", 6, "time", 3.5f, "easetype", iTween.EaseType.linear));
		
		int factor1 = UnityEngine.Random.Range(0, 3);
		int factor2 = UnityEngine.Random.Range(0, 3);
		
		wheels[0].transform.localEulerAngles = snapAngles[factor1];
		wheels[2].transform.localEulerAngles = snapAngles[factor2];
		
		float timer = 3.5f;
		while(timer > 0) {
			timer -= 0.1f;
			GetComponent<AudioSource>().PlayOneShot(wheelRoll);
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Called by iTween when wheels[0]'s spin ends.
	/// </summary>
	private void EnableInput() {
		inputEnabled = !pressedZeppelin;
	}
}
