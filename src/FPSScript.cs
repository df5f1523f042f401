/*
 * Caps the application's target frame rate at 60 when this component awakes.
 */
using UnityEngine;

public class FPSScript : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
