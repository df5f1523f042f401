// Small replacement for NGUI's UIButtonMessage, written for this game's callers: on its trigger it sets clickedObject and sends functionName to the target.
using AnimationOrTween;
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	// The object whose button sent the last message.
	public static GameObject clickedObject;

	/// <summary>
	/// Unlike NGUI, hover triggers never send here.
	/// </summary>
	void OnClick()
	{
		if (trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed)) Send();
	}

	void Send()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		clickedObject = gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
