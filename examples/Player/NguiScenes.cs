// Scenes 2-8 of the build list, the NGUI games: what every game scene holds (camera, manager, music, characters, zeppelin).
using System.Collections.Generic;
using UnityEngine;

public static partial class NguiScenes
{
	// The objects every NGUI game scene has, for the game's own builder to wire into its manager.
	public class Stage<T> where T : MonoBehaviour
	{
		public Transform root;
		public Camera cam;
		public T manager;
		public AudioSource music, sfx;
		public UISprite hippo, girl, dog, zeppelin;
	}

	static readonly string[] characterAnimations =
	{
		"hippo idle", "hippo hands", "hippo no", "girl idle", "girl hands", "girl no", "dog idle", "dig hands", "dog no", "zeppelin"
	};

	public static Stage<T> Common<T>(string managerName) where T : MonoBehaviour
	{
		Stage<T> stage = new Stage<T>();
		stage.root = Build.UIRoot(out stage.cam);
		stage.cam.gameObject.AddComponent<AspectRatioFixer>();
		stage.cam.gameObject.AddComponent<CameraSettings>().OrthoCamera = stage.cam;

		GameObject manager = Build.Obj(managerName);
		stage.manager = manager.AddComponent<T>();
		Build.Audio(manager);
		manager.AddComponent<AndroidBack>();
		stage.music = Build.Audio(Build.Obj("Theme Music"), Build.Clip("theme music", 30), true);
		stage.sfx = Build.Audio(Build.Obj("SFX Player"));

		List<string> frames = new List<string>();
		foreach (string prefix in characterAnimations)
			frames.AddRange(Build.Frames(prefix, 6));
		UIAtlas characters = Build.Atlas("Characters Atlas", frames);
		stage.hippo = Build.Animated("hippo", stage.root, characters, "hippo idle", -380, -220, 150, 150);
		stage.girl = Build.Animated("girl", stage.root, characters, "girl idle", -230, -220, 120, 150);
		stage.dog = Build.Animated("dog", stage.root, characters, "dog idle", 380, -220, 120, 120);
		foreach (UISprite character in new[] { stage.hippo, stage.girl, stage.dog })
			Build.Message(character.gameObject, manager, "OnHippoClicked");
		stage.zeppelin = Build.Animated("zeppelin", stage.root, characters, "zeppelin", 380, 250, 160, 90);
		stage.zeppelin.gameObject.AddComponent<ZeppelinManager>();
		Build.Message(stage.zeppelin.gameObject, manager, "ZeppelinButton");
		stage.music.Play();

		// Every game's manager has these fields under the same names; a scene file wires them by name too.
		foreach (KeyValuePair<string, object> field in new Dictionary<string, object> {
			{ "hippoSprite", stage.hippo }, { "girlSprite", stage.girl }, { "dogSprite", stage.dog }, { "zepplinSprite", stage.zeppelin },
			{ "sfxPlayer", stage.sfx }, { "themeMusicPlayer", stage.music } })
			typeof(T).GetField(field.Key).SetValue(stage.manager, field.Value);
		return stage;
	}
}
