/*
 * Runs a picture-matching round on a rotating wheel model with six picture slots named p1 to p6.
 * Each level loads seven textures: the first goes on the match renderer, and the other six go on
 * the slots in one of six fixed layouts picked at random. The player turns the wheel in one of
 * three ways: a slot button rotates it to that slot's angle, the machine button steps it by 60
 * degrees, or a drag ends in RotateAround's OnRotationStops. Each path clears the static input
 * flags RotateAround.canReadTouch and ButtonsGUIManager.canReadTouches, then tests the slot number
 * against choise. A miss plays feedback and turns input back on. A hit runs StartOver, which moves
 * to the next level and turns input back on only when its clips finish.
 */
using System;
using System.Collections;
using UnityEngine;

public class Game6Manager : MonoBehaviour
{
    public soundEffectLoader[] sfl;
    public ModelsManager _modelManager;
    public Transform model;
    public Transform[] pics;
    public Transform niddle;
    public Renderer[] modelPictures;
    public Renderer match;

    /// <summary>
    /// Found by the name "BigWheel" in Start; its SaveLastZ is called after every scripted rotation
    /// of the model.
    /// </summary>
    RotateAround BigWheelRotateAround;
    /// <summary>
    /// Seven textures for the current level: index 0 is shown on match and indices 1 to 6 are
    /// spread over the slots by ChoiseAreMade.
    /// </summary>
    Texture[] texs;
    /// <summary>
    /// The slot number, 1 to 6, that counts as correct; it is compared with AddRotation's chosenNum
    /// and with the "p" + number name of the slot nearest the needle.
    /// </summary>
    int choise;
    /// <summary>
    /// Current level number copied from staticsManager.game6Levels and used in both texture and
    /// clip paths.
    /// </summary>
    int folder;
    Hashtable rotateModel;

    void Start()
    {
        BigWheelRotateAround = GameObject.Find("BigWheel").GetComponent<RotateAround>();
        texs = new Texture[7];
        folder = staticsManager.game6Levels;
        for (int i = 0; i < texs.Length; i++)
            texs[i] = (Texture)Resources.Load("pics/game6/" + folder + "/" + (i + 1));
        // The integer overload of Random.Range excludes its upper bound, so choise is 1 to 6.
        choise = UnityEngine.Random.Range(1, 7);
        match.materials[1].mainTexture = texs[0];
        ChoiseAreMade();
        // A drag that ends on the wheel takes the same nearest-slot check as the machine button.
        model.GetComponent<RotateAround>().OnRotationStops += CheckPicOnRotationStops;
        ButtonsGUIManager.SceneButton += ButtonAction;
        // Both input flags stay off until StartGame has played its instructions.
        RotateAround.canReadTouch = false;
        ButtonsGUIManager.canReadTouches = false;
        StartCoroutine("StartGame");
    }

    /// <summary>
    /// Each case is a fixed permutation of textures 1 to 6 over the six slot renderers, always on
    /// material index 1. In every case texs[1] lands on modelPictures[choise - 1]; for example,
    /// choise 3 puts texs[1] on modelPictures[2].
    /// </summary>
    void ChoiseAreMade()
    {
        switch (choise)
        {
            case 1:
                modelPictures[0].materials[1].mainTexture = texs[1];
                modelPictures[1].materials[1].mainTexture = texs[4];
                modelPictures[2].materials[1].mainTexture = texs[6];
                modelPictures[3].materials[1].mainTexture = texs[2];
                modelPictures[4].materials[1].mainTexture = texs[3];
                modelPictures[5].materials[1].mainTexture = texs[5];
                break;
            case 2:
                modelPictures[0].materials[1].mainTexture = texs[6];
                modelPictures[1].materials[1].mainTexture = texs[1];
                modelPictures[2].materials[1].mainTexture = texs[2];
                modelPictures[3].materials[1].mainTexture = texs[5];
                modelPictures[4].materials[1].mainTexture = texs[3];
                modelPictures[5].materials[1].mainTexture = texs[4];
                break;
            case 3:
                modelPictures[0].materials[1].mainTexture = texs[2];
                modelPictures[1].materials[1].mainTexture = texs[3];
                modelPictures[2].materials[1].mainTexture = texs[1];
                modelPictures[3].materials[1].mainTexture = texs[4];
                modelPictures[4].materials[1].mainTexture = texs[6];
                modelPictures[5].materials[1].mainTexture = texs[5];
                break;
            case 4:
                modelPictures[0].materials[1].mainTexture = texs[4];
                modelPictures[1].materials[1].mainTexture = texs[2];
                modelPictures[2].materials[1].mainTexture = texs[3];
                modelPictures[3].materials[1].mainTexture = texs[1];
                modelPictures[4].materials[1].mainTexture = texs[5];
                modelPictures[5].materials[1].mainTexture = texs[6];
                break;
            case 5:
                modelPictures[0].materials[1].mainTexture = texs[5];
                modelPictures[1].materials[1].mainTexture = texs[6];
                modelPictures[2].materials[1].mainTexture = texs[3];
                modelPictures[3].materials[1].mainTexture = texs[4];
                modelPictures[4].materials[1].mainTexture = texs[1];
                modelPictures[5].materials[1].mainTexture = texs[2];
                break;
            case 6:
                modelPictures[0].materials[1].mainTexture = texs[5];
                modelPictures[1].materials[1].mainTexture = texs[6];
                modelPictures[2].materials[1].mainTexture = texs[4];
                modelPictures[3].materials[1].mainTexture = texs[2];
                modelPictures[4].materials[1].mainTexture = texs[3];
                modelPictures[5].materials[1].mainTexture = texs[1];
                break;
        }
    }

    IEnumerator StartGame()
    {
        // Picks one of instruction clips 1 to 3.
        sfl[0].LoadClip("game6/instructions/instructions" + UnityEngine.Random.Range(1,4));
        rotateModel = new Hashtable();
        rotateModel.Add("time", 2f);
        rotateModel.Add("z", 360f);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
        // After a half-second delay the model spins a full 360 degrees over 2 seconds while the
        // instruction clip plays.
        yield return new WaitForSeconds(0.5f);
        iTween.RotateAdd(model.gameObject, rotateModel);
        // Each wait uses the number of seconds returned by Play, so the level clip starts only
        // after the instruction clip.
        yield return new WaitForSeconds(sfl[0].Play());
        sfl[1].LoadClip("game6/pic_instructions/" + folder);
        yield return new WaitForSeconds(sfl[1].Play());

        RotateAround.canReadTouch = true;
        ButtonsGUIManager.canReadTouches = true;
    }

    /// <summary>
    /// Handler for ButtonsGUIManager.SceneButton that routes by the pressed object's name. Slot and
    /// machine buttons act only while canReadTouches is set, but "zepplin" is handled even while
    /// input is locked.
    /// </summary>
    public void ButtonAction(GUIButton btn)
    {
        string btnName = btn.gameObject.name;
        if (btnName.CompareTo("p1") == 0 && ButtonsGUIManager.canReadTouches)
        {
            // Looks the slot up by the same name as the pressed button.
            Transform p = GameObject.Find(btnName).transform;
            StartCoroutine(AddRotation(p, 1));
        }
        else if (btnName.CompareTo("p2") == 0 && ButtonsGUIManager.canReadTouches)
        {
            Transform p = GameObject.Find(btnName).transform;
            StartCoroutine(AddRotation(p, 2));
        }
        else if (btnName.CompareTo("p3") == 0 && ButtonsGUIManager.canReadTouches)
        {
            Transform p = GameObject.Find(btnName).transform;
            StartCoroutine(AddRotation(p, 3));
        }
        else if (btnName.CompareTo("p4") == 0 && ButtonsGUIManager.canReadTouches)
        {
            Transform p = GameObject.Find(btnName).transform;
            StartCoroutine(AddRotation(p, 4));
        }
        else if (btnName.CompareTo("p5") == 0 && ButtonsGUIManager.canReadTouches)
        {
            Transform p = GameObject.Find(btnName).transform;
            StartCoroutine(AddRotation(p, 5));
        }
        else if (btnName.CompareTo("p6") == 0 && ButtonsGUIManager.canReadTouches)
        {
            Transform p = GameObject.Find(btnName).transform;
            StartCoroutine(AddRotation(p, 6));
        }
        else if (btnName.CompareTo("btnMachine") == 0 && ButtonsGUIManager.canReadTouches)
        {
            StartCoroutine("AddOneRotation");
        }
        else if (btnName.CompareTo("zepplin") == 0)
        {
            StartCoroutine(_modelManager.OnZepplinPress());
        }
    }

    /// <summary>
    /// Steps the wheel by 60 degrees relative to its current angle, exactly one slot spacing. For
    /// example, a wheel at 300 degrees ends at 360, which is slot 2's angle of 0.
    /// </summary>
    IEnumerator AddOneRotation()
    {
        RotateAround.canReadTouch = false;
        ButtonsGUIManager.canReadTouches = false;
        float z = 60;
        rotateModel = new Hashtable();
        rotateModel.Add("time", 0.5f);
        rotateModel.Add("z", z);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
        iTween.RotateAdd(model.gameObject, rotateModel);
        // The wait equals the tween's 0.5-second time, so SaveLastZ and the slot check see the
        // finished rotation.
        yield return new WaitForSeconds(0.5f);
        BigWheelRotateAround.SaveLastZ();
        CheckPicOnRotationStops("");
    }

    /// <summary>
    /// Turns the wheel to an absolute angle that puts the chosen slot under the needle. The table
    /// follows z = 60 - 60 * (chosenNum - 1) taken modulo 360; for example, 3 gives -60, which is
    /// 300.
    /// </summary>
    IEnumerator AddRotation(Transform t, int chosenNum)
    {
        RotateAround.canReadTouch = false;
        ButtonsGUIManager.canReadTouches = false;
        float z = 0;

        if (chosenNum == 1) { z = 60; }
        else if (chosenNum == 2) { z = 0; }
        else if (chosenNum == 3) { z = 300; }
        else if (chosenNum == 4) { z = 240; }
        else if (chosenNum == 5) { z = 180; }
        else if (chosenNum == 6) { z = 120; }

        rotateModel = new Hashtable();
        rotateModel.Add("time", 1f);
        rotateModel.Add("z", z);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);

        // RotateTo sets an absolute angle, unlike the relative RotateAdd used by AddOneRotation
        // and StartGame.
        iTween.RotateTo(model.gameObject, rotateModel);
        yield return new WaitForSeconds(1f);
        BigWheelRotateAround.SaveLastZ();

        StartCoroutine(CheckPic(chosenNum));
    }

    /// <summary>
    /// A correct pick keeps input locked and hands over to StartOver. A wrong pick plays one of
    /// incorrect clips 1 to 5, triggers the model's fail reaction and unlocks input.
    /// </summary>
    IEnumerator CheckPic(int chosenNum)
    {
        if (chosenNum == choise)
        {
            _modelManager.Success();
            StartCoroutine("StartOver");
        }
        else
        {
            sfl[1].LoadClip("feedback/incorrect/" + UnityEngine.Random.Range(1, 6));
            sfl[1].Play();
            _modelManager.Failure();
            RotateAround.canReadTouch = true;
            ButtonsGUIManager.canReadTouches = true;
        }

        // The zero-length wait only makes this an iterator; the decision is already made above it.
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Finds the slot whose position is closest to the needle, snaps the wheel to that slot's angle
    /// and scores it like a button pick.
    /// </summary>
    void CheckPicOnRotationStops(string name)
    {
        RotateAround.canReadTouch = false;
        ButtonsGUIManager.canReadTouches = false;
        // Starting at 1000 means slots farther than 1000 units are never chosen; if none is
        // nearer, pics[0] is kept.
        float distance = 1000;
        Transform closestP = pics[0].transform;
        float x = 0;
        foreach (Transform p in pics)
        {
            if (Vector3.Distance(p.position, niddle.position) < distance)
            {
                distance = Vector3.Distance(p.position, niddle.position);
                closestP = p;
            }
        }

        //------- the place of the closest pic
        if (closestP.ToString().Contains("1"))
            x = 60f;
        else if (closestP.ToString().Contains("2"))
            x = 0f;
        else if (closestP.ToString().Contains("3"))
            x = 300f;
        else if (closestP.ToString().Contains("4"))
            x = 240f;
        else if (closestP.ToString().Contains("5"))
            x = 180f;
        else if (closestP.ToString().Contains("6"))
            x = 120f;

        // x reuses AddRotation's angle table, keyed on the first of the digits 1 to 6 found in
        // closestP.ToString(), whose text includes the object's name. For example, "p4" gives 240,
        // snapped within 0.1 seconds.
        rotateModel = new Hashtable();
        rotateModel.Add("time", 0.1f);
        rotateModel.Add("z", x);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
        // When the short snap finishes, iTween calls SaveLastZ by name.
        rotateModel.Add("OnComplete", "SaveLastZ");
        iTween.RotateTo(model.gameObject, rotateModel);

        // Unlike the digit test above, scoring needs the exact name, for example "p3" when choise
        // is 3.
        if (closestP.name == "p" + choise)
        {
            _modelManager.Success();
            StartCoroutine("StartOver");
        }
        else
        {
            sfl[1].LoadClip("feedback/incorrect/" + UnityEngine.Random.Range(1, 6));
            sfl[1].Play();
            _modelManager.Failure();
            RotateAround.canReadTouch = true;
            ButtonsGUIManager.canReadTouches = true;
        }
    }

    /// <summary>
    /// Message target that forwards the tween's completion to BigWheel's SaveLastZ.
    /// </summary>
    void SaveLastZ()
    {
        BigWheelRotateAround.SaveLastZ();
    }

    /// <summary>
    /// Plays one of correct clips 1 to 11 and then the level's own clip before loading the next
    /// level. The load repeats Start's steps: textures, a new choise, the layout and a spin. Input
    /// comes back only after the new level's instruction clip.
    /// </summary>
    IEnumerator StartOver()
    {
        sfl[1].LoadClip("feedback/correct/" + UnityEngine.Random.Range(1, 12));
        yield return new WaitForSeconds(sfl[1].Play());
        sfl[1].LoadClip("game6/pic_correct/" + folder);
        yield return new WaitForSeconds(sfl[1].Play());

        // The level rises by one on each win, so after level 2 the textures come from
        // "pics/game6/3/".
        staticsManager.game6Levels++;
        folder = staticsManager.game6Levels;

        for (int i = 0; i < texs.Length; i++)
            texs[i] = (Texture)Resources.Load("pics/game6/" + folder + "/" + (i + 1));
        choise = UnityEngine.Random.Range(1, 7);
        match.materials[1].mainTexture = texs[0];
        ChoiseAreMade();

        rotateModel = new Hashtable();
        rotateModel.Add("time", 2f);
        rotateModel.Add("z", 360f);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
        yield return new WaitForSeconds(0.5f);
        iTween.RotateAdd(model.gameObject, rotateModel);

        sfl[1].LoadClip("game6/pic_instructions/" + folder);
        yield return new WaitForSeconds(sfl[1].Play());
        RotateAround.canReadTouch = true;
        ButtonsGUIManager.canReadTouches = true;
    }
}
