// Scenes 6-8 of the build list, NGUI games 5 to 7: the colour wheel, the picture wheel and the word machine.
using System.Collections.Generic;
using UnityEngine;

public static partial class NguiScenes
{
	// Game 5: a picture in white; the colour wheel turns the tapped colour to the picture and the colour fades into it.
	// Picture sprites are "<n><c>" (coloured) and "<n><c>w" (white): c is r(ed), h (gray), g(reen), o(range), p(urple), y(ellow).
	public static void Game5()
	{
		Stage<Game5SceneManager> stage = Common<Game5SceneManager>("GameManager");
		Game5SceneManager game = stage.manager;
		game.colorGameOpenSound = Build.Clip("color game open", 3);
		game.wrongSound = Build.Clip("color wheel turn", 1);
		game.rightSound = Build.Clip("color right", 2);

		// Images 1..24 but 9 (the manager skips it), each with one colour.
		List<string> pictureNames = new List<string>();
		for (int n = 1; n <= 24; n++)
		{
			if (n == 9)
				continue;
			string name = n.ToString() + "rhgopy"[(n - 1) % 6];
			pictureNames.Add(name);
			pictureNames.Add(name + "w");
		}
		UIAtlas pictures = Build.Atlas("Game5 Pictures Atlas", pictureNames);
		game.picture = Build.Sprite("Picture", stage.root, pictures, "1r", 0, 190);
		game.whitePicture = Build.Sprite("WhitePicture", stage.root, pictures, "1rw", 0, 190);
		game.whitePicture.transform.localPosition = new Vector3(0, 190, -1);

		// The wheel: at z = the colour's angle, that colour's part is at the top, under the picture.
		string[] colors = { "red", "gray", "purple", "orange", "green", "yellow" };
		float[] angles = { 180, 0, 60, 120, 240, 300 };
		string[] methods = { "RedButton", "GrayButton", "PurpleButton", "OrangeButton", "GreenButton", "YellowButton" };
		List<string> wheelNames = new List<string> { "wheel", "wheel pointer" };
		foreach (string color in colors)
		{
			wheelNames.Add("wheel " + color);
			wheelNames.Add("button " + color);
		}
		UIAtlas atlas = Build.Atlas("Game5 Atlas", wheelNames);
		UISprite wheel = Build.Sprite("ColorWheel", stage.root, atlas, "wheel", 0, -40);
		game.wheel = wheel.transform;
		Build.Sprite("WheelPointer", stage.root, atlas, "wheel pointer", 0, 85);
		UISprite[] parts = new UISprite[colors.Length];
		for (int i = 0; i < colors.Length; i++)
		{
			float rad = (90 - angles[i]) * Mathf.Deg2Rad;
			parts[i] = Build.Sprite("Wheel " + colors[i], wheel.transform, atlas, "wheel " + colors[i], 100 * Mathf.Cos(rad), 100 * Mathf.Sin(rad));
			// The paint pots beside the wheel, named by colour: red, gray, purple on the left; orange, green, yellow on the right.
			int column = i < 3 ? -1 : 1;
			UISprite button = Build.Sprite(colors[i], stage.root, atlas, "button " + colors[i], 330 * column, 150 - 90 * (i % 3), 80, 80);
			Build.Message(button.gameObject, game.gameObject, methods[i]);
		}
		game.red = parts[0];
		game.gray = parts[1];
		game.purple = parts[2];
		game.orange = parts[3];
		game.green = parts[4];
		game.yellow = parts[5];
	}

	// Game 6: a wheel of six pictures; the one that matches the big picture must be turned (or tapped) to the top.
	// The matching picture is always Pic1 (items[0], texture "game6/<group>/2"): the wheel's snap angle 180 brings it up.
	public static void Game6()
	{
		Stage<Game6SceneManager> stage = Common<Game6SceneManager>("GameManager");
		Game6SceneManager game = stage.manager;
		game.wheelSpin = Build.Clip("wheel spin", 0.6f);
		game.rightSound = Build.Clip("picture right", 2);
		game.wrongSound = Build.Clip("picture wrong", 1.5f);
		game.appearSound = Build.Clip("picture appear", 1);
		game.wheelCamera = stage.cam;

		const int wheelLayer = 8;
		const float radius = 150;
		game.wheelLayer = 1 << wheelLayer;
		// The wheel model is turned round Y (angles (0, 180, z)); the touch raycast finds its collider by the name "Wheel".
		GameObject wheel = Build.Model("Wheel", stage.root, 0, -10, 0, 2 * radius + 80, 2 * radius + 80).gameObject;
		wheel.layer = wheelLayer;
		wheel.transform.localEulerAngles = new Vector3(0, 180, 0);
		game.wheel = wheel;

		// Pic i sits where the wheel angle of its button brings it to the top: local angle 90 - that angle (the Y turn mirrors it).
		float[] snapAngles = { 180, 120, 60, 0, 300, 240 };
		game.items = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			float rad = (90 - snapAngles[i]) * Mathf.Deg2Rad;
			// Local z 20 is in front of the wheel once turned round Y.
			GameObject pic = Build.Obj("Pic" + (i + 1), wheel.transform, radius * Mathf.Cos(rad), radius * Mathf.Sin(rad), 20);
			Build.Box(pic, 100, 100);
			Build.Message(pic, game.gameObject, "Pic" + (i + 1) + "Button");
			pic.AddComponent<ForceRotationEveryUpdate>();
			// The picture itself; the manager names it by its index when it changes pictures.
			game.items[i] = Build.Model(i.ToString(), pic.transform, 0, 0, 0).gameObject;
		}

		// The frame at the top of the wheel where the matching picture has to go, and the picture to match.
		UIAtlas atlas = Build.Atlas("Game6 Atlas", new[] { "area" }, Build.Frames("flipper", 8));
		game.area = Build.Sprite("Area", stage.root, atlas, "area", 0, radius - 10).gameObject;
		game.area.transform.localPosition = new Vector3(0, radius - 10, 1);
		game.match = Build.Model("Match", stage.root, -300, 170, 0).gameObject;
		UISprite flipper = Build.Sprite("Flipper", stage.root, atlas, "flipper 001", -300, 170);
		flipper.transform.localPosition = new Vector3(-300, 170, 1);
		game.flipper = flipper.gameObject.AddComponent<SpriteAnimation>();
		game.flipper.Prefix = "flipper";

		// A full-screen blocker, off while the game takes input.
		game.inputBlocker = Build.Obj("InputBlocker", stage.root, 0, 0, -20);
		Build.Box(game.inputBlocker, 960, 640);
		game.inputBlocker.SetActive(false);
	}

	// Game 7: the sound button says a word; the child taps its picture among four (textures "game7/choices/<n>").
	// The right choice is the texture named after the round's group: the n-th of the 26 numbers the manager logs at Awake.
	public static void Game7()
	{
		Stage<Game7SceneManager> stage = Common<Game7SceneManager>("GameManager");
		Game7SceneManager game = stage.manager;
		game.rightSound = Build.Clip("machine right", 1.5f);
		game.wrongSound = Build.Clip("machine wrong", 1);
		game.gameOpenSound = Build.Clip("machine game open", 2.5f);
		game.charactersCorrect = Build.Clip("characters correct", 2);
		game.appearSound = Build.Clip("machine appear", 1);
		game.rightSound2 = Build.Clip("machine right 2", 1.5f);

		UIAtlas atlas = Build.Atlas("Game7 Atlas", new[] { "choice on" }, Build.Frames("machine", 10));
		UISprite machine = Build.Sprite("Machine", stage.root, atlas, "machine 001", 0, 170);
		game.machineAnimation = machine.gameObject.AddComponent<SpriteAnimation>();
		game.machineAnimation.Prefix = "machine";

		game.playButtonTextureOn = new Texture2D(128, 128) { name = "play button on" };
		game.playButtonTextureOff = new Texture2D(128, 128) { name = "play button off" };
		game.playButtonTextureObject = Game7Texture("PlaySoundButton", stage.root, 0, 170, 120, game.gameObject, "PlaySoundButton");
		game.playButtonTextureObject.transform.localPosition = new Vector3(0, 170, -1);
		game.playButtonTextureObject.material.mainTexture = game.playButtonTextureOff;

		game.choiceTextures = new UITexture[4];
		for (int i = 0; i < 4; i++)
			game.choiceTextures[i] = Game7Texture("Choice" + (i + 1), stage.root, -270 + 180 * i, -40, 150, game.gameObject, "Choice" + (i + 1) + "Button");
		// The highlight the manager puts behind the tapped choice.
		game.choiceOnObject = Build.Sprite("ChoiceOn", stage.root, atlas, "choice on", 0, -40).gameObject;
		game.choiceOnObject.SetActive(false);
	}

	// A UITexture button with its own material.
	static UITexture Game7Texture(string name, Transform parent, float x, float y, float size, GameObject target, string functionName)
	{
		GameObject go = Build.Obj(name, parent, x, y);
		UITexture texture = go.AddComponent<UITexture>();
		texture.material = new Material { name = name };
		Build.Box(go, size, size);
		Build.Message(go, target, functionName);
		return texture;
	}
}
