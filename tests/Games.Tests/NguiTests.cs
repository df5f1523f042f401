/*
 * Each test loads one game scene, reads sprite or texture names to find the right choice, makes a
 * wrong move and waits for both characters' sad animation, then makes the right move and checks
 * for the happy animation or a changed picture, ending with a trace free of error lines. Choice
 * picks the first matching choiceN, and Shows steps frames until an animation appears.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The seven NGUI games through the Player's scene list: a right answer starts the next round, a wrong one is answered sad.
public class NguiTests
{
	static string Sprite(string name)
	{
		return Play.Find<UISprite>(name).spriteName;
	}

	static string Texture(string name)
	{
		return Play.Find<UITexture>(name).material.mainTexture.name;
	}

	// Runs frames until the characters show the animation (sad: "no", happy: "hands"), for at most some seconds.
	static void Shows(string animation, float seconds)
	{
		// The check runs before the first Step, so an animation that is already showing passes at
		// once; each later pass steps one frame and adds Engine.FrameTime to t.
		for (float t = 0; t < seconds; t += Engine.FrameTime, Engine.Step())
			if (Sprite("hippo").StartsWith("hippo " + animation) && Sprite("girl").StartsWith("girl " + animation))
				return;
		Assert.Fail("the characters did not show '" + animation + "'");
	}

	static void Sad()
	{
		Shows("no", 3);
	}

	static void Happy()
	{
		Shows("hands", 3);
	}

	static string Choice(int count, System.Func<string, bool> right)
	{
		// Tries choice1 to choiceN in order, so the lowest matching number wins; First throws
		// InvalidOperationException when no name matches.
		return Enumerable.Range(1, count).Select(i => "choice" + i).First(name => right(name));
	}

	[Fact]
	public void Game1WrongOpensTheMachineAStateRightStartsTheNextRound()
	{
		Play.Start("new game 1");
		Play.Do("wait 5");
		string picture = Sprite("picture");
		string right = Choice(3, c => Sprite(c) == picture), wrong = Choice(3, c => Sprite(c) != picture);
		Assert.StartsWith("first", Sprite("machine"));
		Play.Do("tap " + wrong);
		Sad();
		// The wrong tap should move the machine sprite from a name starting "first" to one
		// starting "second".
		Play.Do("wait 1.3");
		Assert.StartsWith("second", Sprite("machine"));
		Play.Do("wait 2", "tap " + right);
		Happy();
		Play.Do("wait 8");
		Assert.NotEqual(picture, Sprite("picture"));
		Play.NoErrors();
	}

	[Fact]
	public void Game2RightChoiceOpensTheYellowCapAndANewRoundStarts()
	{
		Play.Start("new game 2");
		Play.Do("wait 6");
		string shown = Sprite("display3");
		string right = Choice(3, c => Sprite(c) == shown), wrong = Choice(3, c => Sprite(c) != shown);
		Play.Do("tap " + wrong);
		Sad();
		Play.Do("wait 4", "tap " + right);
		Happy();
		Play.Do("wait 0.5");
		Assert.NotEqual("yellow cap 001", Sprite("yellow cap"));
		Play.Do("wait 10");
		Assert.NotEqual(shown, Sprite("display3"));
		Play.NoErrors();
	}

	// The drag marker that turns the wheel from where it rests to its right picture.
	static string Turn(string wheel, bool right)
	{
		float x = Play.Find<Transform>(wheel).eulerAngles.x;
		// Near 68 degrees the right turn is -90, near 17 it is -180, and otherwise it is +90; the
		// wrong marker is -90 when the right one is -180 and +180 otherwise, so at 68 the right
		// marker is "wheel3 -90" and the wrong one "wheel3 +180".
		string toRight = Mathf.Abs(x - 68) < 1 ? "-90" : Mathf.Abs(x - 17) < 1 ? "-180" : "+90";
		return wheel.ToLower() + " " + (right ? toRight : toRight == "-180" ? "-90" : "+180");
	}

	[Fact]
	public void Game3BothWheelsRightFinishTheRoundAndAWrongOneIsSad()
	{
		Play.Start("new game 3");
		Play.Do("wait 4.5", "drag Wheel3 " + Turn("Wheel3", false));
		Sad();
		// Wheel1 let go a little past zero snaps back to the right picture at 340.
		Play.Find<Transform>("Wheel1").localEulerAngles = new Vector3(88, 0, 0);
		Play.Do("wait 2", "drag Wheel1 wheel1 -90", "wait 2", "drag Wheel3 " + Turn("Wheel3", true), "wait 0.5");
		Assert.True(Play.Traced("[log] Both wheels are correct"));
		Play.NoErrors();
	}

	[Fact]
	public void Game4TheMatchingPieceDraggedIntoThePuzzleCompletesIt()
	{
		Play.Start("new game 4");
		Play.Do("wait 1");
		// The right piece's sprite name ends in a3; that full name is kept as group to check the
		// answer slot and, later, that the piece was replaced.
		string right = Choice(3, c => Sprite(c).EndsWith("a3")), wrong = Choice(3, c => !Sprite(c).EndsWith("a3"));
		string group = Sprite(right);
		Play.Do("drag " + wrong + " area");
		Sad();
		Play.Do("wait 2", "drag " + right + " area", "wait 0.3");
		Assert.Equal(group, Sprite("answer"));
		Play.Do("wait 3");
		Assert.NotEqual(group, Sprite(right));
		Play.NoErrors();
	}

	[Fact]
	public void Game5TheColourOfThePictureTurnsTheWheelAndTheNextPictureComes()
	{
		Play.Start("new game 5");
		Play.Do("wait 5");
		string picture = Sprite("Picture");
		string[] buttons = { "red", "gray", "green", "orange", "purple", "yellow" };
		// The picture name's last character is looked up in the letter string, and its index picks
		// the button at the same position, e.g. a name ending in g gives index 2, green; a
		// character not in the string gives -1 and the indexing throws.
		string right = buttons["rhgopy".IndexOf(picture[picture.Length - 1])];
		Play.Do("tap " + buttons.First(b => b != right));
		Sad();
		Play.Do("wait 3", "tap " + right, "wait 9.2");
		Assert.NotEqual(picture, Sprite("Picture"));
		Play.NoErrors();
	}

	[Fact]
	public void Game6PicturesStayUprightWhileTheWheelTurnsToTheMatch()
	{
		Play.Start("new game 6");
		Vector3 start = Play.Find<Transform>("Wheel").eulerAngles;
		Play.Do("wait 1", "tap Pic2");
		Sad();
		Assert.NotEqual(start, Play.Find<Transform>("Wheel").eulerAngles);
		// The wheel must have turned, yet each of Pic1 to Pic6 must keep a zero world rotation.
		for (int i = 1; i <= 6; i++)
			Assert.Equal(Vector3.zero, Play.Find<Transform>("Pic" + i).eulerAngles);
		Play.Do("wait 0.5", "drag Pic1 Area");
		Happy();
		Assert.True(Play.Traced("[log] Correct"));
		Play.NoErrors();
	}

	[Fact]
	public void Game7ThePictureOfTheWordIsRightAndAnotherIsSad()
	{
		Play.Start("new game 7");
		Play.Do("wait 5");
		MonoBehaviour manager = GameObject.Find("GameManager").GetComponent<Game7SceneManager>();
		// Reads the private _currGroup field by reflection to learn the round's group number; if
		// the field is renamed, GetField returns null and this line throws.
		int group = (int)typeof(Game7SceneManager).GetField("_currGroup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
		string[] choices = { "Choice1", "Choice2", "Choice3", "Choice4" };
		string right = choices.First(c => Texture(c) == group.ToString());
		// Clearing the trace first ensures the sound line checked next comes from this tap.
		Play.Trace.Clear();
		Play.Do("tap PlaySoundButton");
		Assert.True(Play.Traced("[sound] " + group));
		Assert.Equal("play button on", Texture("PlaySoundButton"));
		Play.Do("wait 0.6");
		Assert.Equal("play button off", Texture("PlaySoundButton"));
		Play.Do("tap " + choices.First(c => c != right));
		Sad();
		Play.Do("wait 1", "tap " + right, "wait 8.1");
		Assert.NotEqual(group.ToString(), Texture(right));
		Play.NoErrors();
	}

	[Fact]
	public void TheZeppelinFliesBackToTheMainMenu()
	{
		Play.Start("new game 3");
		Play.Do("wait 2", "tap zeppelin", "wait 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
