// Scenes 9 to 16 of the build list: the legacy generation (OldMainMenu, Game1 .. Game6 with their 3D characters, Ad).
// Cameras look along +Z from z = -10; every tappable object stands at z >= -1 with a box collider.
using UnityEngine;

public static partial class LegacyScenes
{
	// Half the visible height of a game's camera: x runs over -18 .. 18, y over -12 .. 12.
	const float GameView = 12;

	public static void OldMainMenu()
	{
		Camera cam = Build.Cam("Main Camera", 5);
		// The button manager raycasts through this camera, whose ortho size 5 shows y from -5 to
		// 5.
		Build.Obj("ButtonsGUIManager").AddComponent<ButtonsGUIManager>().cam = cam;

		GameObject manager = Build.Obj("MainMenuManager");
		MainMenuManager menu = manager.AddComponent<MainMenuManager>();
		manager.AddComponent<AndroidExit>();
		// The intro voice and the jingle are the scene's own clips; the game's name is loaded when tapped.
		menu.sfl = new[] {
			Loader("intro", manager.transform, Build.Clip("mainmenu intro", 4)),
			Loader("jingle", manager.transform, Build.Clip("mainmenu jingle", 2)),
			Loader("gameName", manager.transform, null),
		};
		Build.Obj("XMLUtil").AddComponent<XMLUtil>();

		// Two rows of game buttons; XMLUtil puts their labels (myButton) from Resources/xmls/langs.xml.
		for (int i = 0; i < 6; i++)
			Button("game" + (i + 1), null, -4.5f + 4.5f * (i % 3), i < 3 ? 1.5f : -1.5f, 3.5f, 2.5f).AddComponent<myButton>();
		GameObject moreApps = Button("moreApps", null, 6, -4, 2.5f, 1.5f);
		moreApps.AddComponent<myButton>();
		// The menu is given the renderer that the button builder added.
		menu.moreApps = moreApps.GetComponent<Renderer>();
	}

	public static void Ad()
	{
		Camera cam = Build.Cam("Main Camera", 5);
		// "tex" holds the ad picture and its quit button; the manager destroys it on leaving.
		GameObject tex = Build.Obj("tex");
		advertisingManager manager = Build.Obj("advertisingManager").AddComponent<advertisingManager>();
		manager.cam = cam;
		manager.tex = tex;
		// The ad is 10 by 7, so it fits inside the 10-unit-high view; the quit button sits at its
		// upper right corner.
		manager.ad = Build.Model("ad", tex.transform, 0, 0, 0, 10, 7);
		Build.Model("quitBtn", tex.transform, 6.5f, 4.2f, 0, 1, 1);
	}

	// The ball machine: the ball shows one of the three pictures below; its four pieces open over it.
	public static void Game1()
	{
		Camera cam;
		Game1Manager game = Game<Game1Manager>(out cam);
		game.sfl = Loaders(game, Build.Clip("game1 instructions", 3));
		game._modelManager = Characters(cam);

		// The machine's "Take 001" plays at speed 5 for 3 s, then stops: long enough not to end before.
		Renderer machine = Build.Model("machine", null, 0, 4, 1);
		Animation animation = machine.gameObject.AddComponent<Animation>();
		// At speed 5, 3 s cover 15 s of the clip, which is under its length of 16.
		animation.AddClip(new AnimationClip { name = "Take 001", length = 16 }, "Take 001");
		game.model = animation;
		game.ball = Build.Model("ball", null, 0, 4, 0);
		game.piece1 = Build.Model("piece1", null, -1.5f, 5.5f, -0.5f).gameObject;
		game.piece2 = Build.Model("piece2", null, 1.5f, 5.5f, -0.5f).gameObject;
		game.piece3 = Build.Model("piece3", null, -1.5f, 2.5f, -0.5f).gameObject;
		game.piece4 = Build.Model("piece4", null, 1.5f, 2.5f, -0.5f).gameObject;
		// The three pictures are 4 wide at x -6, 0 and 6, leaving 2 units between them.
		game.pic1 = Button("pic1", null, -6, -4, 4, 4).GetComponent<Renderer>();
		game.pic2 = Button("pic2", null, 0, -4, 4, 4).GetComponent<Renderer>();
		game.pic3 = Button("pic3", null, 6, -4, 4, 4).GetComponent<Renderer>();
	}

	// Three pins with covers over a row of pictures; the third cover hides the picture to find below.
	public static void Game2()
	{
		Camera cam;
		Game2Manager game = Game<Game2Manager>(out cam);
		game.sfl = Loaders(game, null);
		game._modelManager = Characters(cam);

		game.pin1 = Build.Model("pin1", null, -6, 8, 0).gameObject;
		game.pin2 = Build.Model("pin2", null, 0, 8, 0).gameObject;
		game.pin3 = Build.Model("pin3", null, 6, 8, 0).gameObject;
		game.coverPic1 = Build.Model("coverPic1", null, -6, 3.5f, 0);
		game.coverPic2 = Build.Model("coverPic2", null, 0, 3.5f, 0);
		game.coverPic3 = Build.Model("coverPic3", null, 6, 3.5f, 0);
		// Each cover shares its picture's x and y at z -0.5, just in front of it.
		game.cover1 = Build.Model("cover1", null, -6, 3.5f, -0.5f).gameObject;
		game.cover2 = Build.Model("cover2", null, 0, 3.5f, -0.5f).gameObject;
		game.cover3 = Build.Model("cover3", null, 6, 3.5f, -0.5f).gameObject;
		game.pic1 = Button("pic1", null, -6, -4, 4, 4).GetComponent<Renderer>();
		game.pic2 = Button("pic2", null, 0, -4, 4, 4).GetComponent<Renderer>();
		game.pic3 = Button("pic3", null, 6, -4, 4, 4).GetComponent<Renderer>();
	}

	// A model in four pieces, the fourth missing; three boxes carry the candidate pictures.
	public static void Game4()
	{
		Camera cam;
		Game4Manager game = Game<Game4Manager>(out cam);
		game.sfl = Loaders(game, null);
		game._modelManager = Characters(cam);

		game.modelPiece1 = Build.Model("modelPiece1", null, -2, 6, 0);
		game.modelPiece2 = Build.Model("modelPiece2", null, 2, 6, 0);
		game.modelPiece3 = Build.Model("modelPiece3", null, -2, 2, 0);
		game.modelPiece4 = Build.Model("modelPiece4", null, 2, 2, 0);
		Renderer[] pics = new Renderer[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject box = Button("ChamferBox00" + (i + 1), null, -7 + 7 * i, -4, 5, 5);
			// The box's collider spans z -0.5 .. 0.5, so the picture at -0.6 sits just in front of
			// its face. Having no collider, it leaves taps to the box.
			pics[i] = Build.Model("pic" + (i + 1), box.transform, 0, 0, -0.6f);
		}
		game.pic1 = pics[0];
		game.pic2 = pics[1];
		game.pic3 = pics[2];
	}

	// A flower of six coloured petals "1" .. "6" (each with its point "p1" .. "p6") round the blank picture;
	// the coloured picture lies over it, transparent until the right petal is tapped.
	public static void Game5()
	{
		Camera cam;
		Game5Manager game = Game<Game5Manager>(out cam);
		game.sfl = Loaders(game, null);
		game._modelManager = Characters(cam);

		GameObject flower = Build.Obj("flower", null, 0, 2, 0);
		Color[] colors = { new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 0.92f, 0.016f), new Color(0, 0.8f, 0), new Color(0, 0, 1), new Color(0.6f, 0, 0.8f) };
		for (int i = 1; i <= 6; i++)
		{
			// Petal 6 stands on top, the others round it 60 degrees apart.
			float angle = (90 + (6 - i) * 60) * Mathf.Deg2Rad;
			GameObject petal = Button(i.ToString(), flower.transform, 5 * Mathf.Cos(angle), 5 * Mathf.Sin(angle), 3, 3);
			petal.GetComponent<Renderer>().material.color = colors[i - 1];
			// The point is the petal's centre (local origin).
			Build.Obj("p" + i, petal.transform);
		}
		game.model = flower.transform;
		game.modelPicture = Build.Model("modelPicture", null, 0, 2, -0.5f);
		// At -0.6 the right picture lies in front of the blank one at -0.5. Alpha 0 hides it.
		game.rightPicture = Build.Model("rightPicture", null, 0, 2, -0.6f);
		game.rightPicture.material.color = new Color(1, 1, 1, 0);
	}

	// ----- what the games share -----

	// The camera, ButtonsGUIManager and the game's manager on "sceneManager" (made first: the wheels read it) with AndroidBack.
	static T Game<T>(out Camera cam) where T : MonoBehaviour
	{
		// Ortho size 12 gives y -12 .. 12; the 3:2 screen that the x range -18 .. 18 assumes makes
		// x -18 .. 18.
		cam = Build.Cam("Main Camera", GameView);
		GameObject scene = Build.Obj("sceneManager");
		T manager = scene.AddComponent<T>();
		scene.AddComponent<AndroidBack>();
		Build.Obj("ButtonsGUIManager").AddComponent<ButtonsGUIManager>().cam = cam;
		return manager;
	}

	// The manager's two sound loaders: instructions (with the scene's own clip, if any) and feedback.
	static soundEffectLoader[] Loaders(MonoBehaviour manager, AudioClip instructions)
	{
		// Instructions come first, then feedback.
		return new[] { Loader("instructions", manager.transform, instructions), Loader("feedback", manager.transform, null) };
	}

	static soundEffectLoader Loader(string name, Transform parent, AudioClip clip)
	{
		GameObject go = Build.Obj(name, parent);
		Build.Audio(go, clip);
		return go.AddComponent<soundEffectLoader>();
	}

	// A legacy button: a renderer with a box collider and GUIButton.
	static GameObject Button(string name, Transform parent, float x, float y, float width, float height, float z = 0)
	{
		// The collider is 1 deep by default, so a button at z 0 spans z -0.5 .. 0.5.
		GameObject go = Build.Model(name, parent, x, y, z, width, height).gameObject;
		go.AddComponent<GUIButton>();
		return go;
	}

	// ModelsManager with the characters (under "Models") and the zeppelin that flies them back to the menu.
	static ModelsManager Characters(Camera cam)
	{
		ModelsManager models = Build.Obj("ModelsManager").AddComponent<ModelsManager>();
		models.cam = cam;
		models.Models = Build.Obj("Models");
		// Characters are 4 high at y -9.5, spanning -11.5 .. -7.5, inside the view's bottom at
		// -12.
		Character("hippo", models.Models.transform, -15, -9.5f);
		Character("girl", models.Models.transform, 12, -9.5f);
		Character("dog", models.Models.transform, 15.5f, -9.5f);
		// The zeppelin starts in the upper left. Its target's z of -1 puts it in front of the
		// pictures at 0.
		models.zepplin = Button("zepplin", null, -16, 10.5f, 3, 2);
		models.zepplinTarget = Build.Obj("zepplinTarget", null, 0, 2, -1);
		return models;
	}

	static void Character(string name, Transform parent, float x, float y)
	{
		GameObject go = Build.Model(name, parent, x, y, 0, 3, 4).gameObject;
		Animation animation = go.AddComponent<Animation>();
		string[] states = { "idle", "success", "fail", "random1", "random2", "random3" };
		// Lengths pair with states by index, so the two arrays must keep the same length and
		// order.
		float[] lengths = { 2, 2.5f, 2, 1.5f, 2, 2.5f };
		for (int i = 0; i < states.Length; i++)
			animation.AddClip(new AnimationClip { name = states[i], length = lengths[i] }, states[i]);
		go.AddComponent<ModelBehaviour>();
	}
}
