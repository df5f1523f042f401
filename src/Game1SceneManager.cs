/*
 * Runs a three-choice picture-matching round driven by a machine animation. LevelStartRoutine
 * shows a target picture and fills three choice sprites: one holds the target and two hold
 * pictures from the incorrect pool. A choice button checks the chosen sprite's name prefix. A
 * right answer starts a coroutine chain that plays the machine to its final stage, hides the
 * choices, rewinds the machine and starts the next round. A wrong answer advances the machine one
 * stage. inputEnabled is the shared gate: every button clears it and the coroutines set it again,
 * while Update keeps the characters idling and fades the theme music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game1SceneManager : MonoBehaviour {
	
	/// <summary>
	/// Size of the shuffled deck of target pictures; targets are numbered 1 to 25 and their sprites
	/// are named "c1" to "c25".
	/// </summary>
	private const int AMOUNT_OF_CORRECT_IMAGES = 25;
	/// <summary>
	/// The incorrect pool is split in half: one wrong choice comes from 1 to 10 and the other from
	/// 11 to 20, so the two wrong choices can never be the same picture.
	/// </summary>
	private const int AMOUNT_OF_INCORRECT_IMAGES = 20;

	/// <summary>
	/// Gate for the choice buttons; each button clears it on entry, and only LevelStartRoutine,
	/// IncorrectAnswerRoutine and SetMachineStateRoutine set it again.
	/// </summary>
	public bool inputEnabled = false;
	/// <summary>
	/// Once set it is never cleared here; it blocks repeat zeppelin presses and keeps Update fading
	/// the theme music toward silence.
	/// </summary>
	public bool pressedZeppelin = false;
	
	public AudioClip startSound;
	public AudioClip backgroundSound;
	public AudioClip wrongSound;
	public AudioClip rightSound;
    public AudioSource sfxPlayer = null;
    public AudioSource themeMusicPlayer = null;
	
	public UIAtlas machineStartUpAtlas;
	public UIAtlas machineOpenAtlas;
	
	public UISprite[] choicesSprites;
	
	public UISprite hippoSprite;
	public UISprite girlSprite;
	public UISprite dogSprite;
	public UISprite zepplinSprite;
	public UISprite machineSprite;
	
	public UISprite correctSprite;
	
	/// <summary>
	/// Number of the current target; it builds the "c" sprite name and picks the spoken clip in
	/// PlaySuccessRoutine.
	/// </summary>
	private int _currImage;
	
	/// <summary>
	/// Stage the machine is showing; the correct-answer path moves it to Final, and
	/// PlayMachineBackToEndRoutine puts it back to First before each new round.
	/// </summary>
	private Machine1State _machineState;
	
	private int[] _randomizedImagesArray;
	/// <summary>
	/// Next read position in _randomizedImagesArray, wrapped by GetNextRandomizedGroup.
	/// </summary>
	private int _currRandomizedGroupIndex;
	
	/// <summary>
	/// Makes the instructions clip play only in the first round this component runs.
	/// </summary>
	private bool _isFirstTime = true;
	
	// Use this for initialization
	
	void Awake() {
		// Fills the deck with 1..25, then swaps every slot with a randomly chosen slot so the
		// targets come out in a random order.
		_randomizedImagesArray = new int[AMOUNT_OF_CORRECT_IMAGES];
		for(int i = 1; i <= _randomizedImagesArray.Length; ++i) {
			_randomizedImagesArray[i-1] = i;
		}
		for(int i = 0; i < _randomizedImagesArray.Length; ++i) {
			int temp = _randomizedImagesArray[i];
			// With int arguments Random.Range excludes the upper bound, so the index spans 0 to
			// 24.
			int randomIndex = Random.Range(0,_randomizedImagesArray.Length);
			_randomizedImagesArray[i] = _randomizedImagesArray[randomIndex];
			_randomizedImagesArray[randomIndex] = temp;
		}
		
		for(int i = 0; i < _randomizedImagesArray.Length; ++i) {
			Debug.Log(_randomizedImagesArray[i].ToString());
		}
	}
	
	/// <summary>
	/// Hands out deck entries in order and wraps to the start after the 25th, so the same order
	/// repeats every 25 rounds; for example, when the index reaches 25 it resets to 0, deck[0] is
	/// returned and the index becomes 1.
	/// </summary>
	private int GetNextRandomizedGroup() {
		if(_currRandomizedGroupIndex >= _randomizedImagesArray.Length) {
			_currRandomizedGroupIndex = 0;
		}
		return _randomizedImagesArray[_currRandomizedGroupIndex++];
	}
	/// <summary>
	/// The round coroutines are all started by name, which is why they can be stopped together by
	/// StopAllCoroutines in ZeppelinEnter.
	/// </summary>
	void Start () {
		StartCoroutine("LevelStartRoutine");
	}
	
	// Update is called once per frame
	void Update () {
		// Whenever a character's happy or sad animation finishes, its idle animation is restarted
		// here on the next frame.
		if(!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayDogIdle();
		}
		if(!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayGirlIdle();
		}
		if(!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			PlayHippoIdle();
		}

        // The theme music rises toward 0.5 only while this object's AudioSource and sfxPlayer are
        // both silent and the zeppelin has not been pressed; otherwise it sinks toward 0.
        if ( (GetComponent<AudioSource>() != null) && 
             (sfxPlayer != null) && 
             !GetComponent<AudioSource>().isPlaying && 
             !sfxPlayer.GetComponent<AudioSource>().isPlaying &&
             !pressedZeppelin)
        {
            // Lerp with t = 0.25 * deltaTime closes a small share of the gap each frame; at 60 fps
            // t is about 0.004, so the rise is slow, while the fall below uses about 0.017 and is
            // four times faster.
            themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f * Time.deltaTime);
        }
        else
            if (themeMusicPlayer.GetComponent<AudioSource>() != null)
            {
                themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.0f, 1f * Time.deltaTime);
            }
	}
	
	IEnumerator LevelStartRoutine()
	{
		yield return new WaitForSeconds(1f);
		PlayMachineRoll(false);
		// The target comes from the shuffled deck, so no target repeats until all 25 have been
		// shown.
		_currImage = RandomCorrectPic();
		correctSprite.spriteName = "c" + _currImage.ToString();
		correctSprite.MakePixelPerfect();
		
		// Random.Range(0,3) yields 0, 1 or 2, the slot that will hold the target; each branch then
		// gives the other two slots one low-half and one high-half wrong picture.
		int correctIndex = Random.Range(0,3);
		
		if(correctIndex == 0) {
			choicesSprites[0].spriteName = correctSprite.spriteName;
			choicesSprites[0].MakePixelPerfect();
			choicesSprites[1].spriteName = "i" + RandomIncorrectPic1().ToString();
			choicesSprites[1].MakePixelPerfect();
			choicesSprites[2].spriteName = "i" + RandomIncorrectPic2().ToString();
			choicesSprites[2].MakePixelPerfect();
			
		} else if(correctIndex == 1) {
			choicesSprites[1].spriteName = correctSprite.spriteName;
			choicesSprites[1].MakePixelPerfect();
			choicesSprites[0].spriteName = "i" + RandomIncorrectPic1().ToString();
			choicesSprites[0].MakePixelPerfect();
			choicesSprites[2].spriteName = "i" + RandomIncorrectPic2().ToString();
			choicesSprites[2].MakePixelPerfect();
			
		} else if(correctIndex == 2) {
			choicesSprites[2].spriteName = correctSprite.spriteName;
			choicesSprites[2].MakePixelPerfect();
			choicesSprites[1].spriteName = "i" + RandomIncorrectPic1().ToString();
			choicesSprites[1].MakePixelPerfect();
			choicesSprites[0].spriteName = "i" + RandomIncorrectPic2().ToString();
			choicesSprites[0].MakePixelPerfect();
			
		}
		
		// Waits for the roll animation before opening the machine to its first stage.
		yield return new WaitForSeconds(2);
		PlayMachineFirst(false);
        if (_isFirstTime)
        {
            // Played on this object's AudioSource, which Update counts as busy, so the theme music
            // stays down while the instructions play.
            AudioClip instructionsClip = Resources.Load("sfx/eng/game1/instructions", typeof(AudioClip)) as AudioClip;
            GetComponent<AudioSource>().clip = instructionsClip;
            GetComponent<AudioSource>().Play();
            _isFirstTime = false;
        }
		// Choices appear 0.25 s apart, and input is enabled only after the third one is visible.
		choicesSprites[0].gameObject.active = true;
		yield return new WaitForSeconds(0.25f);
		choicesSprites[1].gameObject.active = true;
		yield return new WaitForSeconds(0.25f);
		choicesSprites[2].gameObject.active = true;
		yield return new WaitForSeconds(0.25f);
		inputEnabled = true;
	}
	
	/// <summary>
	/// Called at the end of PlayMachineFromStateRoutine; hides the choices, then after 2 s starts
	/// rewinding the machine for the next round.
	/// </summary>
	IEnumerator DoWhenCorrectAnswerRoutine() {
		HideAllChoices();
		yield return new WaitForSeconds(2f);
		StartCoroutine("PlayMachineBackToEndRoutine");
	}
	
	/// <summary>
	/// Input is cleared first so that extra taps are ignored. A slot is correct when its sprite
	/// name starts with "c", since wrong pictures are named with "i". On a correct answer input
	/// stays off until LevelStartRoutine re-enables it in the next round.
	/// </summary>
	public void Choice1Button() {
		if(inputEnabled) {
			inputEnabled = false;
			Debug.Log("Choice 1 Button Clicked");
			if(choicesSprites[0].spriteName.StartsWith("c")) {
				PlaySuccess();
				PlayHippoHappy();
				PlayGirlHappy();
				PlayDogHappy();
			} else {
				StartCoroutine("IncorrectAnswerRoutine");
			}
		}
	}
	
	/// <summary>
	/// Same as Choice1Button for slot 1.
	/// </summary>
	public void Choice2Button() {
		if(inputEnabled) {
			inputEnabled = false;
			Debug.Log("Choice 2 Button Clicked");
			if(choicesSprites[1].spriteName.StartsWith("c")) {
				PlaySuccess();
				PlayHippoHappy();
				PlayGirlHappy();
				PlayDogHappy();
			} else {
				StartCoroutine("IncorrectAnswerRoutine");
			}
		}
	}
	/// <summary>
	/// Same as Choice1Button for slot 2.
	/// </summary>
	public void Choice3Button() {
		if(inputEnabled) {
			inputEnabled = false;
			Debug.Log("Choice 3 Button Clicked");
			if(choicesSprites[2].spriteName.StartsWith("c")) {
				PlaySuccess();
				PlayHippoHappy();
				PlayGirlHappy();
				PlayDogHappy();
			} else {
				StartCoroutine("IncorrectAnswerRoutine");
			}
		}
	}
	
	/// <summary>
	/// Works only once; it stops effects and disables the choices before handing off to
	/// ZeppelinEnter.
	/// </summary>
	public void ZeppelinButton() {
		if(!pressedZeppelin) {
			pressedZeppelin = true;
            sfxPlayer.Stop();
			inputEnabled = false;
			ZeppelinEnter();
		}
	}
	
	/// <summary>
	/// One handler for all three characters, told apart by UIButtonMessage.clickedObject. A click
	/// is ignored while that character's happy prefix is still set, which lasts until Update swaps
	/// in the idle animation.
	/// </summary>
	public void OnHippoClicked() {
		if(UIButtonMessage.clickedObject == hippoSprite.gameObject && !hippoSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands")) {
			PlayHippoHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo", typeof(AudioClip)) as AudioClip);
		} else if(UIButtonMessage.clickedObject == girlSprite.gameObject && !girlSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands")) {
			PlayGirlHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl", typeof(AudioClip)) as AudioClip);
		}
		
		if(UIButtonMessage.clickedObject == dogSprite.gameObject && !dogSprite.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands")) {
			PlayDogHappy();
			GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog", typeof(AudioClip)) as AudioClip);
			
		}
	}
	
	/// <summary>
	/// Waits for wrongSound to finish, then plays a spoken feedback clip. Random.Range(1,6) gives 1
	/// to 5, and 3 is bumped to 4, so 4 comes up twice as often as 1, 2 or 5.
	/// </summary>
	IEnumerator IncorrectAnswerRoutine() {
		sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters incorrect", typeof(AudioClip)) as AudioClip);
		GetComponent<AudioSource>().clip = wrongSound;
		GetComponent<AudioSource>().Play();
		while(GetComponent<AudioSource>().isPlaying) {
			yield return 0;
		}
		int rand = Random.Range(1,6);
		if(rand == 3) {
			++rand;
		}
		AudioClip objectClip = Resources.Load("sfx/eng/feedback/incorrect/" + rand.ToString(), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().clip = objectClip;
		GetComponent<AudioSource>().Play();
		PlayHippoSad();
		PlayGirlSad();
		PlayDogSad();
		
		// Below Third the machine advances one stage, and SetMachineStateRoutine re-enables input
		// afterward; at Third input comes back at once.
		if(_machineState != Machine1State.Third) {
			SetMachineState();
		} else {
			inputEnabled = true;
		}
	}
    
	/// <summary>
	/// Each character helper sets a prefix, rebuilds the sprite list from it and plays. The
	/// prefixes must match what OnHippoClicked checks.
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
		girlSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse() ;		
	}
	
	/// <summary>
	/// Unlike the happy, sad and hippo idle helpers, the girl and dog idles use Play, and they pass
	/// different second flags.
	/// </summary>
	public void PlayGirlIdle() {
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "girl idle";
		girlSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		girlSprite.gameObject.GetComponent<SpriteAnimation>().Play(true,false);		
	}
	
	public void PlayDogHappy() {
		// This prefix must stay equal to the "dig hands" check in OnHippoClicked, or clicks on the
		// dog will not be ignored during its happy animation.
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dig hands";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse();		
	}	
	
	public void PlayDogSad() {
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dog no";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().PlayAndThenReverse() ;		
	}

	public void PlayDogIdle() {
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "dog idle";
		dogSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		dogSprite.gameObject.GetComponent<SpriteAnimation>().Play(true, true);		
	}

	/// <summary>
	/// Switches to the start-up atlas and sets a starting frame before rebuilding; the reverse case
	/// starts from a later frame and plays backward.
	/// </summary>
	public void PlayMachineRoll(bool reverse) {
		machineSprite.atlas = machineStartUpAtlas;
		if(!reverse) {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 30;
			machineSprite.spriteName = "cam004_00004";
		} else {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 30;
			machineSprite.spriteName = "cam004_00101";
		}
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "cam";
		machineSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Play(reverse,false);
	}
	
	/// <summary>
	/// Each stage method switches to the open atlas and plays forward at 30 FPS from its first
	/// frame, or backward at 60 FPS from its last named frame.
	/// </summary>
	public void PlayMachineFirst(bool reverse) {
		machineSprite.atlas = machineOpenAtlas;
		if(!reverse) {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 30;
			machineSprite.spriteName = "first 007";
		} else {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 60;
			machineSprite.spriteName = "first 027";
		}
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "first";
		machineSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Play(reverse,false);
	}
	
	public void PlayMachineSecond(bool reverse) {
		machineSprite.atlas = machineOpenAtlas;
		if(!reverse) {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 30;
			machineSprite.spriteName = "second 001";
		} else {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 60;
			machineSprite.spriteName = "second 020";
		}
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "second";
		machineSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Play(reverse,false);
	}
	
	public void PlayMachineThird(bool reverse) {
		machineSprite.atlas = machineOpenAtlas;
		if(!reverse) {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 30;
			machineSprite.spriteName = "third 001";
		} else {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 60;
			machineSprite.spriteName = "third 020";
		}
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "third";
		machineSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Play(reverse,false);
	}
	
	public void PlayMachineFinal(bool reverse) {
		machineSprite.atlas = machineOpenAtlas;
		if(!reverse) {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 30;
			machineSprite.spriteName = "fourth 001";
		} else {
			machineSprite.gameObject.GetComponent<SpriteAnimation>().FPS = 60;
			machineSprite.spriteName = "fourth 016";
		}
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Prefix = "fourth";
		machineSprite.gameObject.GetComponent<SpriteAnimation>().RebuildSpriteList();
		machineSprite.gameObject.GetComponent<SpriteAnimation>().Play(reverse,false);
	}
	
	/// <summary>
	/// Plays the stages backward from final to roll, 1 s after starting and 0.3 s apart.
	/// </summary>
	IEnumerator PlayMachineReverse() {
		yield return new WaitForSeconds(1f);
		PlayMachineFinal(true);
		yield return new WaitForSeconds(0.3f);
		PlayMachineThird(true);
		yield return new WaitForSeconds(0.3f);
		PlayMachineSecond(true);
		yield return new WaitForSeconds(0.3f);
		PlayMachineFirst(true);
		yield return new WaitForSeconds(0.3f);
		PlayMachineRoll(true);
	}
	
	void SetMachineState() {
		StartCoroutine("SetMachineStateRoutine");
	}
	
	/// <summary>
	/// Waits for the machine's current animation to end so stages don't cut each other off. It then
	/// advances First to Second or Second to Third. Any other state only waits 0.5 s and re-enables
	/// input.
	/// </summary>
	IEnumerator SetMachineStateRoutine() {
		while(machineSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying) {
			yield return 0;
		}
		if(_machineState == Machine1State.First) {
			_machineState = Machine1State.Second;
			PlayMachineSecond(false);
		} else if(_machineState == Machine1State.Second) {
			_machineState = Machine1State.Third;
			PlayMachineThird(false);
		}
		yield return new WaitForSeconds(0.5f);
		inputEnabled = true;
	}
	
	void PlayMachineFromStateToEnd() {
		StartCoroutine("PlayMachineFromStateRoutine");
	}
	
	/// <summary>
	/// Plays from the current stage through to Final with short gaps. Each branch raises the target
	/// picture 20 local units over 0.15 s, after a 0.3 s delay, as the final stage plays. The chain
	/// then continues into DoWhenCorrectAnswerRoutine.
	/// </summary>
	IEnumerator PlayMachineFromStateRoutine() {
		inputEnabled = false;
		if(_machineState == Machine1State.First) {
			PlayMachineSecond(false);
			_machineState = Machine1State.Second;
			yield return new WaitForSeconds(0.25f);
			PlayMachineThird(false);
			_machineState = Machine1State.Third;
			yield return new WaitForSeconds(0.4f);
			iTween.MoveTo(correctSprite.gameObject, iTween.Hash("delay",0.3f,"islocal",true,"y",correctSprite.transform.localPosition.y+20,"time",0.15f,"easetype",iTween.EaseType.linear));
			PlayMachineFinal(false);
			_machineState = Machine1State.Final;
			
		} else if(_machineState == Machine1State.Second) {
			PlayMachineThird(false);
			_machineState = Machine1State.Third;
			yield return new WaitForSeconds(0.4f);
			iTween.MoveTo(correctSprite.gameObject, iTween.Hash("delay",0.3f,"islocal",true,"y",correctSprite.transform.localPosition.y+20,"time",0.15f,"easetype",iTween.EaseType.linear));
			PlayMachineFinal(false);
			_machineState = Machine1State.Final;
		} else if(_machineState == Machine1State.Third) {
			iTween.MoveTo(correctSprite.gameObject, iTween.Hash("delay",0.3f,"islocal",true,"y",correctSprite.transform.localPosition.y+20,"time",0.15f,"easetype",iTween.EaseType.linear));
			PlayMachineFinal(false);
			_machineState = Machine1State.Final;
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine("DoWhenCorrectAnswerRoutine");
	}
	
	IEnumerator PlayMachineBackToEndRoutine() {
		// Lowers the target picture by the same 20 units it was raised and rewinds the stages 0.25
		// s apart. It resets the state to First before starting the next round.
		iTween.MoveTo(correctSprite.gameObject, iTween.Hash("islocal",true,"y",correctSprite.transform.localPosition.y-20,"time",0.15f,"easetype",iTween.EaseType.linear));
		PlayMachineFinal(true);
		yield return new WaitForSeconds(0.25f);
		PlayMachineThird(true);
		yield return new WaitForSeconds(0.25f);
		PlayMachineSecond(true);
		yield return new WaitForSeconds(0.25f);
		PlayMachineFirst(true);
		yield return new WaitForSeconds(0.25f);
		PlayMachineRoll(true);
		yield return new WaitForSeconds(1);
		_machineState = Machine1State.First;
		StartCoroutine("LevelStartRoutine");
	}
	
	void PlaySuccess() {
		StartCoroutine("PlaySuccessRoutine");
	}
	
	/// <summary>
	/// Random.Range(1,10) gives 1 to 9, and 5 is replaced by 4. The routine starts the machine
	/// chain after 0.25 s, and 1.5 s later plays the clip numbered after the current target.
	/// </summary>
	IEnumerator PlaySuccessRoutine() {
        sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters correct", typeof(AudioClip)) as AudioClip);
        int randomFeedback = Random.Range(1, 10);
        if (randomFeedback == 5)
        {
            randomFeedback = 4;
            Debug.Log("changed feedback to 4 instead of 5, game 1");
        }

		AudioClip objectClip = Resources.Load("sfx/eng/feedback/correct/" + randomFeedback.ToString(), typeof(AudioClip)) as AudioClip;
		sfxPlayer.PlayOneShot(objectClip,1);
		yield return new WaitForSeconds(0.25f);
		GetComponent<AudioSource>().clip = rightSound;
		GetComponent<AudioSource>().Play();
		PlayMachineFromStateToEnd();
		yield return new WaitForSeconds(1.5f);
		objectClip = Resources.Load("sfx/eng/game1/" + _currImage.ToString(), typeof(AudioClip)) as AudioClip;
		GetComponent<AudioSource>().PlayOneShot(objectClip);
	}
	
	public void PlayZeppelin() {
		zepplinSprite.gameObject.GetComponent<SpriteAnimation>().Play(false,true);
	}
	
	/// <summary>
	/// StopAllCoroutines halts any round coroutine of this component wherever it is, and this
	/// object's AudioSource is muted.
	/// </summary>
	public void ZeppelinEnter() {
		StopAllCoroutines();
		GetComponent<AudioSource>().volume = 0;
		PlayZeppelin();
		zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
	}
	
	private int RandomCorrectPic() {
		return GetNextRandomizedGroup();
	}
	/// <summary>
	/// With 20 incorrect images, 20/2+1 = 11, so this returns 1 to 10 and the next method returns
	/// 11 to 20.
	/// </summary>
	private int RandomIncorrectPic1() {
		return Random.Range(1,AMOUNT_OF_INCORRECT_IMAGES/2 + 1);
	}
	private int RandomIncorrectPic2() {
		return Random.Range(AMOUNT_OF_INCORRECT_IMAGES/2 + 1,AMOUNT_OF_INCORRECT_IMAGES + 1);
	}
	
	/// <summary>
	/// Deactivates every choice; LevelStartRoutine reactivates them one by one in the next round.
	/// </summary>
	private void HideAllChoices() {
		for(int i = 0; i < choicesSprites.Length; ++i) {
			choicesSprites[i].gameObject.active = false;
		}
	}
	
}
