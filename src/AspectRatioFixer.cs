/*
 * Sets the camera's aspect once at Start from the screen size mixed with a reference size; the
 * static overload applies the same formula to any camera.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AspectRatioFixer : MonoBehaviour {
	public float normalAspectWidth  = 960;
	public float normalAspectHeight = 640;
		
	public static void StrechCameraToFullScreen(Camera camera, float initialAspectHeight, float initialAspectWidth)
	{
		camera.aspect = ((Screen.width  + (initialAspectWidth*10000)) / (Screen.height + (initialAspectHeight*10000))) * (1f + ((Mathf.Abs((camera.rect.width*10000) - (camera.rect.height*10000)) / 10000)));	
	}
	
	void StrechCameraToFullScreen()
	{
		Camera camera = GetComponent<Camera>();
	
		// Reference sizes are scaled by 10000 and so dominate the result: a 1920x1080 screen with
		// 960x640 and a square viewport rect gives about 1.5.
		camera.aspect = ((Screen.width  + (normalAspectWidth*10000)) / (Screen.height + (normalAspectHeight*10000))) * (1f + ((Mathf.Abs((camera.rect.width*10000) - (camera.rect.height*10000)) / 10000)));
	}
	
	void Start () {
		StrechCameraToFullScreen ();
	}
}
