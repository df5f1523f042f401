/*
 * Runs the splash and the main menu through Play and Engine. Online tests are answered by a local
 * AdsServer that serves XML files from a temporary feed folder, reached through the process-wide
 * HttpClient proxy.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The splash, the main menu, its intro and the ads feed, through the Player's scene list.
public class MenuTests
{
	static readonly string feed = Path.Combine(Path.GetTempPath(), "games-tests-feed");
	static readonly AdsServer server = StartServer();

	/// <summary>
	/// The proxy must be set before WWW makes its shared HttpClient, which it does only once; port
	/// 0 is passed and the port in use is read back.
	/// </summary>
	static AdsServer StartServer()
	{
		Directory.CreateDirectory(Path.Combine(feed, "HipaHeyApp"));
		AdsServer started = AdsServer.Start(feed, 0);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + started.Port);
		return started;
	}

	/// <summary>
	/// The feed files are shared by every test in the class, and each online test rewrites them
	/// before its scene starts.
	/// </summary>
	static void Feed(string screenAds, string innerAds)
	{
		File.WriteAllText(Path.Combine(feed, "HipaHeyApp", "AdsInnerAndroidGoogle.xml"), screenAds);
		File.WriteAllText(Path.Combine(feed, "HipaHeyApp", "AdsAndroidGoogle.xml"), innerAds);
	}

	const string OneAd = "<Ads><Ad><Image>https://www.ads-host.example/ad1.png</Image><URL>http://apps.example/one</URL></Ad></Ads>";

	[Fact]
	public void TheSplashGoesOnToTheMenu()
	{
		Play.Start("Splash");
		Engine.Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void OfflineTheMenuOpensWithoutAdsAndAMachineLoadsItsGame()
	{
		Play.Start("MainMenu");
		Engine.Run(1);
		Assert.True(Play.Traced("[movie] splash.mp4"));
		Assert.Null(GameObject.Find("Intro"));
		Assert.True(Play.Traced("[sound] menu music"));
		Play.Do("tap new game 3", "wait 0.1");
		Assert.Equal("new game 3", Application.loadedLevelName);
	}

	[Fact]
	public void OnlineTheAdsLinkOpensOnATapAndQuitReachesTheMenu()
	{
		Feed(OneAd, "<Ads/>");
		Play.Start("MainMenu", online: true);
		Play.Do("wait 1", "tap new game 1");
		// Tapping a machine while the intro is up must not leave the menu.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play.Do("tap AdPicture");
		Assert.True(Play.Traced("[url] http://apps.example/one"));
		Assert.NotNull(GameObject.Find("Intro"));
		Play.Do("tap quitButton", "wait 1");
		Assert.Null(GameObject.Find("Intro"));
		Play.Do("tap new game 1", "wait 0.1");
		Assert.Equal("new game 1", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void TheIntroEndsByItselfFiveSecondsAfterTheAdsAreReady()
	{
		Feed(OneAd, "<Ads/>");
		Play.Start("MainMenu", online: true);
		// The intro is still there at 4.5 seconds and gone by 6.
		Play.Do("wait 4.5");
		Assert.NotNull(GameObject.Find("Intro"));
		Play.Do("wait 1.5");
		Assert.Null(GameObject.Find("Intro"));
	}

	[Fact]
	public void TheFeedsFalseFlagRemovesTheGame7BadgeOnTheNextVisit()
	{
		Feed(OneAd, "<Ads><Ad><Image>http://www.ads-host.example/ad1.png</Image><URL>http://apps.example/one</URL></Ad><Game7New>false</Game7New></Ads>");
		Play.Start("MainMenu", online: true);
		Play.Do("wait 1", "tap quitButton", "wait 1");
		// The flag takes effect only on the next visit: the badge is still there now, is gone
		// after MainMenu reloads, and only one BabyAdsManager remains.
		Assert.NotNull(GameObject.Find("new"));
		Engine.LoadScene("MainMenu");
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("new"));
		Assert.Null(GameObject.Find("Intro"));
		Assert.Single(Object.FindObjectsOfType(typeof(BabyAdsManager)));
	}

	[Fact]
	public void AFeedThatIsNotXmlStillReachesTheMenu()
	{
		// Neither feed file parses, yet the menu must open with no intro and its machines must
		// still load.
		Feed("this is not xml <", "nor this");
		Play.Start("MainMenu", online: true);
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("Intro"));
		Play.Do("tap new game 2", "wait 0.1");
		Assert.Equal("new game 2", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		Play.Start("MainMenu");
		// Escape is sent as a key press, and the quit request must be both flagged and traced.
		Play.Do("key escape");
		Assert.True(Engine.QuitRequested);
		Assert.True(Play.Traced("[quit] Application.Quit"));
	}
}
