// Small replacement for the iTween library, written for this game's callers: Hash, EaseType, LoopType, MoveTo, ScaleTo, RotateTo, RotateAdd, RotateBy, ColorTo and FadeTo over game time, then oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBack,
	}

	public enum LoopType
	{
		none,
	}

	// One color being changed: a UISprite's or a Renderer's material.
	class Paint
	{
		public UISprite sprite;
		public Material material;
		public Color from, to;
	}

	string method;
	Hashtable args;
	float time, delay, elapsed;
	bool local, running, finished;
	EaseType ease;
	Vector3 from, to, applied;
	List<Paint> paints = new List<Paint>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "RotateTo", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "RotateTo", Hash("rotation", rotation, "time", time)); }
	// amount in degrees
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "RotateAdd", args); }
	// amount in full turns
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "RotateBy", args); }
	public static void ColorTo(GameObject target, Color color, float time) { Launch(target, "ColorTo", Hash("color", color, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "FadeTo", args); }
	public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "FadeTo", Hash("alpha", alpha, "time", time)); }

	static void Launch(GameObject target, string method, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		// Keys in any case: a caller writes "OnComplete".
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.time = tween.Float("time", 1f);
		tween.delay = tween.Float("delay", 0f);
		tween.local = tween.args["islocal"] is bool && (bool)tween.args["islocal"];
		tween.ease = tween.Option("easetype", EaseType.linear);
	}

	float Float(string key, float otherwise)
	{
		object value = args[key];
		return value == null ? otherwise : Convert.ToSingle(value);
	}

	T Option<T>(string key, T otherwise) where T : struct
	{
		object value = args[key];
		T parsed;
		if (value is T) return (T)value;
		if (value is string && Enum.TryParse((string)value, true, out parsed)) return parsed;
		return otherwise;
	}

	// A Vector3 given under key, else otherwise; then x, y, z given alone replace its parts.
	Vector3 Vector(string key, Vector3 otherwise)
	{
		Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : otherwise;
		v.x = Float("x", v.x);
		v.y = Float("y", v.y);
		v.z = Float("z", v.z);
		return v;
	}

	string Kind()
	{
		if (method.StartsWith("Rotate")) return "Rotate";
		if (method == "FadeTo") return "ColorTo";
		return method;
	}

	void Update()
	{
		if (finished) return;
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin();
			running = true;
		}
		elapsed += Time.deltaTime;
		if (time > 0f && elapsed < time)
		{
			Apply(Ease(ease, elapsed / time), false);
			return;
		}
		Apply(1f, true);
		elapsed = 0f;
		Finish();
	}

	// Reads where the tween starts and where it goes, when it starts running.
	void Begin()
	{
		// A new To tween takes over from a running one of the same kind.
		if (method.EndsWith("To"))
		{
			foreach (iTween other in GetComponents<iTween>())
			{
				if (other != this && other.running && !other.finished && other.method.EndsWith("To") && other.Kind() == Kind())
				{
					other.finished = true;
					Destroy(other);
				}
			}
		}
		Transform t = transform;
		switch (method)
		{
			case "MoveTo":
				from = local ? t.localPosition : t.position;
				to = Vector("position", from);
				break;
			case "ScaleTo":
				from = t.localScale;
				to = Vector("scale", from);
				break;
			case "RotateTo":
				from = local ? t.localEulerAngles : t.eulerAngles;
				to = Vector("rotation", from);
				break;
			case "RotateAdd":
				to = Vector("amount", Vector3.zero);
				break;
			case "RotateBy":
				to = Vector("amount", Vector3.zero) * 360f;
				break;
			default:
				bool children = !(args["includechildren"] is bool) || (bool)args["includechildren"];
				AddPaints(t, children);
				break;
		}
	}

	void AddPaints(Transform t, bool children)
	{
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null) paints.Add(Painted(new Paint { sprite = sprite, from = sprite.color }));
		Renderer renderer = t.GetComponent<Renderer>();
		if (renderer != null) paints.Add(Painted(new Paint { material = renderer.material, from = renderer.material.color }));
		if (!children) return;
		for (int i = 0; i < t.childCount; i++) AddPaints(t.GetChild(i), true);
	}

	// Sets the color the paint goes to.
	Paint Painted(Paint paint)
	{
		Color c = paint.from;
		if (method == "FadeTo")
		{
			c.a = Float("alpha", Float("amount", c.a));
		}
		else
		{
			if (args["color"] is Color) c = (Color)args["color"];
			c.r = Float("r", c.r);
			c.g = Float("g", c.g);
			c.b = Float("b", c.b);
			c.a = Float("a", c.a);
		}
		paint.to = c;
		return paint;
	}

	// Puts the object at eased part e of the way; at the end, exactly at the goal.
	void Apply(float e, bool end)
	{
		Transform t = transform;
		switch (method)
		{
			case "MoveTo":
				Vector3 position = end ? to : from + (to - from) * e;
				if (local) t.localPosition = position;
				else t.position = position;
				break;
			case "ScaleTo":
				t.localScale = end ? to : from + (to - from) * e;
				break;
			case "RotateTo":
				// Each angle turns the short way round.
				Vector3 angles = end ? to : new Vector3(from.x + Turn(from.x, to.x) * e, from.y + Turn(from.y, to.y) * e, from.z + Turn(from.z, to.z) * e);
				if (local) t.localEulerAngles = angles;
				else t.eulerAngles = angles;
				break;
			case "RotateAdd":
			case "RotateBy":
				Vector3 wanted = end ? to : to * e;
				t.Rotate(wanted - applied);
				applied = wanted;
				break;
			default:
				foreach (Paint paint in paints)
				{
					Color c = end ? paint.to : Color.Lerp(paint.from, paint.to, e);
					if (paint.sprite != null) paint.sprite.color = c;
					if (paint.material != null) paint.material.color = c;
				}
				break;
		}
	}

	// The signed angle from a to b the short way, in (-180, 180].
	static float Turn(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d <= -180f) d += 360f;
		return d;
	}

	void Finish()
	{
		finished = true;
		Destroy(this);
		string message = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(message)) return;
		GameObject receiver = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
		if (receiver != null) receiver.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		const float back = 1.70158f;
		switch (type)
		{
			case EaseType.easeOutBack: t -= 1f; return t * t * ((back + 1f) * t + back) + 1f;
			default: return t;
		}
	}
}
