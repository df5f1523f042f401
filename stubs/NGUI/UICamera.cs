// Small replacement for NGUI's UICamera, written for this game's callers: it sends OnPress, OnDrag and OnClick to the collider's object under the pointer, and gives UICamera.mainCamera.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// Only colliders on these layers get events (all layers by default).
	public LayerMask eventReceiverMask = -1;

	static List<UICamera> list = new List<UICamera>();

	Camera cam;
	GameObject pressed;
	Vector3 lastPos;

	// The camera of the first UICamera; the one that handles the pointer.
	public static Camera mainCamera
	{
		get
		{
			UICamera first = First();
			return first != null ? first.cachedCamera : Camera.main;
		}
	}

	Camera cachedCamera
	{
		get
		{
			if (cam == null) cam = GetComponent<Camera>();
			return cam;
		}
	}

	static UICamera First()
	{
		list.RemoveAll(u => u == null);
		return list.Count > 0 ? list[0] : null;
	}

	void Awake()
	{
		list.Add(this);
	}

	void Update()
	{
		if (First() != this) return;
		Vector3 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			pressed = ObjectAt(pos);
			lastPos = pos;
			if (pressed != null) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (Input.GetMouseButton(0) && pressed != null && pos != lastPos)
		{
			Vector2 delta = new Vector2(pos.x - lastPos.x, pos.y - lastPos.y);
			lastPos = pos;
			pressed.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetMouseButtonUp(0))
		{
			GameObject was = pressed;
			pressed = null;
			if (was == null) return;
			was.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (ObjectAt(pos) == was) was.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject ObjectAt(Vector3 screenPos)
	{
		RaycastHit hit;
		if (cachedCamera != null && Physics.Raycast(cachedCamera.ScreenPointToRay(screenPos), out hit, Mathf.Infinity, eventReceiverMask.value))
			return hit.collider.gameObject;
		return null;
	}
}
