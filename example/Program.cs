// The host's part: what the Unity player does for the game on a device. It registers the game's
// scenes, builds their objects in code and sets their inspector fields (no scene files are
// written; prefabs and art are blank placeholders), starts the first scene and plays typed commands.
extern alias basic;
using System;
using System.Globalization;
using System.Linq;
using com.games.apps.main;
using UnityEngine;

/// <summary>
/// Builds each scene in code and plays the command language that Program.Main reads line by line.
/// Host calls the builder registered for a scene when that scene loads, so the objects made here
/// last until the next load.
/// </summary>
public static class Game
{
	/// <summary>
	/// Registration order is build order: Host.Scene appends each new name to Host.Scenes, so
	/// Splash is index 0, MainMenu 1, CrashCourse1 2 and Basic 3. Application.LoadLevel(int) and
	/// the scene name that Show prints both use these indexes.
	/// </summary>
	public static void Register()
	{
		Host.Scene("Splash", Splash);
		Host.Scene("MainMenu", Menu);
		Host.Scene("CrashCourse1", Race);
		Host.Scene("Basic", Basic);
	}

	/// <summary>
	/// Each object, with or without a parent, joins Host.Objects through the GameObject
	/// constructor. A parent only links transforms, which is what slash paths in GameObject.Find
	/// and activeInHierarchy follow.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>An NGUI widget whose label reads its name.</summary>
	static GameObject Label(string name, GameObject parent)
	{
		var o = Obj(name, parent);
		o.AddComponent<UILabel>().text = name;
		return o;
	}

	/// <summary>
	/// The host moves a rigidbody each frame by its velocity, and the speed command sets that
	/// velocity. The tag is stored exactly as given.
	/// </summary>
	static GameObject Body(string name, string tag)
	{
		var o = Obj(name, null, tag);
		o.AddComponent<Rigidbody2D>();
		return o;
	}

	static GameObject MainCamera()
	{
		var o = Obj("Main Camera", null, "MainCamera");
		o.transform.position = new Vector3(0, 0, -10);
		o.AddComponent<Camera>();
		return o;
	}

	static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }
	/// <summary>
	/// In this host, Resources.Load returns an unplaced GameObject named by the path, so the cast
	/// holds. Copies made from it are named NAME(Clone), and Show reports their positions.
	/// </summary>
	static Transform Prefab(string path) { return ((GameObject)Resources.Load(path)).transform; }

	static void Splash()
	{
		var prompt = Label("PrivacyPolicy_Prompt", null);
		var host = Obj("gamelogic_engine");
		host.AddComponent<AudioSource>();
		// Fields assigned after AddComponent are already set when the component's Awake runs,
		// because Host defers Awake while a scene builder runs and sends it only once the build is
		// done.
		var engine = host.AddComponent<gamelogic_engine>();
		engine.PrivacyPolicy_Prompt = prompt;
		engine.game_bg = Tex("game_bg", 800, 480);
		engine.txt_bg = Tex("txt_bg", 800, 480);
		engine.txt_exit_text = Tex("txt_exit_text", 340, 60);
		engine.txt_exit = Tex("txt_exit", 100, 50);
		engine._txt_rateus = Tex("txt_rateus", 100, 50);
		engine.txt_back = Tex("txt_back", 100, 50);
		engine.download_games = Tex("download_games", 200, 60);
		engine.more_games = Tex("more_games", 200, 60);
		// games and download_games point to the same texture object.
		engine.games = engine.download_games;
		gamelogic_engine.music = 1;
	}

	/// <summary>
	/// The children are message arguments for the tap command. For example, "tap MainMenu Level
	/// MainMenu/5" passes the object named 5, whose name Level parses as the level number.
	/// </summary>
	static void Menu()
	{
		var menu = Obj("MainMenu");
		menu.AddComponent<MainMenu>();
		Obj("Mode1", menu);
		Obj("Mode2", menu);
		for (int level = 1; level <= 20; level++) Obj(level.ToString(), menu);
	}

	static GameObject Pedal(string name, GameObject parent, string sprite)
	{
		var o = Obj(name, parent);
		o.AddComponent<UISprite>().spriteName = sprite;
		// Both pedals load the same clip, and Show reports each source's play count.
		o.AddComponent<AudioSource>().clip = (AudioClip)Resources.Load("sounds/accelerate", typeof(AudioClip));
		return o;
	}

	/// <summary>
	/// Names and parent paths are given exactly as they are, because Find resolves "A/B/C" paths by
	/// name and Show prints objects by these paths.
	/// </summary>
	static void Race()
	{
		var ui = Obj("UI Root");
		var prompt = Obj("PromptComplete", ui);
		Label("Game_Over", prompt);
		Label("Game_Complete", prompt);
		Label("NextLevel", prompt);
		var promptReplay = Label("PromptReplay", prompt);
		var promptMenu = Label("PromptMainMenu", prompt);
		Label("Exit_prompt", ui);
		var panel = Obj("Panel", ui);
		Label("Get_Boost", panel);
		Label("Boost_btn", panel);
		var replay = Label("Replay", panel);
		foreach (var name in new[] { "Score", "Coins", "Boost", "Speed" }) Label(name, panel);
		Obj("Juicebar", panel).AddComponent<UISprite>();
		Obj("Niddle", Obj("Clock", panel)).AddComponent<UISprite>();
		var race = Pedal("Race", panel, "Accelerator1");
		var brake = Pedal("Break", panel, "break1");
		var pause = Obj("PAnel_pouse", ui);
		Label("pouse_on", pause);
		Label("Pause_prompt", pause);
		Label("Level_Complete", ui);
		Obj("Panel - SubmitBoard");

		var game = Obj("GameComplete").AddComponent<GameComplete>();
		game.Prompt_OverCondition = prompt;
		game.Accelerometer = race;
		game.Break = brake;
		game.PromptComplete_Reply = promptReplay;
		game.PromptComplete_MainMenu = promptMenu;
		game.Replay_Btn = replay;

		var manager = MainCamera().AddComponent<CarGameManager>();
		manager.PauseImg = Tex("PauseImg");
		manager.PauseIcon = Tex("PauseIcon");
		manager.BgImg = Tex("BgImg");

		var front = Body("FWheel", "Tire");
		var rear = Body("RWheel", "Tire");
		var truck = Body("DaTruck", "Car");
		truck.AddComponent<SpriteRenderer>();
		truck.AddComponent<AudioSource>();
		truck.AddComponent<WheelJoint2D>();
		truck.AddComponent<WheelJoint2D>();
		var car = truck.AddComponent<DeathCar>();
		car.power = 10;
		car.FWheel = front;
		car.RWheel = rear;
		car.BackTexture = Tex("BackTexture");
		car.NosTexture = Tex("NosTexture");
		truck.AddComponent<CarCollisions>().BoostFx = Prefab("BoostFx");
		truck.AddComponent<CarDestroy>().Explosion = Prefab("Explosion");
		truck.AddComponent<ChangeCar>();
		truck.AddComponent<LevelComplete>();
		truck.AddComponent<CollisionTest>();
		var driver = Obj("DRIVER", truck);
		Obj("Body", driver).AddComponent<SpriteRenderer>();
		Obj("Head", driver).AddComponent<SpriteRenderer>();
		// Its name and tag are the same, so both Find and FindGameObjectWithTag reach it.
		Obj("Game_over_line", null, "Game_over_line").transform.position = new Vector3(100, 0, 0);
	}

	/// <summary>
	/// The types here come from the assembly behind the alias basic, so DeathCar and the other
	/// names resolve to that assembly's classes, not the global ones used by Race.
	/// </summary>
	static void Basic()
	{
		var speed = Obj("Speed").AddComponent<GUIText>();
		var score = Obj("Score").AddComponent<GUIText>();
		var front = Body("FWheel", "Tire");
		var rear = Body("RWheel", "Tire");
		var body = Body("Car", "Car");
		var car = body.AddComponent<basic::DeathCar>();
		car.power = 10;
		car.FWheel = front;
		car.RWheel = rear;
		car.mphDisplay = speed;
		car.NosTexture = Tex("NosTexture", 290, 30);
		body.AddComponent<basic::CarCollisions>().BoostFx = Prefab("BoostFx");
		body.AddComponent<basic::CarDestroy>().Explosion = Prefab("Explosion");

		var manager = MainCamera().AddComponent<basic::CarGameManager>();
		manager.MyScoreText = score;
		manager.PauseImg = Tex("PauseImg");
		manager.PauseIcon = Tex("PauseIcon");
		manager.BgImg = Tex("BgImg");

		var obstacle = Obj("Obstacle");
		obstacle.transform.position = new Vector3(20, 0, 0);
		var hit = obstacle.AddComponent<basic::ObjCollision>();
		hit.Points = 10.9f;
		hit.ExploFx = Prefab("Explosion");
	}

	/// <summary>
	/// Only active objects can be named, so a hidden object cannot be addressed. The exception ends
	/// the command, and Main's catch prints it.
	/// </summary>
	static GameObject Named(string name) { return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name); }
	/// <summary>
	/// Invariant culture means "0.5" parses the same way on any machine.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Key names ignore case, so "escape" gives KeyCode.Escape.
	/// </summary>
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	/// <summary>Plays one typed command (see README).</summary>
	public static void Do(string line)
	{
		// Empty entries are dropped, so extra spaces do nothing. A missing argument throws an
		// index error, which Main prints.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait": Host.Wait(Number(w[1])); break;
			// Counting stops early once the app has asked to exit.
			case "frames": for (int n = int.Parse(w[1]); n > 0 && !Host.Exited; n--) Host.Frame(); break;
			case "hold": Host.Hold(Key(w[1])); break;
			case "release": Host.Release(Key(w[1])); break;
			// Hold stamps the key with the current frame number, and Update runs before that
			// frame's number advances. So GetKeyDown is true in exactly this one frame; for
			// example, "press escape" in the menu sets gamelogic_engine.is_show_prompt.
			case "press": Host.Hold(Key(w[1])); Host.Frame(); Host.Release(Key(w[1])); break;
			case "tap": Named(w[1]).SendMessage(w[2], w.Length > 3 ? Named(w[3]) : null); break;
			case "touch":
			case "hit":
				var self = Named(w[1]);
				// The other object must be an active root. If there is none, a new one is made
				// with that name as both name and tag, placed at self's position.
				var other = Host.Objects.Find(o => o.name == w[2] && o.transform.parent == null && o.activeInHierarchy);
				if (other == null)
				{
					other = Obj(w[2], null, w[2]);
					other.transform.position = self.transform.position;
				}
				// hit passes a Collision2D built from the other object. touch passes that object's
				// Collider2D and adds one first if it has none.
				if (w[0] == "hit") self.SendMessage("OnCollisionEnter2D", new Collision2D(other));
				else self.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>());
				break;
			// The velocity takes effect through the next frames, which move the body only while
			// the time scale is above zero.
			case "speed": Named(w[1]).rigidbody2D.velocity = new Vector2(Number(w[2]), Number(w[3])); break;
			case "click": Host.Click(Number(w[1]), Number(w[2])); break;
			case "show": Show(); break;
			// PlayerPrefs keeps its values sorted, so keys print in order.
			case "prefs": foreach (var kv in PlayerPrefs.values) Host.Print(kv.Key + " = " + kv.Value); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	/// <summary>
	/// Builds a path of the same form that Find accepts, so a printed path can be typed back into
	/// tap or speed.
	/// </summary>
	static string Path(GameObject o) { return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name; }

	static void Show()
	{
		Host.Print("scene " + Host.Scenes[Application.loadedLevel] + ", time scale " + Time.timeScale);
		foreach (var o in Host.Objects.Where(o => o.activeInHierarchy))
			foreach (var c in o.GetComponents<Component>())
			{
				// Components without a case give null and print nothing. A Transform prints only
				// on a clone, so placed copies show where they went.
				string value = c switch
				{
					UILabel l => "label " + l.text,
					UISprite s => "sprite " + s.spriteName + " fill " + s.fillAmount.ToString("0.###"),
					GUIText t => "text " + t.text,
					SpriteRenderer r => "sprite " + r.sprite,
					WheelJoint2D j => "anchor " + j.anchor,
					Transform t when o.name.EndsWith("(Clone)") => "placed at " + t.position,
					Camera cam => "camera at " + cam.transform.position,
					Rigidbody2D r => "at " + r.transform.position + " velocity " + r.velocity + " torque " + r.torque,
					AudioSource a => "audio " + a.clip + (a.isPlaying ? " playing" : " stopped") + (a.loop ? " loop" : "") + " volume " + a.volume + " plays " + a.plays,
					_ => null
				};
				if (value != null) Host.Print("  " + Path(o) + ": " + value);
			}
		// Lists what the last frame's OnGUI drew, including button rectangles that can be clicked.
		foreach (var draw in Host.Draws) Host.Print("  " + draw);
	}
}

static class Program
{
	/// <summary>
	/// Gives the word after the flag. It gives null when the flag is absent or is the last word.
	/// </summary>
	static string Option(string[] args, string name)
	{
		int at = Array.IndexOf(args, name);
		return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
	}

	static void Main(string[] args)
	{
		// Prefs load before any scene starts, so the saved values are present when scripts first
		// read them.
		Host.UsePrefs(Option(args, "--prefs") ?? "playerprefs.txt");
		MainPanelActivity.interval = int.Parse(Option(args, "--ad-interval") ?? "2");
		Game.Register();
		// The word basic anywhere in the arguments selects the Basic scene instead of Splash.
		Host.Start(args.Contains("basic") ? "Basic" : "Splash");
		string line;
		while (!Host.Exited && (line = Console.ReadLine()) != null)
		{
			// With redirected input the commands are echoed, so the output reads as a transcript.
			if (Console.IsInputRedirected) Host.Print("> " + line);
			// An error ends only its own command, and the loop goes on to the next line.
			try { Game.Do(line); }
			catch (Exception e) { Host.Print("error: " + e.Message); }
		}
	}
}
