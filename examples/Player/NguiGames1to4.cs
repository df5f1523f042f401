// Scenes 2-5 of the build list, NGUI games 1-4: each game's machine, pictures, choices, wheels or puzzle, wired into its manager.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public static partial class NguiScenes
{
	// Game 1: the machine rolls in and opens in states; the picture in it matches one of three choices ("cN" right, "iN" wrong).
	public static void Game1()
	{
		Stage<Game1SceneManager> stage = Common<Game1SceneManager>("GameManager");
		Game1SceneManager game = stage.manager;
		GameObject manager = game.gameObject;
		game.startSound = Build.Clip("machine start", 2);
		game.backgroundSound = Build.Clip("game1 background", 30);
		game.wrongSound = Build.Clip("wrong", 1);
		game.rightSound = Build.Clip("right", 2);

		// The machine: rolling in ("cam004_00004" .. "cam004_00101"), then opening in four states.
		List<string> rolling = new List<string>();
		// This gives 98 frames. "00000" pads to five digits: "cam004_00004" .. "cam004_00101".
		for (int i = 4; i <= 101; i++)
			rolling.Add("cam004_" + i.ToString("00000"));
		game.machineStartUpAtlas = Build.Atlas("Machine Start Up Atlas", rolling);
		// The opening frames are "first 007" .. "first 027", then "second", "third" (each 001 ..
		// 020) and "fourth 001" .. "fourth 016": 77 in all.
		game.machineOpenAtlas = Build.Atlas("Machine Open Atlas", Build.Frames("first", 21, 7), Build.Frames("second", 20), Build.Frames("third", 20), Build.Frames("fourth", 16));
		game.machineSprite = Build.Sprite("machine", stage.root, game.machineStartUpAtlas, "cam004_00004", 0, 80);
		// The "cam" prefix is the start of every rolling frame name.
		game.machineSprite.gameObject.AddComponent<SpriteAnimation>().Prefix = "cam";

		// Right pictures are "c1" .. "c25", wrong ones "i1" .. "i20".
		UIAtlas pictures = Build.Atlas("Game1 Atlas", PictureNames("c", 25), PictureNames("i", 20));
		game.correctSprite = Build.Sprite("picture", stage.root, pictures, "c1", 0, 110);
		game.choicesSprites = new UISprite[3];
		for (int i = 0; i < 3; i++)
			game.choicesSprites[i] = HiddenChoice(i + 1, stage.root, pictures, "i" + (i + 1), -60 + i * 135, -220, manager, "Choice" + (i + 1) + "Button");
	}

	// Game 2: three caps on the machine's three displays; the third display's picture (yellow cap) is among the choices ("gN1".."gN3" right, "gN4"/"gN5" wrong).
	public static void Game2()
	{
		Stage<Game2SceneManager> stage = Common<Game2SceneManager>("GameManager");
		Game2SceneManager game = stage.manager;
		GameObject manager = game.gameObject;
		game.rightSound = Build.Clip("right", 9);
		game.wrongSound = Build.Clip("wrong", 1);
		game.gameOpenSound = Build.Clip("game open", 2);

		List<string> groups = new List<string>();
		// i never goes past 5, so its single digit is always the last one and names stay unique:
		// "g11" .. "g15" .. "g181" .. "g185", 90 names.
		for (int group = 1; group <= 18; group++)
			for (int i = 1; i <= 5; i++)
				groups.Add("g" + group + i);
		string[] colours = { "red", "orange", "yellow" };
		List<string> frames = new List<string>();
		foreach (string colour in colours)
		{
			// Each colour adds 8 key frames and then 10 cap frames.
			frames.AddRange(Build.Frames(colour + " key", 8));
			frames.AddRange(Build.Frames(colour + " cap", 10));
		}
		UIAtlas atlas = Build.Atlas("Game2 Atlas", groups, frames);

		game.machineDisplaySprites = new UISprite[3];
		game.caps = new GameObject[3];
		game.keys = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			float x = -150 + i * 150;
			// The displays start on group 1: "g11", "g12" and "g13" at x -150, 0 and 150.
			game.machineDisplaySprites[i] = Build.Sprite("display" + (i + 1), stage.root, atlas, "g1" + (i + 1), x, 90);
			// At z -1 each cap lies in front of its display at the same x and y. Keys stand above,
			// at y 220.
			game.caps[i] = CapOrKey(colours[i] + " cap", stage.root, atlas, x, 90, -1);
			game.keys[i] = CapOrKey(colours[i] + " key", stage.root, atlas, x, 220, 0);
		}
		game.choicesSprites = new UISprite[3];
		for (int i = 0; i < 3; i++)
			game.choicesSprites[i] = HiddenChoice(i + 1, stage.root, atlas, "g1" + (i + 3), -60 + i * 135, -220, manager, "Choice" + (i + 1) + "Button");
	}

	// Game 3: three wheels of pictures seen by their own camera; the side wheels (Wheel1, Wheel3) are turned by touch.
	// A wheel shows its right picture (child "1") at x = 340 degrees; it starts at 68, 163 (read (17,180,180)) or 252 (read (288,180,180)).
	public static void Game3()
	{
		const int wheelLayer = 8;
		Stage<Game3SceneManager> stage = Common<Game3SceneManager>("GameManager");
		Game3SceneManager game = stage.manager;
		game.firstCorrect = Build.Clip("first correct", 1.5f);
		game.bothCorrect = Build.Clip("both correct", 2);
		game.wheelRoll = Build.Clip("wheel roll", 0.2f);
		game.wrongSound = Build.Clip("wrong", 1);

		// The UI camera leaves the wheels to the wheel camera, which sees the same as it does.
		stage.cam.GetComponent<UICamera>().eventReceiverMask = ~(1 << wheelLayer);
		game.wheelCamera = Build.Cam("Wheel Camera", staticsManager.OrthoCameraView, false);
		// The manager gets a mask, 1 << 8 = 256, not the layer number.
		game.wheelLayer = 1 << wheelLayer;

		// Each picture faces the camera when the wheel's x angle is minus its own.
		float[] faces = { 340, 68, 163, 252 };
		const float radius = 3;
		game.wheels = new GameObject[3];
		for (int w = 0; w < 3; w++)
		{
			GameObject wheel = Build.Obj("Wheel" + (w + 1), null, -6 + w * 6, 0, 0);
			wheel.layer = wheelLayer;
			wheel.transform.localEulerAngles = new Vector3(340, 0, 0);
			// The box is 5 wide and 6 by 6 across, so it reaches the pictures at radius 3.
			Build.Box(wheel, 5, 6, 6);
			for (int i = 0; i < 4; i++)
			{
				float angle = -faces[i];
				// For 340 the angle is -340, which is the same as 20. That puts the picture at y =
				// 3 sin 20 ≈ 1.03, z = -3 cos 20 ≈ -2.82.
				Renderer picture = Build.Model((i + 1).ToString(), wheel.transform, 0, radius * Mathf.Sin(angle * Mathf.Deg2Rad), -radius * Mathf.Cos(angle * Mathf.Deg2Rad));
				picture.transform.localEulerAngles = new Vector3(angle, 0, 0);
				picture.gameObject.layer = wheelLayer;
			}
			game.wheels[w] = wheel;
		}

		// Not in the game: points for the host's drag. Dragging a wheel up by 150 pixels turns it by about -90 degrees
		// (the wheel turns by -dy/100 radians), so "drag Wheel1 wheel1 -90" brings a wheel at 68 to 340.
		foreach (int w in new[] { 1, 3 })
		{
			// World x becomes UI pixels by the root's inverse scale. With OrthoCameraView 10 and
			// Screen.height 640, x = -6 becomes -6 * 320 / 10 = -192.
			float x = (-6 + (w - 1) * 6) * Screen.height / 2 / staticsManager.OrthoCameraView;
			// Points 150 and 300 pixels above and below the wheel's middle give quarter and half
			// turns.
			Build.Obj("wheel" + w + " -90", stage.root, x, 150);
			Build.Obj("wheel" + w + " +90", stage.root, x, -150);
			Build.Obj("wheel" + w + " -180", stage.root, x, 300);
			Build.Obj("wheel" + w + " +180", stage.root, x, -300);
		}
	}

	// Game 4: a picture of three puzzle pieces with a hole ("area"); the choice whose sprite ends in "a3" fills it.
	public static void Game4()
	{
		Stage<Game4SceneManager> stage = Common<Game4SceneManager>("GameManager");
		Game4SceneManager game = stage.manager;
		GameObject manager = game.gameObject;
		game.wrongSound = Build.Clip("wrong", 1);
		game.rightSound = Build.Clip("right", 2);
		game.appearSound = Build.Clip("appear", 1);

		List<string> names = new List<string>();
		// Names run "1a1" .. "19b3": 19 * 2 * 3 = 114.
		for (int group = 1; group <= 19; group++)
			foreach (string part in new[] { "a", "b" })
				for (int i = 1; i <= 3; i++)
					names.Add(group + part + i);
		UIAtlas atlas = Build.Atlas("Game4 Atlas", names);

		// The puzzle is a 2 by 2 grid 130 apart, and the area fills its lower right corner at (65,
		// 65).
		game.puzzle1 = Build.Sprite("puzzle1", stage.root, atlas, "1b1", -65, 195);
		game.puzzle2 = Build.Sprite("puzzle2", stage.root, atlas, "1b2", 65, 195);
		game.puzzle3 = Build.Sprite("puzzle3", stage.root, atlas, "1b3", -65, 65);
		game.area = Build.Obj("area", stage.root, 65, 65);
		game.answer = Build.Sprite("answer", stage.root, atlas, "1a3", 65, 65);
		// The answer waits, inactive, on the area's spot until the manager shows it.
		game.answer.gameObject.SetActive(false);

		UISprite[] choices = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			string n = (i + 1).ToString();
			choices[i] = Build.Sprite("choice" + n, stage.root, atlas, "1a" + n, -80 + i * 150, -230, 120, 120);
			// Depths 10, 11 and 12 keep each choice on its own depth.
			choices[i].depth = 10 + i;
			// Pressing and releasing send separate messages, so the manager can follow a hold.
			Build.Message(choices[i].gameObject, manager, "Choice" + n + "Pressed", Trigger.OnPressTrue);
			Build.Message(choices[i].gameObject, manager, "Choice" + n + "Released", Trigger.OnPressFalse);
		}
		game.choice1 = choices[0];
		game.choice2 = choices[1];
		game.choice3 = choices[2];

		// While the right piece is shown, this covers the puzzle and the choices (in front of them).
		game.inputBlocker = Build.Obj("inputBlocker", stage.root, 75, 0, -10);
		Build.Box(game.inputBlocker, 490, 640);
		game.inputBlocker.SetActive(false);
	}

	// Sprite names prefix1 .. prefixN.
	static List<string> PictureNames(string prefix, int count)
	{
		List<string> names = new List<string>();
		for (int i = 1; i <= count; i++)
			names.Add(prefix + i);
		return names;
	}

	// A choice: a sprite with a collider, hidden until the manager shows it, sending its button method to the manager.
	static UISprite HiddenChoice(int number, Transform root, UIAtlas atlas, string spriteName, float x, float y, GameObject manager, string method)
	{
		UISprite choice = Build.Sprite("choice" + number, root, atlas, spriteName, x, y, 120, 120);
		Build.Message(choice.gameObject, manager, method);
		choice.gameObject.SetActive(false);
		return choice;
	}

	// A sprite that SpriteAnimation plays through the atlas frames named after the object ("red cap 001" ..).
	static GameObject CapOrKey(string name, Transform root, UIAtlas atlas, float x, float y, float z)
	{
		UISprite sprite = Build.Sprite(name, root, atlas, name + " 001", x, y);
		// Build.Sprite always places at z 0, so the position is set again here with z.
		sprite.transform.localPosition = new Vector3(x, y, z);
		sprite.gameObject.AddComponent<SpriteAnimation>().Prefix = name;
		return sprite.gameObject;
	}
}
