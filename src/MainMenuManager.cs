/*
 * Drives the main menu. Start subscribes to scene buttons and, when the network is reachable,
 * waits for the image at staticsManager.MoreApps and puts it on the moreApps renderer. Only after
 * that wait does it start the menu sounds. A game button plays that game's menu clip, stops the
 * other clips and then loads the game's scene.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MainMenuManager : MonoBehaviour
{
    public soundEffectLoader[] sfl;
    public Renderer moreApps;
    WWW www;
    IEnumerator Start()
    {
        ButtonsGUIManager.SceneButton += ButtonAction;

        // The download and the URL opening below are both skipped when there is no network.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            www = new WWW(staticsManager.MoreApps);
            yield return www;

            if (www.error == null && www.isDone)
                moreApps.material.mainTexture = www.texture;
        }

        // Placed after the download, so the music and the 10-second reminder start only once the
        // image request ends or is skipped.
        StartCoroutine("PlayEvery10Secs");
        sfl[0].Play();
    }

    void ButtonAction(GUIButton btn)
    {
        string name = btn.gameObject.name;
        // Button names map to scene names, and the same name selects the clip; "game2" loads the
        // scene "new game 2".
        if (name.CompareTo("game1") == 0)
            OnGamePress("game1");
        else if (name.CompareTo("game2") == 0)
            OnGamePress("new game 2");
        else if (name.CompareTo("game3") == 0)
            OnGamePress("game3");
        else if (name.CompareTo("game4") == 0)
            OnGamePress("game4");
        else if (name.CompareTo("game5") == 0)
            OnGamePress("game5");
        else if (name.CompareTo("game6") == 0)
            OnGamePress("game6");
        else if (name.CompareTo("moreApps") == 0 && Application.internetReachability != NetworkReachability.NotReachable)
            Application.OpenURL(staticsManager.MoreApps);
    }

    IEnumerator PlayEvery10Secs()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            sfl[1].Play();
        }
    }

    void OnGamePress(string gameName)
    {
        StartCoroutine(PlayGameSound(gameName));
    }

    /// <summary>
    /// Stops the other two sources, waits the length that Play returns for the game clip, then
    /// starts the async scene load and blocks further button touches.
    /// </summary>
    IEnumerator PlayGameSound(string gameName)
    {
        sfl[2].LoadClip("mainmenu/" + gameName);
        sfl[0].Stop();
        sfl[1].Stop();
        yield return new WaitForSeconds(sfl[2].Play());
        Application.LoadLevelAsync(gameName);
        ButtonsGUIManager.canReadTouches = false;
    }
}
