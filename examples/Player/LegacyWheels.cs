// The legacy games with RotateAround wheels: Game3 (three picture wheels) and Game6 (the big wheel with hanging pictures).
using UnityEngine;

public static partial class LegacyScenes
{
	// RotateAround turns a Game3 wheel by the drag's height / 5 radians: with this radius a drag of one radius
	// turns it a quarter, so dragging a wheel to its picture above or below the middle brings that picture to the front.
	const float WheelRadius = 5 * Mathf.PI / 2;

	// Three wheels turning about x, each with pictures on its sides; the side wheels (names with "01" and "03")
	// are right when their picture for this level faces the camera: the wheel turned to 90 degrees.
	public static void Game3()
	{
		Camera cam;
		Game3Manager game = Game<Game3Manager>(out cam);
		game.sfl = Loaders(game, null);
		game._modelManager = Characters(cam);
		game.cam = cam.transform;

		// The pictures' angles follow Game3Manager: childs[0] of wheel 1 and childs[3] of wheel 3 are the right ones.
		game.wheel1Transform = SideWheel("Wheel01", -11, game, cam);
		// Angle 90 of childs[0] matches the wheel's right turn of 90 degrees.
		game.wheel1Childs = Pictures(game.wheel1Transform, new[] { "Plane011", "Plane012", "Plane013", "Plane014" }, new float[] { 90, 0, 270, 180 });
		game.wheel2Transform = Build.Model("Wheel02", null, 0, 1, 0).transform;
		// The middle wheel gets no RotateAround and no collider, so it is never turned by touch.
		game.wheel2Child = Pictures(game.wheel2Transform, new[] { "Plane016" }, new float[] { 180 })[0];
		game.wheel3Transform = SideWheel("Wheel03", 11, game, cam);
		// Here childs[3] carries the 90.
		game.wheel3Childs = Pictures(game.wheel3Transform, new[] { "Plane019", "Plane020", "Plane021", "Plane022" }, new float[] { 0, 180, 270, 90 });
	}

	static Transform SideWheel(string name, float x, Game3Manager game, Camera cam)
	{
		GameObject wheel = Build.Model(name, null, x, 1, 0).gameObject;
		// Width 6 on x; height and depth 2 * WheelRadius, about 15.7, enclose the rim pictures.
		Build.Box(wheel, 6, 2 * WheelRadius, 2 * WheelRadius);
		RotateAround turn = wheel.AddComponent<RotateAround>();
		turn.cam = cam;
		turn.ortho = cam;
		turn.rotateOnTap = true;
		turn.countOnTap = true;
		turn.RotateToDirection = RotateAround.RotateTo.UpAndDown;
		turn.machineOrigin = wheel;
		turn._game3Manager = game;
		return wheel.transform;
	}

	// Pictures on a wheel's rim (no colliders: taps go to the wheel); each faces the camera when the wheel is at its angle about x.
	static Transform[] Pictures(Transform wheel, string[] names, float[] angles)
	{
		Transform[] pictures = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			float a = angles[i] * Mathf.Deg2Rad;
			// Angle 0 puts a picture at (0, 0, -R), facing the camera. Angle 90 puts it at (0, -R,
			// 0), under the axle; turning the wheel by 90 about x brings it to the front.
			pictures[i] = Build.Model(names[i], wheel, 0, -WheelRadius * Mathf.Sin(a), -WheelRadius * Mathf.Cos(a)).transform;
			pictures[i].localEulerAngles = new Vector3(-angles[i], 0, 0);
		}
		return pictures;
	}

	// The big wheel turns about z with pictures p1 .. p6 hanging upright round it; the needle stands on top.
	// The wheel's collider is in front of the pictures: RotateAround takes taps on them (RaycastAll) and drags.
	public static void Game6()
	{
		Camera cam;
		Game6Manager game = Game<Game6Manager>(out cam);
		game.sfl = Loaders(game, null);
		game._modelManager = Characters(cam);

		GameObject wheel = Build.Model("BigWheel", null, 0, 1, 0).gameObject;
		// The 4-deep box reaches z -2. The pictures' colliders at z 0.5 span 0 .. 1, so rays from
		// the camera hit the wheel first.
		Build.Box(wheel, 16, 16, 4);
		game.model = wheel.transform;
		game.niddle = Build.Model("niddle", null, 0, 9.5f, -1).transform;
		// Turned half round about y, the origin measures a drag's angle so that the wheel goes the way the finger goes.
		GameObject origin = Build.Obj("machineOrigin", null, 0, 1, 0);
		origin.transform.localEulerAngles = new Vector3(0, 180, 0);
		RotateAround turn = wheel.AddComponent<RotateAround>();
		turn.cam = cam;
		turn.ortho = cam;
		turn.rotateOnTap = true;
		turn.RotateToDirection = RotateAround.RotateTo.BackAndForward;
		turn.machineOrigin = origin;

		// At the wheel's angle 0 p2 hangs under the needle; Game6Manager turns it to 60 for p1, 120 for p6 ... 300 for p3.
		game.pics = new Transform[6];
		game.modelPictures = new Renderer[6];
		for (int i = 1; i <= 6; i++)
		{
			// i = 2 gives (6 % 6) = 0, which is 90 degrees, on top. i = 3 gives 150, and i = 1
			// gives 390, the same as 30.
			float angle = (90 + 60 * ((i + 4) % 6)) * Mathf.Deg2Rad;
			// Radius 6 about the wheel's centre at y 1 puts p2 at y 7, under the needle at 9.5.
			GameObject picture = Button("p" + i, wheel.transform, 6 * Mathf.Cos(angle), 6 * Mathf.Sin(angle), 3, 3, 0.5f);
			picture.AddComponent<hangUtil>();
			game.pics[i - 1] = picture.transform;
			game.modelPictures[i - 1] = TwoMaterials(picture.GetComponent<Renderer>());
		}
		// The picture to match, framed like the wheel's (its picture is the second material).
		game.match = TwoMaterials(Build.Model("match", null, -13, 5, 0));
		Button("btnMachine", null, 13, -3, 3, 3);
	}

	// A frame and a picture: Game6Manager puts its textures on materials[1].
	static Renderer TwoMaterials(Renderer renderer)
	{
		// Index 0 is the frame and index 1 the picture. Host.Show reads the last one.
		renderer.materials = new[] { new Material(), new Material() };
		return renderer;
	}
}
