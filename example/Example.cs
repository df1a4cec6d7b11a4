/*
 * Runs the game's components without an engine window. Boot clears Host, names layer 8 Ground,
 * registers the Splash, MainMenu and Level builders and loads Splash. Main then hands each line of
 * standard input to Run until Run reports a quit or the input ends. Run turns one text command
 * into Host input fields or direct messages to named objects, then runs a frame so the effect
 * shows before the next line is read. The scene builders create objects through Make, attach
 * components and fill their fields with child objects and named sprites.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: creates each scene's objects in code, loads Splash, then runs frames
/// with the commands typed on standard input, one a line, until quit or the end of the input.
/// </summary>
public static class Example
{
	static void Main()
	{
		// Boot has to come before the first command: Host.Reset destroys objects and forgets
		// scenes from any earlier run, and Load builds Splash and runs its Awake and Start.
		Boot();
		string line;
		// A null line means the input ended; the loop then falls through to Application.Quit,
		// while a quit command returns early because Run has already quit.
		while ((line = Console.ReadLine()) != null)
		{
			if (!Run(line))
				return;
		}
		Application.Quit();
	}

	public static void Boot()
	{
		Host.Reset();
		// Layer 8 carries the level's ground: StartPlatform and each Ground child are set to 8,
		// and PlayerMovement.whatIsGround = 1 << 8 = 256 is the bit mask for that layer.
		Host.layers[8] = "Ground";
		// Host.Load stores a scene's position in this list as the level number, so this order
		// gives Splash 0, MainMenu 1 and Level 2.
		Host.AddScene("Splash", Splash);
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("Level", Level);
		Host.Load("Splash");
	}

	/// <summary>
	/// Runs one command and its frames; false once the game has quit.
	/// </summary>
	public static bool Run(string line)
	{
		// At most three parts come back: command, object name and the untouched rest, so "send
		// Kitty Jump 3" gives send, Kitty and "Jump 3".
		string[] w = line.Trim().Split(new char[] { ' ' }, 3);
		// Find sees only live objects, those not destroyed, not prefabs and active in the
		// hierarchy, so an inactive object counts as missing.
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		// wait and key take a number or key name instead of an object, so they skip this check;
		// for any other command an unknown name prints a notice and returns without running a
		// frame.
		if (w[0] != "wait" && w[0] != "key" && w.Length > 1 && target == null)
		{
			Console.WriteLine("no object " + w[1]);
			return true;
		}
		switch (w[0])
		{
			case "quit":
				Application.Quit();
				return false;
			case "wait":
				// Seconds become frames of 1/60 s, so "wait 1.5" gives 90. The loop runs frames -
				// 1 of them and the Frame at the end of Run runs the last one, so a bare wait or
				// "wait 0" still advances one frame.
				int frames = w.Length > 1 ? Mathf.RoundToInt(float.Parse(w[1], CultureInfo.InvariantCulture) * 60) : 1;
				for (int i = 1; i < frames && !Host.quit; i++)
					Host.Frame();
				break;
			case "tap":
				// The flag lasts one frame: Host.Frame clears it after LateUpdate.
				Host.mouse = true;
				break;
			case "key":
				// The name must spell a KeyCode member exactly, case included; Enum.Parse throws
				// for any other name.
				Host.key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				break;
			case "click":
				// A click takes two frames: this Frame sends OnMouseDown to the target and the
				// Frame closing Run sends OnMouseUp, each only if the target has an enabled
				// Collider2D.
				Host.mouse = true;
				Host.mouseDownOn = target;
				Host.Frame();
				Host.mouseUpOn = target;
				break;
			case "send":
				// The rest splits once into a method name and an optional argument that stays a
				// string. A receiver gets that argument only through a parameter that accepts a
				// string; otherwise its parameterless method of that name is called.
				string[] m = w[2].Split(new char[] { ' ' }, 2);
				target.SendMessage(m[0], m.Length > 1 ? m[1] : null);
				break;
			case "collide":
				Contact(target, w[2], "OnCollisionEnter2D");
				break;
			case "enter":
				Contact(target, w[2], "OnTriggerEnter2D");
				break;
			case "leave":
				Contact(target, w[2], "OnTriggerExit2D");
				break;
			case "show":
				Show(target);
				break;
			default:
				Console.WriteLine("commands: wait S, tap, key NAME, click NAME, send NAME MESSAGE [ARG], collide A B, enter A B, leave A B, show NAME, quit");
				break;
		}
		// This frame applies the command, then runs queued destroys and any pending scene load, so
		// the next line sees their result.
		Host.Frame();
		return !Host.quit;
	}

	/// <summary>
	/// Sends the message to both objects, each with the other's collider. The collider is wrapped
	/// in a Collision2D for OnCollisionEnter2D and passed bare for the trigger messages. Nothing is
	/// sent unless both objects have an enabled Collider2D, and an unknown second name gives no
	/// message.
	/// </summary>
	static void Contact(GameObject a, string other, string message)
	{
		GameObject b = GameObject.Find(other);
		Collider2D ca = a.GetComponent<Collider2D>();
		Collider2D cb = b ? b.GetComponent<Collider2D>() : null;
		if (ca && cb && ca.enabled && cb.enabled)
		{
			bool collision = message == "OnCollisionEnter2D";
			a.SendMessage(message, collision ? (object)new Collision2D(cb) : cb);
			b.SendMessage(message, collision ? (object)new Collision2D(ca) : ca);
		}
	}

	/// <summary>
	/// Prints one line: the name and world position with at most two decimals, as in "Kitty (0,
	/// -0.5, 0)". Text, sprite name, fill and colour follow only for components the object has.
	/// Invariant culture keeps '.' as the decimal mark.
	/// </summary>
	static void Show(GameObject go)
	{
		Vector3 p = go.transform.position;
		string line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##})", go.name, p.x, p.y, p.z);
		TextMesh text = go.GetComponent<TextMesh>();
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Image image = go.GetComponent<Image>();
		GUITexture texture = go.GetComponent<GUITexture>();
		if (text)
			line += " text=" + text.text;
		if (sprite && sprite.sprite)
			line += " sprite=" + sprite.sprite.name;
		if (image)
			line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
		if (texture)
		{
			Color c = texture.color;
			line += string.Format(CultureInfo.InvariantCulture, " color=({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
		}
		Console.WriteLine(line);
	}

	/// <summary>
	/// The parent is set first and the position after it, so x and y are relative to the parent;
	/// GroundCheck at (0, -0.6) under Kitty stays 0.6 below Kitty as it moves.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The tag is what FindGameObjectWithTag matches, so Camera.main finds the camera tagged
	/// MainCamera.
	/// </summary>
	static GameObject Make(string name, string tag, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Make(name, parent, x, y);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// A sprite here holds only its name, which Show prints, so a swap between two sprites shows as
	/// a change of name.
	/// </summary>
	static Sprite Art(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// The enabled CircleCollider2D is what lets Host deliver clicks to the button.
	/// </summary>
	static GameObject Button(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Make(name, "Button", parent, x, y);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<CircleCollider2D>();
		return go;
	}

	static void Fader()
	{
		GameObject fader = Make("Fader");
		fader.AddComponent<GUITexture>().color = Color.black;
		fader.AddComponent<SceneFadeInOut>();
	}

	/// <summary>
	/// Host.Load destroys every object whose root is not kept, so objects made here outlast the
	/// next scene only if DontDestroyOnLoad is called for them.
	/// </summary>
	static void Splash()
	{
		DontDestroyOnLoad loader = Make("Loader").AddComponent<DontDestroyOnLoad>();
		loader.loadingBar = Make("LoadingBar");
		loader.loadingBar.AddComponent<Image>();
		loader.loadingPanel = Make("LoadingPanel");
		GameObject sounds = Make("SoundManager");
		sounds.AddComponent<SoundManager>();
		// Each sound is a child of SoundManager with its own AudioSource, so it appears under its
		// own name in the "sound:" lines.
		foreach (string sound in new string[] { "JumpSound1", "JumpSound2", "JumpSound3", "LandSound", "GameOverSound", "NewHighScoreSound", "PopupAppearSound", "ButtonSound", "PuffSound", "ThemeMusic" })
			Make(sound, sounds).AddComponent<AudioSource>();
		Make("GlobalVariables").AddComponent<GlobalVariables>();
		Make("ZenvirixCMS").AddComponent<ZenvirixCMS>();
		Make("WBGameCenter").AddComponent<WBGameCenter>();
		Make("Analytics").AddComponent<UnityAnalyticsIntegration>();
	}

	static void MainMenu()
	{
		Make("Main Camera", "MainCamera", null, 0, 0).AddComponent<Camera>();
		PlayButton play = Button("PlayButton", null, 0, -1).AddComponent<PlayButton>();
		play.idle = Art("PlayIdle");
		play.pressed = Art("PlayPressed");
		SoundButtonMainMenu sound = Button("SoundButton", null, 6, -4).AddComponent<SoundButtonMainMenu>();
		sound.soundOn = Art("SoundOn");
		sound.soundOff = Art("SoundOff");
		MusicButtonMainMenu music = Button("MusicButton", null, 7, -4).AddComponent<MusicButtonMainMenu>();
		music.musicOn = Art("MusicOn");
		music.musicOff = Art("MusicOff");
		StatisticsButton statistics = Button("StatisticsButton").AddComponent<StatisticsButton>();
		statistics.buttonIdle = Art("StatisticsIdle");
		statistics.buttonPressed = Art("StatisticsPressed");
		// The six stat fields are placed relative to the panel, so local y 2 down to -3 puts them
		// at world y 12 down to 7.
		GameObject panel = Make("StatsPanel", null, 0, 10);
		panel.AddComponent<Animation>().clip = "StatsPopup";
		StatsPanelClose close = panel.AddComponent<StatsPanelClose>();
		close.highScore = Make("HighScore", panel, 0, 2);
		close.totalGamesPlayed = Make("TotalGamesPlayed", panel, 0, 1);
		close.totalTimePlayed = Make("TotalTimePlayed", panel, 0, 0);
		close.totalJumps = Make("TotalJumps", panel, 0, -1);
		close.longestRunTime = Make("LongestRunTime", panel, 0, -2);
		close.longestRunJumps = Make("LongestRunJumps", panel, 0, -3);
		foreach (GameObject field in new GameObject[] { close.highScore, close.totalGamesPlayed, close.totalTimePlayed, close.totalJumps, close.longestRunTime, close.longestRunJumps })
			field.AddComponent<TextMesh>();
		GameObject test = Make("GameCenterTest", null, -7, -4);
		test.AddComponent<CircleCollider2D>();
		test.AddComponent<TottalyTestScript>();
		Clouds();
		Fader();
	}

	static void Clouds()
	{
		GameObject plane = Make("CloudsPlane", null, 0, 3);
		plane.AddComponent<Renderer>();
		plane.AddComponent<CloudsPlaneOffset>().speed = 0.001f;
		Make("Cloud", null, 10, 0).AddComponent<CloudsMover>().speed = 0.02f;
	}

	static void Level()
	{
		GameObject camera = Make("Main Camera", "MainCamera", null, 4, 1);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraTracksPlayer>();
		Make("InterfaceCamera", null, 0, 50).AddComponent<Camera>();

		GameObject kitty = Make("Kitty", "Player");
		kitty.AddComponent<Rigidbody2D>();
		kitty.AddComponent<BoxCollider2D>();
		PlayerMovement movement = kitty.AddComponent<PlayerMovement>();
		movement.groundCheck = Make("GroundCheck", kitty, 0, -0.6f).transform;
		movement.whatIsGround = 1 << 8;
		movement.jumpCount = 2;
		movement.maxSpeed = 5;
		movement.jumpForce = 10;
		kitty.AddComponent<PointCollector>();
		Make("Cat", kitty).AddComponent<Animator>();
		GameObject shadow = Make("Shadow", kitty, 0, -0.6f);
		shadow.AddComponent<SpriteRenderer>();
		shadow.AddComponent<ShadowScript>();
		GameObject legs = Make("Legs", "Leg", kitty, 0, -0.4f);
		legs.AddComponent<CircleCollider2D>();
		legs.AddComponent<AudioSource>();
		legs.AddComponent<LegSound>();
		GameObject feet = Make("Feet", kitty, 0, -0.5f);
		feet.AddComponent<CircleCollider2D>();
		feet.AddComponent<LandingScript>();

		GameObject start = Make("StartPlatform", "Ground", null, 0, -1.1f);
		start.layer = 8;
		start.transform.localScale = new Vector3(20, 1, 1);
		start.AddComponent<BoxCollider2D>();

		GameObject obstacle0 = Make("Obstacle0");
		// Only the Ground children go on layer 8, so the Spikes and Point beside them fall outside
		// whatIsGround.
		Make("Ground", "Ground", obstacle0).layer = 8;
		Make("Spikes", "Obstacle", obstacle0, 0, 1);
		Make("Point", "Point", obstacle0, 0, 2).AddComponent<CircleCollider2D>();
		GameObject obstacle1 = Make("Obstacle1");
		GameObject platform = Make("Platform", obstacle1);
		Make("Ground", "Ground", platform).layer = 8;
		Make("Point", "Point", obstacle1, 0, 2).AddComponent<CircleCollider2D>();
		GameObject grass = Make("Grass", "Grass");
		// Transform.Find checks direct children only, so obstacle1's Ground is reached through
		// platform.
		foreach (GameObject box in new GameObject[] { obstacle0.transform.Find("Ground").gameObject, obstacle0.transform.Find("Spikes").gameObject, platform.transform.Find("Ground").gameObject, grass })
			box.AddComponent<BoxCollider2D>();
		// Prefab marks these trees and takes them out of the live list, which hides them from Find
		// and frames. It also keeps them from the Awake and Start calls that Load runs after this
		// builder returns. Calling it here, before those calls, keeps them asleep as originals for
		// copying.
		Host.Prefab(obstacle0);
		Host.Prefab(obstacle1);
		Host.Prefab(grass);

		GameObject destroyer = Make("DestroyerCollider", null, -15, 0);
		destroyer.AddComponent<BoxCollider2D>();
		DestroyerCollider spawner = destroyer.AddComponent<DestroyerCollider>();
		spawner.obstacles = new GameObject[] { obstacle0, obstacle1 };
		spawner.grass = grass;
		Make("Platforms");
		Make("Background");
		foreach (string name in new string[] { "BackgroundCloudsPlan1_1", "BackgroundCloudsPlan1_2", "BackgroundCloudsPlan2_1", "BackgroundCloudsPlan2_2", "BackgroundBunnyFly1", "BackgroundBunnyFly2" })
			Make(name, null, 0, 53.5f).AddComponent<BackgroundMover>().speed = 0.05f;
		Clouds();
		Make("Tutorial");
		Make("Score", Make("ScoreHolder")).AddComponent<TextMesh>();

		GameObject pause = Make("PauseButton");
		pause.AddComponent<SpriteRenderer>();
		pause.AddComponent<CircleCollider2D>();
		PauseButton pauseButton = pause.AddComponent<PauseButton>();
		pauseButton.paused = Art("Paused");
		pauseButton.unpaused = Art("Unpaused");
		Make("Shade").AddComponent<Animator>();
		GameObject pauseMenu = Make("PauseMenuAnimationHolder", null, 0, 20);
		// Playing the PausePopupLeave state sends SetTimeScaleToOne to this holder's components at
		// once, since the stub fires a mapped event on Play.
		pauseMenu.AddComponent<Animator>().events["PausePopupLeave"] = "SetTimeScaleToOne";
		pauseMenu.AddComponent<AnimationScript>();
		Make("PauseScore", pauseMenu).AddComponent<TextMesh>();
		GameObject continueButton = Make("ContinueButton", pauseMenu, -2, 0);
		continueButton.AddComponent<CircleCollider2D>();
		continueButton.AddComponent<ContinueButton>();
		GameObject homeButton = Make("HomeButton", pauseMenu, 0, 0);
		homeButton.AddComponent<CircleCollider2D>();
		homeButton.AddComponent<HomeButton>();
		GameObject restartButton = Make("RestartButton", pauseMenu, 2, 0);
		restartButton.AddComponent<CircleCollider2D>();
		restartButton.AddComponent<RestartGame>();

		GameObject gameOver = Make("GameOverAnimationHolder", null, 0, 30);
		Animation popup = gameOver.AddComponent<Animation>();
		popup.clip = "GameOverPopup";
		popup.events["GameOverPopup"] = "PlayHighScoreSound";
		gameOver.AddComponent<PlayGameOverSound>();
		Make("GameOverScore", gameOver, 0, 1).AddComponent<TextMesh>();
		Make("HighScore", gameOver, 0, 0).AddComponent<TextMesh>();
		Make("Fireworks", gameOver).AddComponent<ParticleSystem>();
		GameObject gameOverHome = Make("GameOverHomeButton", gameOver, -1, -1);
		gameOverHome.AddComponent<CircleCollider2D>();
		gameOverHome.AddComponent<HomeButton>();
		GameObject gameOverRestart = Make("GameOverRestartButton", gameOver, 1, -1);
		gameOverRestart.AddComponent<CircleCollider2D>();
		gameOverRestart.AddComponent<RestartGame>();

		GameObject puff = Make("Puff");
		puff.AddComponent<ParticleSystem>();
		puff.AddComponent<PuffFollowPlayer>();
		Make("JumpParticle").AddComponent<ParticleSystem>();
		Fader();
	}
}
