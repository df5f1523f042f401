// The host's part, as Unity's player would do it: typed commands turned into input and frames.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	// Runs one command line; answers false on quit.
	public static bool Execute(string line)
	{
		// The line splits into at most two parts, so the rest keeps its inner spaces ("tap new
		// game 1"). A blank line does nothing and keeps the loop going.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "tap":
				Tap(rest);
				break;
			case "drag":
				int split = SplitTwoNames(rest);
				if (split < 0)
					Console.WriteLine("drag needs two object names");
				else
					Drag(rest.Substring(0, split), rest.Substring(split + 1));
				break;
			case "wait":
				// Parsing with the invariant culture makes "0.5" read the same under every locale.
				// A number that does not parse throws out of Execute.
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "key":
				if (rest == "escape")
					Key(KeyCode.Escape);
				else
					Console.WriteLine("unknown key " + rest);
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap NAME, drag NAME TARGET, wait SECONDS, key escape, show, quit");
				break;
		}
		// A command may have made the game itself ask to quit, so that request is checked after
		// every command.
		return !Engine.QuitRequested;
	}

	// Object names may hold spaces ("new game 1"): the split point is the first that names two active objects.
	static int SplitTwoNames(string text)
	{
		// Spaces are tried left to right. "new game 1 new game 2" fails at the spaces after "new"
		// and "game" and splits after "new game 1". Text with no space, or no split that finds two
		// objects, gives -1.
		for (int i = text.IndexOf(' '); i >= 0; i = text.IndexOf(' ', i + 1))
			if (GameObject.Find(text.Substring(0, i)) != null && GameObject.Find(text.Substring(i + 1)) != null)
				return i;
		return -1;
	}

	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			Console.WriteLine("no active object named '" + name + "'");
		return go;
	}

	// The camera that sees the object (its ray at the object's screen point hits it), else the main one.
	static Camera CameraFor(GameObject go)
	{
		// When several cameras see the object, the first one returned here wins.
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera cam = (Camera)o;
			RaycastHit hit;
			// The ray uses every layer (~0). A hit on the object itself or on any of its children
			// counts.
			if (Physics.Raycast(cam.ScreenPointToRay(cam.WorldToScreenPoint(go.transform.position)), out hit, float.PositiveInfinity, ~0) && IsSelfOrChild(hit.transform, go.transform))
				return cam;
		}
		return Camera.main;
	}

	static bool IsSelfOrChild(Transform t, Transform of)
	{
		for (; t != null; t = t.parent)
			if (t == of)
				return true;
		return false;
	}

	static Vector2 ScreenPoint(GameObject go)
	{
		Camera cam = CameraFor(go);
		// With no camera that sees it and no main camera, the object is taken to be at screen
		// point (0, 0).
		return cam == null ? Vector2.zero : (Vector2)cam.WorldToScreenPoint(go.transform.position);
	}

	public static void Tap(string name)
	{
		GameObject go = Named(name);
		if (go == null)
			return;
		Vector2 point = ScreenPoint(go);
		// Press and release go in separate frames, so input sees the pointer go down and then come
		// up.
		Engine.SetPointer(point, true);
		Engine.Step();
		Engine.SetPointer(point, false);
		Engine.Step();
	}

	// Presses on the object, moves the pointer in steps to the target (the held object follows), releases.
	public static void Drag(string name, string targetName)
	{
		GameObject go = Named(name), target = Named(targetName);
		if (go == null || target == null)
			return;
		Camera cam = CameraFor(go);
		Vector2 from = ScreenPoint(go), to = ScreenPoint(target);
		Engine.SetPointer(from, true);
		Engine.Step();
		// Each frame moves the pointer a tenth of the way. From (0, 0) to (100, 50) the first step
		// is (10, 5), and the last step lands on the target.
		const int steps = 10;
		for (int i = 1; i <= steps; i++)
		{
			Vector2 point = Vector2.Lerp(from, to, (float)i / steps);
			Engine.SetPointer(point, true);
			if (go.GetComponent<UISprite>() != null && go)
			{
				Vector3 world = cam.ScreenToWorldPoint(new Vector3(point.x, point.y, 0));
				// Only x and y follow the pointer; the object keeps its own z.
				go.transform.position = new Vector3(world.x, world.y, go.transform.position.z);
			}
			Engine.Step();
		}
		// The release happens on the target's screen point, in its own frame.
		Engine.SetPointer(to, false);
		Engine.Step();
	}

	public static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Engine.Step();
	}

	// The active objects: name, position, angles, sprite, texture, alpha, label.
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			GameObject go = (GameObject)o;
			Vector3 p = go.transform.position, a = go.transform.eulerAngles;
			text.AppendFormat(CultureInfo.InvariantCulture, "{0}  pos ({1:0.#}, {2:0.#}, {3:0.#})  angles ({4:0.#}, {5:0.#}, {6:0.#})", go.name, p.x, p.y, p.z, a.x, a.y, a.z);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null)
				text.AppendFormat(CultureInfo.InvariantCulture, "  sprite '{0}' alpha {1:0.##}", sprite.spriteName, sprite.alpha);
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null)
			{
				// The last material holds the picture (a framed picture is the second one).
				Material shown = renderer.materials[renderer.materials.Length - 1];
				text.AppendFormat(CultureInfo.InvariantCulture, "  texture '{0}' alpha {1:0.##}", shown.mainTexture == null ? "" : shown.mainTexture.name, shown.color.a);
			}
			UITexture texture = go.GetComponent<UITexture>();
			if (texture != null && texture.material != null)
				text.AppendFormat("  texture '{0}'", texture.material.mainTexture == null ? "" : texture.material.mainTexture.name);
			Animation animation = go.GetComponent<Animation>();
			if (animation != null)
				foreach (AnimationState state in animation)
					if (state.enabled)
						text.AppendFormat("  playing '{0}'", state.name);
			myButton label = go.GetComponent<myButton>();
			if (label != null)
				text.AppendFormat("  label '{0}'", label.text);
			text.AppendLine();
		}
		return text.ToString();
	}
}
