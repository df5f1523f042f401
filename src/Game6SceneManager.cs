/*
 * Runs a picture-matching wheel round: the player turns a wheel, by dragging it or with six
 * picture buttons, and the round is judged when the drag or the button rotation ends. A correct
 * answer needs a local z angle near 180 degrees. Awake shuffles group numbers 1 to 20. Each round
 * takes the next number and uses it in the Resources paths for the match texture, the item
 * textures and the spoken clips. A correct answer runs RestartGame, which ends in
 * LoadImagesRoutine spinning the wheel, swapping textures through the fade callbacks and turning
 * wheel input back on. A wrong answer plays feedback and returns input after a short delay. Update
 * keeps the characters animating and fades the theme music up or down.
 */
using UnityEngine;
using System.Collections;

public class Game6SceneManager : MonoBehaviour
{
    #region Private Variables
    private const int AMOUNT_OF_GROUPS = 21;
    private const float	SNAP_Z_ANGLE = 180.0f;
    private const float ANGLE_DEVIATION = 25.0f;
    #endregion
    #region Public Variables
    /// <summary>
    /// Gates both dragging and the picture buttons. It is cleared while a button rotation, a
    /// correct-answer sequence or the zeppelin runs, and the coroutines set it back.
    /// </summary>
    public bool inputEnabled;
    /// <summary>
    /// Once set, it stays set: Update then keeps fading the theme music toward zero, and
    /// ZeppelinButton does nothing on later presses.
    /// </summary>
    public bool	pressedZeppelin;
    public AudioSource themeMusicPlayer;
    public AudioSource sfxPlayer;
    public AudioClip wheelSpin;
    public AudioClip rightSound;
    public AudioClip wrongSound;
    public AudioClip appearSound;
    #endregion
    #region Serialized Variables
    public Camera wheelCamera;

    public GameObject wheel;

    public LayerMask wheelLayer;

    public UISprite hippoSprite;

    public UISprite girlSprite;

    public UISprite dogSprite;

    public UISprite zepplinSprite;

    public GameObject area;

    public GameObject inputBlocker;

    public GameObject[] items;

    public GameObject match;

    public SpriteAnimation flipper;
    #endregion
    #region Prive Variables
    /// <summary>
    /// The wheel angles at the last check or the last settled spin. The picture buttons compare the
    /// current angles against this to tell whether the wheel is still moving.
    /// </summary>
    private Vector3 lastWheelRotationAngles;
    private bool _isWheelGrabbed;
    private int _currGroup;
    private float _previousXPos;
    private float _previousYPos;
    /// <summary>
    /// Shuffled group numbers 1 to 20, read in order by GetNextRandomizedGroup.
    /// </summary>
    private int[] _randomizedImagesArray;
    private int _currRandomizedGroupIndex;
    /// <summary>
    /// Wheel angles captured when the touch began. Each drag frame rebuilds the rotation from
    /// these, so small per-frame errors never add up.
    /// </summary>
    private Vector3 _savedEulerAngles = Vector3.zero;
    #endregion

    void Awake()
    {
        // Fills the array with 1..20, swaps every slot with a random slot, and logs the result.
        _randomizedImagesArray = new int[20];

        for(int i = 1; i - 1 < _randomizedImagesArray.Length; i++)
            _randomizedImagesArray[i - 1] = i;

        for (int t = 0; t < _randomizedImagesArray.Length; t++ )
        {
            int tmp = _randomizedImagesArray[t];
            int r = Random.Range(0, _randomizedImagesArray.Length);
            _randomizedImagesArray[t] = _randomizedImagesArray[r];
            _randomizedImagesArray[r] = tmp;
        }

        for (int j = 0; j < _randomizedImagesArray.Length; j++ )
            Debug.Log(_randomizedImagesArray[j].ToString());
    }

    private int GetNextRandomizedGroup()
    {
        // After all 20 groups have been used, the index wraps, so the same shuffled order repeats.
        if(_currRandomizedGroupIndex >= _randomizedImagesArray.Length)
            _currRandomizedGroupIndex = 0;
        return _randomizedImagesArray[_currRandomizedGroupIndex++];
    }

    void Start()
    {
        // With multitouch off, Update only ever needs touches[0].
        Input.multiTouchEnabled = false;
        LevelStartRoutine();
    }

    void Update()
    {
        // Happy and sad animations play once. When any character's animation stops, it falls back
        // to its idle loop here.
        if (!dogSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
            PlayDogIdle();
        if (!girlSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
            PlayGirlIdle();
        if (!hippoSprite.gameObject.GetComponent<SpriteAnimation>().isPlaying)
            PlayHippoIdle();

        // While this object's source and sfxPlayer are both silent and the zeppelin hasn't been
        // pressed, the theme eases toward 0.5 volume; otherwise it eases toward 0. For example,
        // with volume 0 and a frame time of 0.016, the first step gives 0 + 0.5 × 0.004 = 0.002.
        if(GetComponent<AudioSource>() != null && sfxPlayer != null &&
           !GetComponent<AudioSource>().isPlaying && !sfxPlayer.GetComponent<AudioSource>().isPlaying && !pressedZeppelin)
            themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.5f, 0.25f * Time.deltaTime);
        else
            if (themeMusicPlayer.GetComponent<AudioSource>() != null)
               themeMusicPlayer.GetComponent<AudioSource>().volume = Mathf.Lerp(themeMusicPlayer.GetComponent<AudioSource>().volume, 0.0f, 1.0f * Time.deltaTime);

        if (inputEnabled)
        {
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    Ray ray = wheelCamera.ScreenPointToRay(Input.touches[0].position);

                    // The raycast only hits the wheel layer, and a grab only starts if the
                    // collider's name begins with "Wheel".
                    if (Physics.Raycast(ray, out hit, 10000f, wheelLayer.value))
                    {
                        Debug.Log(hit.collider.name);

                        if (hit.collider.name.StartsWith("Wheel"))
                        {
                            _isWheelGrabbed = true;
                            _previousYPos = Input.touches[0].position.y;
                            _previousXPos = Input.touches[0].position.x;
                            _savedEulerAngles = wheel.transform.eulerAngles;
                        }
                    }
                }
                else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    if(_isWheelGrabbed)
                    {
                        _isWheelGrabbed = false;
                        CheckIfCorrect();
                    }
                }
            }
            if (_isWheelGrabbed)
            {
                // Both vectors point from the touch to the wheel's screen centre. Atan2(x, y)
                // measures their angle from the vertical axis. For example, grabbing straight
                // above the centre gives 180, and dragging to the right of the centre gives -90.
                // The difference is 270, which is taken off the saved z.
                Vector3 originVector = wheelCamera.WorldToScreenPoint(wheel.transform.position) - new Vector3(_previousXPos, _previousYPos, 0.0f);
                Vector3 newVector = wheelCamera.WorldToScreenPoint(wheel.transform.position) - new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0.0f);
                
                float originalAngle = Mathf.Rad2Deg * Mathf.Atan2(originVector.x, originVector.y);
                float newAngle = Mathf.Rad2Deg * Mathf.Atan2(newVector.x, newVector.y);

                float dif = originalAngle - newAngle;
                
                
                wheel.transform.eulerAngles = new Vector3(_savedEulerAngles.x, _savedEulerAngles.y, _savedEulerAngles.z - dif);
            }
        }
    }

    private void LevelStartRoutine()
    {
        AudioClip instructionClip = Resources.Load("sfx/eng/game6/instructions/instructions3", typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().clip = instructionClip;
        GetComponent<AudioSource>().Play();

        LoadImagesFirstTime();
    }

    public void ZeppelinButton()
    {
        if (!pressedZeppelin)
        {
            pressedZeppelin = true;
            inputEnabled = false;
            ZeppelinEnter();
        }
    }

    /// <summary>
    /// Handles clicks on all three characters by checking which object UIButtonMessage reports. If
    /// a character's happy animation is already showing, the click is ignored, so repeated taps
    /// don't restart it or stack its sound. The dog check uses the same "dig hands" prefix that
    /// PlayDogHappy sets.
    /// </summary>
    public void OnHippoClicked()
    {
        if (UIButtonMessage.clickedObject == hippoSprite.gameObject && !hippoSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("hippo hands"))
        {
            PlayHippoHappy();
            GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Hippo", typeof(AudioClip)) as AudioClip);
        }
        else if (UIButtonMessage.clickedObject == girlSprite.gameObject && !girlSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("girl hands"))
        {
            PlayGirlHappy();
            GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Girl", typeof(AudioClip)) as AudioClip);
        }

        if (UIButtonMessage.clickedObject == dogSprite.gameObject && !dogSprite.gameObject.GetComponent<SpriteAnimation>().Prefix.ToLower().StartsWith("dig hands"))
        {
            PlayDogHappy();
            GetComponent<AudioSource>().PlayOneShot(Resources.Load("CharactersSFX/Dog", typeof(AudioClip)) as AudioClip);
        }
    }

    /// <summary>
    /// Each animation helper swaps the sprite-name prefix, rebuilds the frame list from it, and
    /// then plays. The prefix has to be set before the rebuild.
    /// </summary>
    public void PlayHippoHappy()
    {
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

    public void PlayZeppelin()
    {
        zepplinSprite.gameObject.GetComponent<SpriteAnimation>().Play(false, true);
    }

    public void ZeppelinEnter()
    {
        // Stopping every coroutine ends any pending sound, spin or input-restore routine, so the
        // zeppelin sequence isn't interrupted by them.
        StopAllCoroutines();
        GetComponent<AudioSource>().volume = 0.0f;
        PlayZeppelin();
        zepplinSprite.gameObject.GetComponent<ZeppelinManager>().StartFade();
    }

    /// <summary>
    /// Judges the wheel by its local z. The range 155–205 is SNAP_Z_ANGLE plus or minus
    /// ANGLE_DEVIATION. The check also records the angles, so the picture buttons see the wheel as
    /// settled.
    /// </summary>
    private void CheckIfCorrect()
    {
        float rotation = wheel.transform.localEulerAngles.z;
        lastWheelRotationAngles = wheel.transform.localEulerAngles;
        float firstRange = 155.0f;
        float lastRange = 205.0f;

        if (wheel.transform.localEulerAngles.z + ANGLE_DEVIATION > 360.0f)
            rotation += SNAP_Z_ANGLE;
        bool isCorrect = false;
        if(rotation > firstRange && rotation < lastRange)
        {
            Debug.Log("Correct");
            // The coroutines are started by name, which is what lets StopCoroutine with a string
            // halt them here.
            StopCoroutine("LoadImagesFirstTimeRoutine");
            StopCoroutine("LoadImagesRoutine");
            // On a correct answer, the wheel snaps to exactly 180. Input stays off, because
            // RestartGame clears it and only LoadImagesRoutine sets it again.
            wheel.transform.localEulerAngles = new Vector3(0.0f, SNAP_Z_ANGLE, SNAP_Z_ANGLE);
            PlayHippoHappy();
            PlayGirlHappy();
            PlayDogHappy();
            StopCoroutine("PlayWrongSound");

            StartCoroutine("RestartGame");
            isCorrect = true;
        }

        if(!isCorrect)
        {
            PlayHippoSad();
            PlayGirlSad();
            PlayDogSad();
            // Stopping the sound first means a quick second miss restarts the feedback instead of
            // running two copies that fight over the same AudioSource.
            StopCoroutine("PlayWrongSound");
            StartCoroutine("PlayWrongSound");
            StartCoroutine("SetInputBackWithDelay", 0.1f);
        }
    }

    /// <summary>
    /// Plays the generic incorrect one-shot and wrongSound together, waits for wrongSound to
    /// finish, then plays a random spoken clip numbered 1 to 5, since the integer Random.Range
    /// excludes 6.
    /// </summary>
    private IEnumerator PlayWrongSound()
    {
        sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters incorrect", typeof(AudioClip)) as AudioClip);
        GetComponent<AudioSource>().clip = wrongSound;
        GetComponent<AudioSource>().Play();
        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;
        AudioClip objectClip = Resources.Load("sfx/eng/feedback/incorrect/" + Random.Range(1, 6).ToString(), typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().clip = objectClip;
        GetComponent<AudioSource>().Play();
    }

    private IEnumerator SetInputBackWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        inputEnabled = true;
    }

    private void SetWheelRotation(float angle)
    {
        // Tweens the wheel's z to the target over one second. iTween then calls CheckIfCorrect on
        // this object, so a button press is judged the same way as a drag release.
        iTween.RotateTo(wheel, iTween.Hash("time", 1, "z", angle, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CheckIfCorrect"));
    }

    public void Pic1Button()
    {
        // If the wheel has moved more than this distance since the last recorded angles, the press
        // only updates the record and does nothing else. A second press once the wheel is still
        // will then rotate it.
        float angleDif = (lastWheelRotationAngles - wheel.transform.localEulerAngles).magnitude;
        
        if(angleDif < 4.1666665f)
        {
            if (inputEnabled)
            {
                Debug.Log("Pressed Pic 1 Button");
                inputEnabled = false;
                _isWheelGrabbed = false;
                // Of the six button targets (180, 120, 60, 0, 300 and 240), only 180 lies inside
                // CheckIfCorrect's 155–205 window.
                SetWheelRotation(SNAP_Z_ANGLE);
            }
        }
        else
        {
            lastWheelRotationAngles = wheel.transform.localEulerAngles;
        }
    }

    public void Pic2Button()
    {
        float angleDif = (lastWheelRotationAngles - wheel.transform.localEulerAngles).magnitude;

        if (angleDif < 4.1666665f)
        {
            if (inputEnabled)
            {
                Debug.Log("Pressed Pic 2 Button");
                inputEnabled = false;
                _isWheelGrabbed = false;
                SetWheelRotation(120.0f);
            }
        }
        else
        {
            lastWheelRotationAngles = wheel.transform.localEulerAngles;
        }
    }

    public void Pic3Button()
    {
        float angleDif = (lastWheelRotationAngles - wheel.transform.localEulerAngles).magnitude;

        if (angleDif < 4.1666665f)
        {
            if (inputEnabled)
            {
                Debug.Log("Pressed Pic 3 Button");
                inputEnabled = false;
                _isWheelGrabbed = false;
                SetWheelRotation(60.0f);
            }
        }
        else
        {
            lastWheelRotationAngles = wheel.transform.localEulerAngles;
        }
    }

    public void Pic4Button()
    {
        float angleDif = (lastWheelRotationAngles - wheel.transform.localEulerAngles).magnitude;

        if (angleDif < 4.1666665f)
        {
            if (inputEnabled)
            {
                Debug.Log("Pressed Pic 4 Button");
                inputEnabled = false;
                _isWheelGrabbed = false;
                SetWheelRotation(0.0f);
            }
        }
        else
        {
            lastWheelRotationAngles = wheel.transform.localEulerAngles;
        }
    }

    public void Pic5Button()
    {
        float angleDif = (lastWheelRotationAngles - wheel.transform.localEulerAngles).magnitude;

        if (angleDif < 4.1666665f)
        {
            if (inputEnabled)
            {
                Debug.Log("Pressed Pic 5 Button");
                inputEnabled = false;
                _isWheelGrabbed = false;
                SetWheelRotation(300.0f);
            }
        }
        else
        {
            lastWheelRotationAngles = wheel.transform.localEulerAngles;
        }
    }

    public void Pic6Button()
    {
        float angleDif = (lastWheelRotationAngles - wheel.transform.localEulerAngles).magnitude;

        if (angleDif < 4.1666665f)
        {
            if (inputEnabled)
            {
                Debug.Log("Pressed Pic 6 Button");
                inputEnabled = false;
                _isWheelGrabbed = false;
                SetWheelRotation(240.0f);
            }
        }
        else
        {
            lastWheelRotationAngles = wheel.transform.localEulerAngles;
        }
    }

    private void LoadImages()
    {
        StartCoroutine("LoadImagesRoutine");
    }

    private void LoadImagesFirstTime()
    {
        // Picks new angles until one falls outside 120–240, so the first round never starts near
        // the 180 answer.
        float newAngle = 360.0f * Random.value;
        while(newAngle > 120.0f && newAngle < 240.0f)
        {
            newAngle = 360.0f * Random.value;
        }

        Vector3 wheelAngle = new Vector3(0.0f, SNAP_Z_ANGLE, newAngle);
        wheel.transform.localEulerAngles = wheelAngle;
        lastWheelRotationAngles = wheel.transform.localEulerAngles;
        
        _currGroup = GetNextRandomizedGroup();

        // Texture 1 of a group is the target picture. The items take textures 2 and up in array
        // order.
        match.GetComponent<Renderer>().material.mainTexture = Resources.Load("game6/" + _currGroup.ToString() + "/1", typeof(Texture2D)) as Texture2D;
        for(int i = 0; i < items.Length; i++)
            items[i].GetComponent<Renderer>().material.mainTexture = Resources.Load("game6/" + _currGroup.ToString() + "/" + (i + 2).ToString(), typeof(Texture2D)) as Texture2D;
        
        StartCoroutine("LoadImagesFirstTimeRoutine");
    }

    private IEnumerator LoadImagesFirstTimeRoutine()
    {        
        // Input opens at once, but the group's spoken instruction waits until the level
        // instruction clip on the same source has finished.
        inputEnabled = true;

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;

        AudioClip objectClip = Resources.Load("sfx/eng/game6/pic_instructions/" + _currGroup.ToString(), typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().clip = objectClip;
        GetComponent<AudioSource>().Play();

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;
    }

    private IEnumerator LoadImagesInnerRoutine()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Each item is renamed to its index, because FadeInSmallPic parses the name back to
            // choose texture index + 2.
            items[i].name = i.ToString();
            FadeOutSmallPic(items[i]);
            yield return 0;
        }
    }

    /// <summary>
    /// Two spin phases at 250 degrees per second, each lasting 1 to 2 seconds. For example, a timer
    /// of 1.5 turns the wheel about 375 degrees. The group changes between the phases, and the
    /// fades load the new textures when their fade-out callbacks fire a second later.
    /// </summary>
    private IEnumerator LoadImagesRoutine()
    {
        flipper.Play(false, true);
        float timer = 1.0f + Random.value;
        StartCoroutine("WheelSpinSoundRoutine", timer);
        while (timer > 0.0f)
        {
            timer -= Time.deltaTime;
            wheel.transform.localEulerAngles = new Vector3(0.0f, SNAP_Z_ANGLE, wheel.transform.localEulerAngles.z + 250.0f * Time.deltaTime);
            yield return 0;
        }

        _currGroup = GetNextRandomizedGroup();

        FadeOutMatchPic(match);
        StartCoroutine("LoadImagesInnerRoutine");
        timer = 1.0f + Random.value;
        Debug.Log(timer);
        StartCoroutine("WheelSpinSoundRoutine", timer);
        // The second phase keeps spinning after its timer runs out until z leaves 120–240, so the
        // new round doesn't start at or near the answer.
        while (timer > 0.0f || wheel.transform.localEulerAngles.z > 120.0f && wheel.transform.localEulerAngles.z < 240.0f)
        {
            timer -= Time.deltaTime;
            wheel.transform.localEulerAngles = new Vector3(0.0f, SNAP_Z_ANGLE, wheel.transform.localEulerAngles.z + 250.0f * Time.deltaTime);
            yield return 0;
        }
        flipper.Stop();
        flipper.GetComponent<UISprite>().MakePixelPerfect();
        
        // Recording the settled angles lets the first picture-button press after the spin rotate
        // the wheel straight away.
        lastWheelRotationAngles = wheel.transform.localEulerAngles;
        
        inputEnabled = true;

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;

        AudioClip objectClip = Resources.Load("sfx/eng/game6/pic_instructions/" + _currGroup.ToString(), typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().clip = objectClip;
        GetComponent<AudioSource>().Play();

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;
    }

    /// <summary>
    /// Each tick takes 0.8 off the timer but waits only 0.6 seconds, so the clicks end before the
    /// spin does. For example, a timer of 1.5 gives plays at 0 and 0.6 seconds, and then the timer
    /// is -0.1.
    /// </summary>
    private IEnumerator WheelSpinSoundRoutine(float timer)
    {
        while(timer > 0.0f)
        {
            timer -= 0.8f;
            sfxPlayer.PlayOneShot(wheelSpin);
            yield return new WaitForSeconds(0.6f);
        }
    }

    /// <summary>
    /// Plays the correct one-shot with rightSound, then the group's correct clip, then a random
    /// praise clip. Each waits for the one before it on this object's source. After a further
    /// second, it loads the next round.
    /// </summary>
    private IEnumerator RestartGame()
    {
        inputEnabled = false;

        sfxPlayer.PlayOneShot(Resources.Load("CharactersSFX/characters correct", typeof(AudioClip)) as AudioClip);
        GetComponent<AudioSource>().clip = rightSound;
        GetComponent<AudioSource>().Play();

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;

        Debug.Log("Group: " + _currGroup.ToString());

        AudioClip objectClip = Resources.Load("sfx/eng/game6/pic_correct/" + _currGroup.ToString(), typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().clip = objectClip;
        GetComponent<AudioSource>().Play();

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;
        
        // Draws from 1 to 9 and redraws whenever 5 comes up, so clip 5 is never chosen.
        int randomReaction = Random.Range(1, 10);
        while(randomReaction == 5)
        {
            randomReaction = Random.Range(1, 10);
        }

        objectClip = Resources.Load("sfx/eng/feedback/correct/" + randomReaction.ToString(), typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().clip = objectClip;
        GetComponent<AudioSource>().Play();

        while (GetComponent<AudioSource>().isPlaying)
            yield return 0;

        yield return new WaitForSeconds(1.0f);
        LoadImages();
    }

    #region Fade In Out Generic Stuff
    /// <summary>
    /// Fades the item to transparent over one second. iTween then passes the same object to
    /// FadeInSmallPic, which loads the texture for whatever _currGroup is at that moment and fades
    /// it back in.
    /// </summary>
    public void FadeOutSmallPic(GameObject o)
    {
        iTween.FadeTo(o, iTween.Hash("alpha", 0, "time", 1.0f, "oncompletetarget", gameObject, "oncomplete", "FadeInSmallPic", "oncompleteparams", o));
    }

    public void FadeInSmallPic(GameObject o)
    {
        o.GetComponent<Renderer>().material.mainTexture = Resources.Load("game6/" + _currGroup.ToString() + "/" + (int.Parse(o.name) + 2).ToString(), typeof(Texture2D)) as Texture2D; 
        iTween.FadeTo(o, iTween.Hash("alpha", 1, "time", 1.0f));
    }

    /// <summary>
    /// Works like the item fade, but the fade-in loads texture 1 of the current group and plays
    /// appearSound.
    /// </summary>
    public void FadeOutMatchPic(GameObject o)
    {
        iTween.FadeTo(o, iTween.Hash("alpha", 0, "time", 1.0f, "oncompletetarget", gameObject, "oncomplete", "FadeInMatchPic", "oncompleteparams", o));
    }

    public void FadeInMatchPic(GameObject o)
    {
        o.GetComponent<Renderer>().material.mainTexture = Resources.Load("game6/" + _currGroup.ToString() + "/1", typeof(Texture2D)) as Texture2D;
        iTween.FadeTo(o, iTween.Hash("alpha", 1, "time", 1.0f));
        sfxPlayer.GetComponent<AudioSource>().PlayOneShot(appearSound);
    }
    #endregion
}
