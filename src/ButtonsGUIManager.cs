/*
 * Raises the static SceneButton event for a click. The GUIButton under the pointer, found by a
 * 100-unit raycast from cam, is noted on left-button press. The event fires on release only when
 * that same button is still hit, screenLocked is false and a handler is attached.
 */
using UnityEngine;

public class ButtonsGUIManager : MonoBehaviour {

	public delegate void SceneButtonHandler(GUIButton btn);
	public static event SceneButtonHandler SceneButton;

	public static bool canReadTouches;
	public static bool screenLocked;

	public Camera cam;

	private RaycastHit hit;
	private GUIButton pressedButton;

	void Awake()
	{
		// Statics outlive the scene, so handlers added in an earlier scene are dropped here.
		SceneButton = null;
		canReadTouches = true;
		screenLocked = false;
		pressedButton = null;
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			pressedButton = ButtonUnderPointer();
		}
		else if(Input.GetMouseButtonUp(0))
		{
			GUIButton btn = ButtonUnderPointer();
			if(btn != null && btn == pressedButton && !screenLocked && SceneButton != null)
				SceneButton(btn);
			pressedButton = null;
		}
	}

	GUIButton ButtonUnderPointer()
	{
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 100) && hit.transform != null)
			return hit.transform.GetComponent<GUIButton>();
		return null;
	}
}
