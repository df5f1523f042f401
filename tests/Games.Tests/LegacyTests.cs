/*
 * Plays the legacy scenes end to end. Each test loads a scene through Start, waits out its opening
 * with Play.Do and reads the right answer from the scene manager by reflection. It then taps a
 * wrong choice and the right one, and checks the success and failure counts, the objects and the
 * static level counters.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The legacy generation through the Player's scene list: its menu, Game1 .. Game6 and the ad screen.
public class LegacyTests
{
	/// <summary>
	/// Per-instance counters; xUnit builds a new instance for each test, so they start at zero
	/// every time.
	/// </summary>
	int successes, failures;

	// Starts a legacy scene with the game's level already in PlayerPrefs, counting the characters' answers.
	void Start(string scene, string levelKey = null, int level = 1)
	{
		// The level goes into PlayerPrefs before LoadScene so the scene finds it when it starts;
		// the handlers are added afterwards, then one Step runs.
		Play.Fresh();
		if (levelKey != null)
			PlayerPrefs.SetInt(levelKey, level);
		Engine.LoadScene(scene);
		ModelsManager.OnModelSuccess += () => successes++;
		ModelsManager.OnModelFailure += () => failures++;
		Engine.Step();
	}

	static int Field(string name)
	{
		// Reads an int field, public or private, from the first MonoBehaviour on sceneManager; if
		// the name is absent, GetField returns null and the read throws.
		MonoBehaviour manager = GameObject.Find("sceneManager").GetComponents<MonoBehaviour>()[0];
		return (int)manager.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(manager);
	}

	static string Other(int right)
	{
		// A wrong pick among three: 1 gives 2, 2 gives 3, 3 gives 1.
		return (right % 3 + 1).ToString();
	}

	[Fact]
	public void TheMenuShowsItsLabelsAndAGameButtonLoadsTheGame()
	{
		Start("OldMainMenu");
		Play.Do("wait 1");
		Assert.Equal("Magic Ball", Play.Find<myButton>("game1").text);
		Play.Do("tap game3", "wait 0.5");
		Assert.Equal("Game3", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void Game1RightPictureOpensTheBallAndAWrongOneTheNextPiece()
	{
		Start("Game1");
		Play.Do("wait 4");
		int right = Field("choise");
		Vector3 piece3 = GameObject.Find("piece3").transform.eulerAngles;
		// A wrong picture counts one failure and must leave piece3 as it was; the right one counts
		// a success and turns it.
		Play.Do("tap pic" + Other(right), "wait 1.2");
		Assert.Equal(1, failures);
		Assert.Equal(piece3, GameObject.Find("piece3").transform.eulerAngles);
		Play.Do("tap pic" + right, "wait 1.2");
		Assert.Equal(1, successes);
		Assert.NotEqual(piece3, GameObject.Find("piece3").transform.eulerAngles);
		Play.NoErrors();
	}

	[Fact]
	public void Game2RightPictureRaisesTheLevelAndTheLevelWrapsAfter18()
	{
		// Starting at level 18, one right answer should bring game2Levels back to 1.
		Start("Game2", "game2", 18);
		Play.Do("wait 4");
		int right = Field("whereToPress");
		Play.Do("tap pic" + Other(right), "wait 0.5");
		Assert.Equal(1, failures);
		Play.Do("tap pic" + right, "wait 3");
		Assert.Equal(1, successes);
		Assert.Equal(1, staticsManager.game2Levels);
		Play.NoErrors();
	}

	[Fact]
	public void Game3BothWheelsRightRaiseTheLevel()
	{
		Start("Game3");
		// The test needs at least one failure along the way and the level to reach 2.
		Play.Do("wait 1.5", "drag Wheel01 Plane011", "drag Wheel03 Plane021", "tap Wheel03", "wait 1.2", "tap Wheel03", "wait 4");
		Assert.True(failures >= 1);
		Assert.Equal(2, staticsManager.game3Levels);
		Play.NoErrors();
	}

	[Fact]
	public void Game4TheMissingPieceCompletesTheModelAndTheLevelWrapsAfter19()
	{
		Start("Game4", "game4", 19);
		Play.Do("wait 1");
		int right = Field("choise");
		// From level 19 the right box should wrap game4Levels to 1.
		Play.Do("tap ChamferBox00" + Other(right), "wait 0.5");
		Assert.Equal(1, failures);
		Play.Do("tap ChamferBox00" + right, "wait 0.5");
		Assert.Equal(1, staticsManager.game4Levels);
		Play.NoErrors();
	}

	[Fact]
	public void Game5ThePetalOfThePicturesColourTurnsUpAndAnotherFails()
	{
		Start("Game5");
		Play.Do("wait 2.5");
		int right = Field("choise");
		// Six petals here, so right % 6 + 1 picks another: 6 gives 1, 2 gives 3.
		Play.Do("tap " + (right % 6 + 1), "wait 3.2");
		Assert.Equal(1, failures);
		Play.Do("tap " + right, "wait 3.2");
		Assert.Equal(1, successes);
		Vector3 petal = GameObject.Find(right.ToString()).transform.Find("p" + right).position;
		Assert.True(petal.y > GameObject.Find("flower").transform.position.y);
		Play.NoErrors();
	}

	[Fact]
	public void Game6TurningTheWheelToTheMatchWinsAndThePicturesHangUpright()
	{
		// Each level's picture to match: a blank picture in a Resources folder of the test's own.
		string before = Engine.ResourcesPath;
		// Both levels get a copy of one picture; overwrite is on, so a rerun finds the files
		// already there.
		string resources = Path.Combine(Path.GetTempPath(), "games-tests-game6");
		foreach (string level in new[] { "1", "2" })
		{
			Directory.CreateDirectory(Path.Combine(resources, "pics", "game6", level));
			File.Copy(Path.Combine(before, "game7", "choices", "1.png"), Path.Combine(resources, "pics", "game6", level, "1.png"), true);
		}
		Engine.ResourcesPath = resources;
		try
		{
			Start("Game6");
			// The machine button waits for the instructions like the pictures do.
			Play.Do("tap btnMachine", "wait 3");
			Assert.Equal(0, successes + failures);
			int right = Field("choise");
			// A wrong picture turns BigWheel, but p1 to p6 must all keep zero Euler angles.
			Play.Do("tap p" + (right % 6 + 1), "wait 2");
			Assert.Equal(1, failures);
			Assert.NotEqual(Vector3.zero, GameObject.Find("BigWheel").transform.eulerAngles);
			for (int i = 1; i <= 6; i++)
				Assert.Equal(Vector3.zero, GameObject.Find("p" + i).transform.eulerAngles);
			Play.Do("drag p" + right + " niddle", "wait 3");
			Assert.Equal(1, successes);
			Assert.Equal(2, staticsManager.game6Levels);
			// At level 2, the match's second material must hold the very object Resources.Load
			// gives for level 2's picture.
			Assert.Same(Resources.Load("pics/game6/2/1"), Play.Find<Renderer>("match").materials[1].mainTexture);
			Play.NoErrors();
		}
		finally
		{
			Engine.ResourcesPath = before;
		}
	}

	[Fact]
	public void TheZeppelinFliesBackToTheMainMenu()
	{
		Start("Game5");
		Play.Do("wait 3", "tap zepplin", "wait 3.6");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ATappedCharacterPlaysARandomAnimation()
	{
		Start("Game4");
		Play.Do("wait 1", "tap girl");
		Animation girl = Play.Find<Animation>("girl");
		// The pick is random, so any of the three clips passes, while the hippo keeps playing
		// idle.
		Assert.True(girl.IsPlaying("random1") || girl.IsPlaying("random2") || girl.IsPlaying("random3"));
		Assert.True(Play.Find<Animation>("hippo").IsPlaying("idle"));
	}

	[Fact]
	public void TheAdOpensItsLinkAndEndsAfterFiveSeconds()
	{
		Start("Ad");
		Play.Do("tap ad");
		Assert.True(Play.Traced("[url] " + staticsManager.AdUrl));
		// At 4.5 seconds the ad is still up; by 5.1 it has moved on.
		Play.Do("wait 4.5");
		Assert.Equal("Ad", Application.loadedLevelName);
		Play.Do("wait 0.6");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
