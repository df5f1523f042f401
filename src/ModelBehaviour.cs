/*
 * Reacts to ModelsManager's static events by playing clips on this object's Animation. It plays
 * "success" on a win, "fail" on a miss and one of "random1" to "random3" when this object is
 * touched. It falls back to "idle" whenever nothing is playing.
 */
using System;
using UnityEngine;

public class ModelBehaviour : MonoBehaviour
{
    Animation model;
    void Start()
    {
        ModelsManager.OnModelTouch += OnTouch;
        ModelsManager.OnModelSuccess += OnSuccess;
        ModelsManager.OnModelFailure += OnFailure;

        model = transform.GetComponent<Animation>();
    }

    void Update()
    {
        // Checked every frame, so any finished clip returns to idle on the next frame.
        if (!model.isPlaying)
            model.Play("idle");
    }

    void OnSuccess()
    {
        model.Stop();
        model.Play("success");
    }

    void OnFailure()
    {
        model.Stop();
        model.Play("fail");
    }

    void OnTouch(Transform sender)
    {
        // Matches by name, so every model sharing the touched object's name reacts.
        if (sender.name == transform.name)
        {
            string rand = "random" + UnityEngine.Random.Range(1, 4);
            model.Stop();
            model.Play(rand);
        }
    }
}
