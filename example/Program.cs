// Plays the engine's part for the game's scripts: builds each scene in code on the engine
// stand-in, runs frames and feeds it the commands read from standard input (see README).
using System;
using System.Linq;
using UnityEngine;

/// <summary>The game's scenes by build index, built as the engine would load them.</summary>
public static class Scenes {
	/// <summary>A fresh engine on an 800x480, 160 dpi screen with network, at the logo scene.</summary>
	public static void Start() {
		// Reset destroys every object, kept ones too, but leaves Screen and network reachability
		// alone, so those are set again here for a known start.
		Engine.Reset();
		Screen.width = 800;
		Screen.height = 480;
		Screen.dpi = 160;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// This must be set before LoadLevel, which destroys what is not kept, calls this loader
		// and then runs Awake and Start on the new scripts.
		Engine.sceneLoader = Build;
		Application.LoadLevel(0);
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject g = new GameObject(name);
		// The position is local: a child's world position is its parent's plus this offset.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Button(string name, GameObject parent, float x, float y) {
		GameObject g = Make(name, parent, x, y);
		// The stub's box is 1x1x1, so a tap within half a unit of the centre in x and y hits it.
		g.AddComponent<BoxCollider>();
		return g;
	}

	static TextMesh Text(string name, GameObject parent, float y = 0) { return Make(name, parent, 0, y).AddComponent<TextMesh>(); }

	/// <summary>
	/// Index 0 builds the logo scene only. Every other index gets the shared GUI objects; 1 adds
	/// the title screen and any other index the tutorial and upgrade screens. Everything is built
	/// before Awake runs, so ProjectReferences.Awake finds GuiCamera and AdvertisementManager
	/// whatever their order here.
	/// </summary>
	static void Build(int level) {
		if (level == 0) {
			// No ProjectReferences object is built here, so its statics are not refreshed in this
			// scene.
			Make("Main Camera", null, 0, 0, -10).AddComponent<AudioSource>().clip = new AudioClip { name = "LogoMusic" };
			GameObject logo = Make("Logo", null, 0, 0);
			logo.AddComponent<AudioSource>();
			LogoAnimation animation = logo.AddComponent<LogoAnimation>();
			animation.LogoSound1 = new AudioClip { name = "LogoSound1" };
			animation.LogoSound2 = new AudioClip { name = "LogoSound2" };
			animation.LogoSound3 = new AudioClip { name = "LogoSound3" };
			animation.LogoSound4 = new AudioClip { name = "LogoSound4" };
			animation.LogoSound5 = new AudioClip { name = "LogoSound5" };
			return;
		}
		Make("GuiCamera", null, 0, 0, -10).AddComponent<Camera>();
		// Find sees only active objects. The kept manager from an earlier load skips this build;
		// without the check a second one would be made on every load.
		if (!GameObject.Find("AdvertisementManager")) BuildAdvertisement();
		GameObject references = Make("ProjectReferences", null, 0, 0);
		references.AddComponent<ProjectReferences>();
		// ProjectReferences.Awake takes its managers with GetComponent on its own object, so they
		// must all sit on this one.
		references.AddComponent<ClickManager>();
		references.AddComponent<SoundManager>();
		references.AddComponent<CustomTween>();
		SuportedFonts fonts = references.AddComponent<SuportedFonts>();
		fonts.fontGui = new Font { name = "fontGui" };
		fonts.fontInterfete = new Font { name = "fontInterfete" };
		if (level == 1) {
			GameObject title = Make("Title", null, 0, 0);
			title.AddComponent<TitleScreenManager>();
			title.AddComponent<ShareScript>();
			title.AddComponent<FbShare>();
			GameObject left = Make("TopLeft", null, 0, 0);
			left.AddComponent<ArrangeLeft>();
			Text("Button_PlayText", Button("Button_Play", left, 2, -1));
			GameObject right = Make("TopRight", null, 0, 0);
			right.AddComponent<ArrangeRight>();
			Button("Button_Facebook", right, -3.4f, -1);
			Button("Button_Twitter", right, -2.2f, -1);
			Button("Button_Sound", right, -1, -1);
			return;
		}
		// This is added only past level 1, so on the title screen LevelManagerRef is null and
		// Flags reports carStarted False.
		references.AddComponent<LevelManager>();
		GameObject overlay = Make("Tutorial", null, 0, 0);
		TutorialScript tutorial = overlay.AddComponent<TutorialScript>();
		// The overlay has two groups. The driving texts are stacked by y offset from 4 down to -1,
		// and the shooting texts sit at 0 and 1.
		GameObject driving = Make("Tutorial1", overlay, 0, 0), shooting = Make("Tutorial2", overlay, 0, 0);
		tutorial.menu = Text("Text_Menu", driving, 4);
		tutorial.leveltime = Text("Text_LevelTime", driving, 3);
		tutorial.totalTime = Text("Text_TotalTime", driving, 2);
		tutorial.truckHealth = Text("Text_TruckHealth", driving, 1);
		tutorial.accelerate = Text("Text_Accelerate", driving);
		tutorial.brake = Text("Text_Brake", driving, -1);
		tutorial.shoot = Text("Text_Shoot", shooting);
		tutorial.gunCooldown = Text("Text_GunCooldown", shooting, 1);
		tutorial.tapToContinue = Text("Text_TapToContinue", overlay, -2);
		GameObject screen = Make("Upgrades", null, 0, 0);
		UpgradesManager upgrades = screen.AddComponent<UpgradesManager>();
		Text("Text_NewUpgrade", screen, 2);
		upgrades.textRef = Text("Text_Upgrade", screen, 1);
		// i runs from 1 to 3, giving Upgrade1..Upgrade3 and Upgrade1Old..Upgrade3Old as empty
		// objects with no components.
		for (int i = 1; i <= 3; i++) {
			Make("Upgrade" + i, screen, 0, 0);
			Make("Upgrade" + i + "Old", screen, 0, 0);
		}
		Button("Button_StartGame", screen, 0, -3);
	}

	/// <summary>Built once, where it is first needed: its Start keeps it across loads.</summary>
	static void BuildAdvertisement() {
		GameObject ads = Make("AdvertisementManager", null, 0, 0, -10);
		ads.AddComponent<NaturalOrientation>();
		AdvertisementManager manager = ads.AddComponent<AdvertisementManager>();
		manager.mainCameraRef = ads.AddComponent<Camera>();
		// 1 << 8 is 256, the bit for layer 8. CloseButton is put on layer 8 below and every other
		// object built here stays on layer 0, so a raycast with this mask can hit only the close
		// button.
		manager.closeButtonLayerMask = new LayerMask { value = 1 << 8 };
		manager.progressBackground = new Texture2D { name = "progressBackground" };
		manager.progressForground = new Texture2D { name = "progressForground" };
		manager.BgReclama = new Texture2D { name = "BgReclama" };
		// A local z of 10 under a parent at z -10 puts BlackBg at world z 0.
		Make("BlackBg", ads, 0, 0, 10);
		Button("CloseButton", ads, 0, 0).layer = 8;
	}
}

public static class Program {
	static void Main() {
		Scenes.Start();
		// The flags line is printed only when a command changes it, compared with the last one
		// printed.
		string flags = Flags(), line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			try {
				Run(line);
			} catch (NullReferenceException) {
				Console.WriteLine("Error: this scene lacks what that needs (ads and taps need scene 1 or 2)");
			} catch (Exception e) {
				Console.WriteLine("Error: " + e.Message);
			}
			string changed = Flags();
			// The assignment keeps the snapshot in step with what was printed.
			if (changed != flags) Console.WriteLine(flags = changed);
		}
	}

	/// <summary>Carries out one command (see README).</summary>
	public static void Run(string line) {
		// Empty entries are dropped, so runs of spaces are fine, and a blank line gives no words
		// and reaches the default case.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0]) {
			case "tap": Tap(words[1]); break;
			case "back": Engine.Key(KeyCode.Escape); break;
			case "wait": Wait(float.Parse(words[1])); break;
			case "load": Application.LoadLevel(int.Parse(words[1])); break;
			// This sets the level without loading a scene.
			case "level": ProjectReferences.currentLevel = int.Parse(words[1]); break;
			// Calls the method on every script of the first active object with that name; a script
			// without the method is skipped.
			case "send": Find(words[1]).SendMessage(words[2]); break;
			// AdvertisementManagerRef is set by ProjectReferences.Awake, so this needs scene 1 or
			// later.
			case "ad": ProjectReferences.AdvertisementManagerRef.ShowFullScreenAdd("publisher", float.Parse(words[1])); break;
			case "banner": ProjectReferences.AdvertisementManagerRef.ShowBannerAds("publisher", AdvertisementHandler.Position.BOTTOM, AdvertisementHandler.Position.CENTER_HORIZONTAL, Orientation(words)); break;
			case "largebanner": ProjectReferences.AdvertisementManagerRef.ShowLargeBannerAds("publisher", AdvertisementHandler.Position.CENTER, AdvertisementHandler.Position.CENTER, Orientation(words)); break;
			case "closebanners": AdvertisementManager.CloseBannerAds(); break;
			case "net": Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
			case "screen":
				Screen.width = int.Parse(words[1]);
				Screen.height = int.Parse(words[2]);
				Screen.dpi = float.Parse(words[3]);
				break;
			// The words are rejoined with single spaces, so "md5 a  b" hashes "a b".
			case "md5": Console.WriteLine(MD5Wrapper.Md5Sum(string.Join(" ", words.Skip(1)))); break;
			case "show": Show(); break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	static AdvertisementHandler.AdvOrientation Orientation(string[] words) {
		// The parse ignores case, so "vertical" gives VERTICAL. No word gives HORIZONTAL, and an
		// unknown name throws, which Main reports.
		return words.Length > 1 ? Enum.Parse<AdvertisementHandler.AdvOrientation>(words[1], true) : AdvertisementHandler.AdvOrientation.HORIZONTAL;
	}

	static GameObject Find(string name) {
		GameObject g = GameObject.Find(name);
		// The implicit bool is false for null or a destroyed object; inactive objects are not
		// found either.
		if (!g) throw new ArgumentException("no active object " + name);
		return g;
	}

	/// <summary>A touch that begins and ends over the object, as the GUI camera sees it.</summary>
	static void Tap(string name) {
		// For example, on the 800x480 start screen with the GUI camera at (0, 0, -10) and size 5,
		// the half width is 5*800/480 ≈ 8.33. World (2, -1) then maps to x (2/8.33+1)/2*800 = 496
		// and y (-1/5+1)/2*480 = 192. The z is dropped; ClickManager's ray maps the point back
		// through the same camera.
		Vector3 point = ProjectReferences.GuiCameraRef.camera.WorldToScreenPoint(Find(name).transform.position);
		Engine.Tap(new Vector2(point.x, point.y));
	}

	/// <summary>Frames at 30 per second.</summary>
	static void Wait(float seconds) {
		// The frame count rounds up: wait 0.05 gives 1.5, so frames 0 and 1 run, and wait 0 runs
		// none. With timeScale 0 the frames still run but game time stands still.
		for (int frame = 0; frame < seconds * 30; frame++) Engine.Frame(1 / 30f);
	}

	static string Flags() {
		return "Flags: showLevelSelect " + ProjectReferences.showLevelSelect + ", showSettingsPopup " + ProjectReferences.showSettingsPopup
			+ ", showExitPopup " + ProjectReferences.showExitPopup + ", currentCarUpgrade " + ProjectReferences.currentCarUpgrade
			+ ", timeScale " + Time.timeScale + ", carStarted " + (ProjectReferences.LevelManagerRef && ProjectReferences.LevelManagerRef.carStarted);
	}

	static void Show() {
		Console.WriteLine(Flags() + ", currentLevel " + ProjectReferences.currentLevel);
		// Every object is listed, inactive ones included, at its world position. The GUI list
		// holds only what the last frame drew.
		foreach (GameObject g in Engine.objects) {
			TextMesh text = g.GetComponent<TextMesh>();
			Console.WriteLine("  " + g.name + (g.activeInHierarchy ? " " : " (inactive) ") + g.transform.position + (text ? " \"" + text.text + "\"" : ""));
		}
		foreach (var drawn in Engine.drawn) Console.WriteLine("  GUI: " + drawn.Value.name + " " + drawn.Key);
	}
}
