// Scenes 0 and 1 of the build list: the splash and the new main menu with its intro, ads and game machines.
using UnityEngine;

public static class MenuScenes
{
	public static void Splash()
	{
		Build.Cam("Main Camera", 5);
		GameObject splash = Build.Obj("Splash");
		splash.AddComponent<FPSScript>();
		splash.AddComponent<LoadNextLevel>();
	}

	public static void MainMenu()
	{
		Camera cam;
		Transform root = Build.UIRoot(out cam);
		// CameraSettings is given the UI camera itself.
		cam.gameObject.AddComponent<CameraSettings>().OrthoCamera = cam;

		// The manager first: the intro's Awake reads NewMainMenuManager.instance.
		GameObject manager = Build.Obj("MainMenuManager");
		NewMainMenuManager menu = manager.AddComponent<NewMainMenuManager>();
		// The menu music loops, so its 30 s clip repeats.
		Build.Audio(manager, Build.Clip("menu music", 30), true);
		manager.AddComponent<AndroidExit>();

		Build.Obj("BabyAdsManager").AddComponent<BabyAdsManager>();

		// The machines stand round a circle; MenuCircleScript sorts their sprites by distance.
		UIAtlas atlas = Build.Atlas("Menu Atlas", new[] { "background", "stage", "new" });
		GameObject circle = Build.Obj("Circle", root);
		Transform[] machines = new Transform[7];
		for (int i = 0; i < machines.Length; i++)
		{
			// The seven machines lie 2π / 7 apart round the circle.
			float angle = i * Mathf.PI * 2 / machines.Length;
			// x runs -390 .. 390 at a 130 step. z = 200 - 200 cos(angle) puts machine 1 at 0
			// (frontmost) and machines 4 and 5 deepest, near 380.
			GameObject machine = Build.Obj("new game " + (i + 1), circle.transform, -390 + i * 130, -120, 200 - 200 * Mathf.Cos(angle));
			// The collider is what lets UICamera find the machine, so the message can reach the
			// manager.
			Build.Box(machine, 120, 160);
			Build.Message(machine, manager, "OnMachineClicked");
			Build.Sprite("Background", machine.transform, atlas, "background");
			Build.Sprite("Stage", machine.transform, atlas, "stage");
			machines[i] = machine.transform;
		}
		// The badge sits on machine 7. With no size it gets no collider, leaving taps to the
		// machine.
		UISprite badge = Build.Sprite("new", machines[6], atlas, "new", 40, 70);
		badge.gameObject.AddComponent<DisableIfNotNew>();
		circle.AddComponent<MenuCircleScript>().transformsToSort = machines;

		// The black cover that fades away once the menu starts.
		GameObject cover = Build.Obj("Fadeout", root, 0, 0, -50);
		cover.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 1);
		menu.fadeout = cover.AddComponent<MainMenuFadeout>();

		// The intro overlay: the ad picture with its collider and the quit button, under one parent.
		GameObject intro = Build.Obj("Intro", root, 0, 0, -100);
		menu.introOverlay = intro;
		// The quit button's z of -1 puts it in front of the picture, so its collider is hit first
		// where they overlap.
		GameObject quit = Build.Obj("quitButton", intro.transform, 400, 250, -1);
		Build.Box(quit, 80, 80);
		GameObject picture = Build.Obj("AdPicture", intro.transform);
		picture.AddComponent<Renderer>();
		Build.Box(picture, 700, 450);
		picture.AddComponent<IntroSceneManager>().quitButton = quit;
	}
}
