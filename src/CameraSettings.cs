/*
 * Copies the shared field of view and orthographic size from staticsManager onto whichever of the
 * two cameras is assigned, during Awake.
 */
using UnityEngine;

public class CameraSettings : MonoBehaviour
{
    public Camera Camera3D;
    public Camera OrthoCamera;
    void Awake()
    {
        if (Camera3D != null)
            Camera3D.fieldOfView = staticsManager.CameraView;
        if (OrthoCamera != null)
            OrthoCamera.orthographicSize = staticsManager.OrthoCameraView;
    }
}
