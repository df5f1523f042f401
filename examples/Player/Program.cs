// The host's part: starts the game at a scene and reads typed commands from standard input.
// Settings: GAMES_PREFS (PlayerPrefs file), GAMES_SEED (Random seed), http_proxy (the ads feed; turns the network on).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		SceneList.Register();
		if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		string scene = args.Length > 0 ? string.Join(" ", args) : "0";
		int index;
		if (int.TryParse(scene, out index))
			Engine.LoadScene(index);
		else
			Engine.LoadScene(scene);
		if (Application.loadedLevel < 0)
			return 1;
		Engine.Step();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			if (!Host.Execute(line))
				break;
		return 0;
	}
}
