// What a scene file would hold, made in code: objects, cameras, colliders, silent clips, NGUI sprites and buttons.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public static class Build
{
	// An object under the parent (or at the root) at a local position.
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// SetParent with worldPositionStays false keeps the new object's local values, so the
		// position set next is measured from the parent.
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A box collider of the given local size.
	public static BoxCollider Box(GameObject go, float width, float height, float depth = 1)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		return box;
	}

	// A camera looking along +Z from (x, y, -10).
	public static Camera Cam(string name, float orthographicSize, bool main = true, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, null, x, y, -10);
		// The tag is what Camera.main looks up, and Host falls back to Camera.main when no
		// camera's ray hits an object.
		if (main)
			go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = orthographicSize;
		return cam;
	}

	// A silent clip of a length, as the scene would assign it.
	public static AudioClip Clip(string name, float length)
	{
		return AudioClip.Create(name, length);
	}

	public static AudioSource Audio(GameObject go, AudioClip clip = null, bool loop = false)
	{
		// An existing AudioSource is reused, so calling this twice never adds a second source; its
		// clip and loop are overwritten, a null clip included.
		AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		return source;
	}

	// NGUI's root: a camera with ortho size 10 (as CameraSettings sets it) and a root scaled so that local units are pixels.
	public static Transform UIRoot(out Camera cam)
	{
		GameObject root = Obj("UI Root");
		// Example: with OrthoCameraView 10 and Screen.height 640, scale is 10 / 320 = 0.03125, so
		// 320 local units reach from the middle to the top edge.
		float scale = staticsManager.OrthoCameraView / (Screen.height / 2f);
		root.transform.localScale = new Vector3(scale, scale, scale);
		cam = Cam("Camera", staticsManager.OrthoCameraView);
		cam.gameObject.AddComponent<UICamera>();
		return root.transform;
	}

	// Sprite names "prefix 001" .. "prefix N" (zero-padded so they sort in order).
	public static string[] Frames(string prefix, int count, int first = 1)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
			names[i] = prefix + " " + (first + i).ToString("000");
		return names;
	}

	public static UIAtlas Atlas(string name, params IEnumerable<string>[] spriteNames)
	{
		UIAtlas atlas = Obj(name).AddComponent<UIAtlas>();
		foreach (IEnumerable<string> names in spriteNames)
			atlas.spriteNames.AddRange(names);
		return atlas;
	}

	// An NGUI sprite; with a size it also gets a collider so that UICamera can find it.
	public static UISprite Sprite(string name, Transform parent, UIAtlas atlas, string spriteName, float x = 0, float y = 0, float width = 0, float height = 0)
	{
		GameObject go = Obj(name, parent, x, y, 0);
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		// Only width decides whether a collider is added; height is not checked.
		if (width > 0)
			Box(go, width, height);
		return sprite;
	}

	// A character or zeppelin: a sprite that SpriteAnimation steps through its atlas.
	public static UISprite Animated(string name, Transform parent, UIAtlas atlas, string prefix, float x, float y, float width, float height)
	{
		// The first frame follows the Frames naming, so prefix "red cap" starts on "red cap 001".
		UISprite sprite = Sprite(name, parent, atlas, prefix + " 001", x, y, width, height);
		sprite.gameObject.AddComponent<SpriteAnimation>().Prefix = prefix;
		return sprite;
	}

	// NGUI's UIButtonMessage: the trigger sends the function to the target.
	public static UIButtonMessage Message(GameObject go, GameObject target, string functionName, Trigger trigger = Trigger.OnClick)
	{
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		message.trigger = trigger;
		return message;
	}

	// A plain 3D object with a renderer (and a collider when sized).
	public static Renderer Model(string name, Transform parent, float x, float y, float z, float width = 0, float height = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		Renderer renderer = go.AddComponent<Renderer>();
		if (width > 0)
			Box(go, width, height);
		return renderer;
	}
}
