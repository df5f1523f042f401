// The Player's build list, as Unity's build settings would hold it: each scene's name and the code that builds it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneList
{
	public static void Register()
	{
		Engine.Scenes.Clear();
		Add("Splash", MenuScenes.Splash);
		Add("MainMenu", MenuScenes.MainMenu);
		Add("new game 1", null);
		Add("new game 2", null);
		Add("new game 3", null);
		Add("new game 4", null);
		Add("new game 5", null);
		Add("new game 6", null);
		Add("new game 7", null);
		Add("OldMainMenu", LegacyScenes.OldMainMenu);
		Add("Game1", LegacyScenes.Game1);
		Add("Game2", LegacyScenes.Game2);
		Add("Game3", LegacyScenes.Game3);
		Add("Game4", LegacyScenes.Game4);
		Add("Game5", LegacyScenes.Game5);
		Add("Game6", LegacyScenes.Game6);
		Add("Ad", LegacyScenes.Ad);
	}

	static void Add(string name, Action build)
	{
		Engine.Scenes.Add(new KeyValuePair<string, Action>(name, build));
	}
}
