/*
 * Holds the static events that tie game logic to the model animations, raises them on request, and
 * turns left clicks on a ModelBehaviour object into a touch event. OnZepplinPress runs a zeppelin
 * sequence that removes the Models object and returns to the main menu.
 */
using System.Collections;
using UnityEngine;

public class ModelsManager : MonoBehaviour
{
    public Camera cam;
    public GameObject zepplin;
    public GameObject zepplinTarget;
    public GameObject Models;
    public delegate void OnModelTouchHandler(Transform sender);
    public delegate void OnModelSuccessHandler();
    public delegate void OnModelFailureHandler();
    /// <summary>
    /// Static events outlive a scene, so handlers from objects of an earlier scene would stay
    /// attached unless they are cleared.
    /// </summary>
    public static event OnModelTouchHandler OnModelTouch;
    public static event OnModelSuccessHandler OnModelSuccess;
    public static event OnModelFailureHandler OnModelFailure;
    private RaycastHit hit;
    private bool zepplinBeenPressed;

    void Awake()
    {
        zepplinBeenPressed = false;

        // Awake of objects loaded with the scene runs before any of their Start methods, so this
        // clearing happens before ModelBehaviour subscribes.
        OnModelTouch = null;
        OnModelSuccess = null;
        OnModelFailure = null;
    }

    void Update()
    {
        // Repeated every frame once the zeppelin is pressed, so code that turns input back on,
        // such as a failure path, is overridden on the next frame.
        if (zepplinBeenPressed)
        {
            ButtonsGUIManager.canReadTouches = false;
            ButtonsGUIManager.screenLocked = true;
            RotateAround.canReadTouch = false;
        }
        // Casts at most 100 units from the click point through cam; hits without a ModelBehaviour
        // are ignored.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 100))
            if (hit.transform.GetComponent<ModelBehaviour>() != null)
                if (OnModelTouch != null)
                    OnModelTouch(hit.transform);
    }

    public void Success()
    {
        if (OnModelSuccess != null)
            OnModelSuccess();
    }

    public void Failure()
    {
        if (OnModelFailure != null)
            OnModelFailure();
    }

    /// <summary>
    /// Moves the zeppelin to zepplinTarget while growing it to scale 5 over one second, and
    /// destroys Models after 1.2 seconds. It then lifts the zeppelin 20 units above the target
    /// while shrinking it back to 1. The main menu loads about 3.5 seconds after the press.
    /// </summary>
    public IEnumerator OnZepplinPress()
    {
        zepplinBeenPressed = true;

        Hashtable ht = new Hashtable();
        ht.Add("time", 1f);
        ht.Add("x", zepplinTarget.transform.position.x);
        ht.Add("y", zepplinTarget.transform.position.y);
        ht.Add("z", zepplinTarget.transform.position.z);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("looptype", iTween.LoopType.none);
        iTween.MoveTo(zepplin, ht);

        ht = new Hashtable();
        ht.Add("time", 1f);
        ht.Add("x", 5);
        ht.Add("y", 5);
        ht.Add("z", 5);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("looptype", iTween.LoopType.none);
        iTween.ScaleTo(zepplin, ht);

        // The 1.2-second wait outlasts the one-second tweens, so Models is destroyed only after
        // the zeppelin has arrived.
        yield return new WaitForSeconds(1.2f);
        Destroy(Models);
        yield return new WaitForSeconds(0.3f);

        ht = new Hashtable();
        ht.Add("time", 1f);
        ht.Add("x", zepplinTarget.transform.position.x);
        ht.Add("y", zepplinTarget.transform.position.y + 20);
        ht.Add("z", zepplinTarget.transform.position.z);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("looptype", iTween.LoopType.none);
        iTween.MoveTo(zepplin, ht);

        ht = new Hashtable();
        ht.Add("time", 1f);
        ht.Add("x", 1);
        ht.Add("y", 1);
        ht.Add("z", 1);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("looptype", iTween.LoopType.none);
        iTween.ScaleTo(zepplin, ht);


        // The two-second wait covers the one-second exit tweens before the main menu loads.
        yield return new WaitForSeconds(2);
        Application.LoadLevelAsync("MainMenu");
    }
}
