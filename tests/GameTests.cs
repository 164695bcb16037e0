/*
 * Checks the game end to end by feeding text commands to Program.Run and reading what it prints.
 * The constructor sends the console to a StringWriter, clears the three popup flags and starts the
 * engine at the logo scene. Each Run call returns only the text its own commands wrote.
 * AtScreenPoint and Text read scene objects by name, so tests can also check layout and labels.
 * Some tests also reset static state directly, or use reflection to read a private list.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UniShare;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the engine stand-in afresh at the logo scene, as the example does, drives it with
/// the example's commands and reads what the game printed. One class: the engine is static.
/// </summary>
public class GameTests {
	/// <summary>
	/// This writer collects output across every Run call in a test, so a few asserts read all of it
	/// through output.ToString().
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		// xUnit makes a new instance for each test, so every test gets its own empty writer.
		Console.SetOut(output);
		// These flags are static and would carry over from an earlier test, so they are cleared
		// before the scenes start.
		ProjectReferences.showLevelSelect = ProjectReferences.showSettingsPopup = ProjectReferences.showExitPopup = false;
		Scenes.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	string Run(params string[] commands) {
		// This is the offset into the shared buffer. For example, if 120 characters were already
		// written, Substring(120) keeps only what these commands printed.
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) Program.Run(command);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// This converts a world position to pixels through the GUI camera, allowing 0.01 for float
	/// rounding. The tests expect the top corners at (0,480) and (800,480).
	/// </summary>
	static void AtScreenPoint(string name, float x, float y) {
		Vector3 point = ProjectReferences.GuiCameraRef.camera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Assert.Equal(x, point.x, 0.01);
		Assert.Equal(y, point.y, 0.01);
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void Md5SumGivesTwoHexDigitsAByte() {
		Assert.Contains("d41d8cd98f00b204e9800998ecf8427e", Run("md5"));
	}

	[Fact]
	public void FullScreenAdClosesByItsButtonOnceTheTimeIsUp() {
		// With a 2 second ad, after 1 second the progress bar is drawn but the close button has
		// not appeared yet; the bar's width is checked to within one pixel.
		Run("load 1", "ad 2", "wait 1");
		Assert.Equal(new[] { "progressBackground", "progressForground" }, Engine.drawn.Select(d => d.Value.name));
		Assert.Equal(210, Engine.drawn[1].Key.width, 1.0);
		Assert.Null(GameObject.Find("CloseButton"));
		// At 2.1 seconds the time is up, and the close button appears in the top right corner.
		Run("wait 1.1");
		AtScreenPoint("CloseButton", 800, 480);
		Assert.Contains("Ads: disabled", Run("tap CloseButton"));
		// This relies on UnityEngine.Object's bool conversion, which is false once the object is
		// gone.
		Assert.False(GameObject.Find("BlackBg"));
	}

	[Fact]
	public void CloseButtonRefusesATapBeforeTheTimeAndATapElsewhere() {
		Run("load 1", "ad 2", "wait 1");
		// This tap bypasses Run and lands where the close button will appear, but the time is not
		// up yet; the later tap on the background must not close the ad either.
		Engine.Tap(new Vector2(800, 480));
		Run("wait 1.1", "tap BlackBg");
		Assert.True(ProjectReferences.AdvertisementManagerRef.showFullScreenAdd);
		Assert.DoesNotContain("Ads: disabled", output.ToString());
	}

	[Fact]
	public void OfflineAdShowsTheOfflineImageThatOpensTheStore() {
		// A 0 second ad is closed right away so that the next ad starts with the network off.
		Run("load 1", "ad 0", "wait 0.1", "tap CloseButton", "net off", "ad 2", "wait 0.1");
		Assert.Equal("BgReclama", Engine.drawn[0].Value.name);
		Assert.Contains("OpenURL: market://search?q=pub:Example+Studio", Run("tap BlackBg"));
	}

	[Fact]
	public void BannersFitTheDeviceAndKeepTheAskedOrientation() {
		// The arguments are width, height and dpi. Here the shorter side is 480*160/240 = 320 dp,
		// so a phone banner is chosen; 1280x800 at 160 dpi gives 800 dp and tablet sizes.
		Run("load 1", "screen 800 480 240");
		Assert.Contains("Ads: publisher BANNER VERTICAL", Run("banner vertical"));
		Run("screen 1280 800 160");
		Assert.Contains("Ads: publisher IAB_LEADERBOARD HORIZONTAL", Run("banner"));
		Assert.Contains("Ads: publisher IAB_MRECT VERTICAL", Run("largebanner vertical"));
	}

	[Fact]
	public void ATabletHasAShorterSideOfSixHundredDensityIndependentPixels() {
		// 1199*160/320 = 599.5 dp is below the limit, while 1200 gives exactly 600 and already
		// counts as a tablet.
		Run("load 1", "screen 1199 1920 320");
		Assert.Contains("Ads: publisher BANNER", Run("banner"));
		Run("screen 1200 1920 320");
		Assert.Contains("Ads: publisher IAB_LEADERBOARD", Run("banner"));
	}

	[Fact]
	public void ClosingBannersDisablesAdsOnceOnly() {
		Run("load 1", "banner");
		Assert.Contains("Ads: disabled", Run("closebanners"));
		// The second close prints nothing at all.
		Assert.Equal("", Run("closebanners"));
	}

	[Fact]
	public void PanelsSitAtTheGuiCamerasTopCorners() {
		Run("load 1");
		AtScreenPoint("TopLeft", 0, 480);
		AtScreenPoint("TopRight", 800, 480);
	}

	[Fact]
	public void LogoPlaysItsSoundsThenLoadsTheTitle() {
		// send calls the named method on the named object.
		Assert.Contains("Sound: play LogoMusic", Run("send Logo PlaySound"));
		Assert.Contains("Sound: play LogoSound3", Run("send Logo PlaySound3"));
		Assert.Contains("LoadLevel: 1", Run("send Logo AnimationComplete"));
		Assert.Null(GameObject.Find("Logo"));
		Assert.NotNull(GameObject.Find("Title"));
	}

	[Fact]
	public void TwitterAuthorizesOnceThenSharesAtOnce() {
		// Twitter.instance outlives a test, so it is unbound here to force a login on the first
		// tap.
		Twitter.instance.IsBinded = false;
		Run("load 1", "wait 0.6");
		string first = Run("tap Button_Twitter");
		Assert.Contains("GA: ShareTwitter:LogInSuccess", first);
		Assert.Contains("Twitter: Rush", first);
		Assert.Contains("GA: ShareTwitter:Complete", first);
		string second = Run("tap Button_Twitter");
		Assert.DoesNotContain("LogIn", second);
		Assert.Contains("GA: ShareTwitter:Complete", second);
		Assert.Contains("Activity indicator: stop", second);
	}

	[Fact]
	public void TwitterFailuresAreLoggedAndStopTheIndicator() {
		Twitter.instance.IsBinded = false;
		Run("load 1", "wait 0.6", "net off");
		string refused = Run("tap Button_Twitter");
		Assert.Contains("GA: ShareTwitter:LogInError", refused);
		Assert.Contains("Activity indicator: stop", refused);
		// Binding skips the login, so the share itself fails with the network off; the private
		// failedList must then hold exactly one entry.
		Twitter.instance.IsBinded = true;
		string failed = Run("tap Button_Twitter");
		Assert.Contains("GA: ShareTwitter:Failed", failed);
		Assert.Contains("Activity indicator: stop", failed);
		FieldInfo failedList = typeof(ShareScript).GetField("failedList", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Single((IList)failedList.GetValue(GameObject.Find("Title").GetComponent<ShareScript>()));
	}

	[Fact]
	public void TitleWaitsForTheAdThenRunsItsButtons() {
		Run("load 1", "ad 1", "wait 1.1");
		Assert.DoesNotContain("Music_TitleScreen", output.ToString());
		Assert.Contains("Sound: play Music_TitleScreen looped", Run("tap CloseButton"));
		// The 0.6 second wait passes the title's tap guard, and the 0.4 second wait lets the
		// corner panels slide out to x -30 and 30.
		Run("wait 0.6", "tap Button_Sound", "wait 0.4");
		Assert.True(ProjectReferences.showSettingsPopup);
		Assert.Equal(-30, GameObject.Find("TopLeft").transform.position.x);
		Assert.Equal(30, GameObject.Find("TopRight").transform.position.x);
		Run("send Title EnableTitle", "wait 0.4");
		AtScreenPoint("TopLeft", 0, 480);
		string play = Run("tap Button_Play", "wait 1.1");
		Assert.Contains("Sound: play Button_Arrows", play);
		Assert.Contains("Sound: stop Music_TitleScreen", play);
		Assert.True(ProjectReferences.showLevelSelect);
		// back opens the exit popup and slides the panels out again.
		Run("back", "wait 0.4");
		Assert.True(ProjectReferences.showExitPopup);
		Assert.Equal(-30, GameObject.Find("TopLeft").transform.position.x);
	}

	[Fact]
	public void TitleIgnoresTapsForHalfASecond() {
		// A tap at 0.1 seconds is ignored, but one at 0.6 seconds is accepted.
		Run("load 1", "wait 0.1", "tap Button_Sound");
		Assert.False(ProjectReferences.showSettingsPopup);
		Run("wait 0.5", "tap Button_Sound");
		Assert.True(ProjectReferences.showSettingsPopup);
	}

	[Fact]
	public void FacebookOpensItsSharePageWithTheStoreLink() {
		Run("load 1", "wait 0.6");
		Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3D", Run("tap Button_Facebook"));
	}

	[Fact]
	public void TutorialFreezesTheGameUntilATap() {
		// Level 1 shows only the first tutorial panel; timeScale is set near zero, not to zero.
		Run("level 1", "load 2", "wait 0.1");
		Assert.Null(GameObject.Find("Tutorial2"));
		Assert.Equal("ACCELERATE", Text("Text_Accelerate"));
		Assert.Equal(0.0001f, Time.timeScale);
		Run("tap Tutorial1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(ProjectReferences.LevelManagerRef.carStarted);
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void TutorialPanelDependsOnTheLevelAndClosesOnBack() {
		// Level 6 shows only the second panel, and level 7 shows both.
		Run("level 6", "load 2");
		Assert.Null(GameObject.Find("Tutorial1"));
		Assert.Equal("SHOOT", Text("Text_Shoot"));
		Run("back");
		Assert.Null(GameObject.Find("Tutorial"));
		Run("level 7", "load 2");
		Assert.NotNull(GameObject.Find("Tutorial1"));
		Assert.NotNull(GameObject.Find("Tutorial2"));
	}

	[Fact]
	public void UpgradesShowTheLevelsUpgradeAndStartTheGame() {
		Run("level 7", "load 2");
		string[] names = { "Upgrade1", "Upgrade1Old", "Upgrade2", "Upgrade2Old", "Upgrade3", "Upgrade3Old" };
		// The filter keeps the names that exist, using the same bool conversion.
		Assert.Equal(new[] { "Upgrade1Old", "Upgrade2" }, names.Where(n => GameObject.Find(n)));
		Assert.Equal("Mounted gun", Text("Text_Upgrade"));
		Assert.Contains("Sound: play Button_Arrows", Run("tap Button_StartGame"));
		Assert.True(ProjectReferences.showLevelSelect);
	}

	[Fact]
	public void UpgradeIsTheHighestThresholdPassed() {
		// These pairs map a level to the expected upgrade: levels 1 and 2 give 1, level 6 gives 2
		// and level 11 gives 3.
		foreach (var (level, upgrade) in new[] { (2, 1), (1, 1), (6, 2), (11, 3) }) {
			Run("level " + level, "load 2");
			Assert.Equal(upgrade, ProjectReferences.currentCarUpgrade);
		}
	}

	[Fact]
	public void FadedLoopStopsOnceSilent() {
		Run("load 1", "wait 0.1");
		// The loop must still be playing 0.8 seconds after the fade starts and be stopped by 1.1
		// seconds.
		ProjectReferences.SoundManagerRef.FadeOutLoop();
		Assert.DoesNotContain("stop", Run("wait 0.8"));
		Assert.Contains("Sound: stop Music_TitleScreen", Run("wait 0.3"));
	}

	[Fact]
	public void MakeDecisionClearsItsFlags() {
		// From the level scene, MakeDecision clears both flags, asks for level select and removes
		// the ProjectReferences object.
		Run("load 2");
		ProjectReferences.fromTitleScreen = ProjectReferences.destroyCurrentLevel = true;
		GameManager.MakeDecision();
		Assert.False(ProjectReferences.fromTitleScreen || ProjectReferences.destroyCurrentLevel);
		Assert.True(ProjectReferences.showLevelSelect);
		Assert.Null(GameObject.Find("ProjectReferences"));
		// From the title scene with level select off, the flag stays off and the object is kept.
		Run("load 1");
		ProjectReferences.showLevelSelect = false;
		ProjectReferences.destroyCurrentLevel = true;
		GameManager.MakeDecision();
		Assert.False(ProjectReferences.showLevelSelect || ProjectReferences.destroyCurrentLevel);
		Assert.NotNull(GameObject.Find("ProjectReferences"));
	}
}
