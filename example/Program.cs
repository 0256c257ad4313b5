// The host's part: builds the scenes as the editor would, turns typed commands into clicks, key presses
// and collisions, and runs the frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {

	/// <summary>
	/// These statics are shared by Build, Command and State. The counter is set only when boot is
	/// built. The others are set again every time level_01 is built, so after a restart they refer
	/// to the new scene's objects.
	/// </summary>
	public static RetryCounter counter;
	public static GameManager manager;
	public static PlayerController player;
	public static FrontCollider front;
	public static Hazard hazard;
	public static Collider2D floor;
	public static CameraScript cameraScript;

	// Scene 0 holds what lives across loads and hands over to level_01.
	public static void Start () {
		// Clearing objects and coroutines lets Start be called again, as each test does, and begin
		// from an empty world with time at zero and no pending key or quit.
		Engine.Reset();
		Engine.buildList = new() { "boot", "level_01" };
		Engine.builder = Build;
		Engine.Build("boot");
		Application.LoadLevel("level_01");
	}

	/// <summary>
	/// The GameObject constructor registers the object with Engine, so it becomes part of the
	/// scene. Setting the parent matters because activeInHierarchy and GetComponentInParent follow
	/// that chain.
	/// </summary>
	static T Add<T> (string name, string tag = null, Transform parent = null) where T : Component, new() {
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static void Build (string scene) {
		if (scene == "boot") {
			counter = Add<RetryCounter>("counter");
			counter.chartboostAPPID = "example-app-id";
			counter.chartboostAPPSignature = "example-app-signature";
			Add<RemainActive>("music");
			return;
		}
		player = Add<PlayerController>("player", "player");
		front = Add<FrontCollider>("front", null, player.transform);
		floor = Add<Collider2D>("floor", "floor");
		hazard = Add<Hazard>("hazard", "hazard");
		// The hit command passes the player's collider, found here through GetComponent, as the
		// argument to OnTriggerEnter2D.
		foreach (var c in new Component[] { player, front, hazard }) c.gameObject.AddComponent<Collider2D>();
		cameraScript = Add<CameraScript>("camera");
		cameraScript.target = player.transform;
		(cameraScript.xOffset, cameraScript.yOffset) = (3, 1);
		// All these fields are filled while Engine.building is true, which delays Awake until
		// Build returns. Awake therefore sees the fully wired scene.
		var m = manager = Add<GameManager>("manager");
		m.gameObject.AddComponent<AudioSource>();
		m.speed = 6;
		m.scoreSound = new AudioClip { name = "score" };
		m.deathSound = new AudioClip { name = "death" };
		m.scoreText = Add<Text>("score");
		m.scoreText.gameObject.AddComponent<Animator>();
		m.playButton = Add<Button>("play");
		m.leaderBoardButton = Add<Button>("leaderboard");
		m.achievementButton = Add<Button>("achievements");
		m.restartButton = Add<Button>("restart");
		m.logoImage = Add<Image>("logo");
		m.exitButton = Add<Image>("quit-prompt");
		m.buttonText = Add<Text>("quit-text");
		// The counter comes from the boot scene built earlier, not from this one.
		m.counter = counter;
		player.manager = m;
	}

	// Runs a command and its frames; false for one it does not know.
	public static bool Command (string line) {
		var words = line.Split(' ');
		float seconds = 0;
		switch (words[0]) {
			case "play": manager.StartMenu(false); break;
			case "restart": manager.RestartLevel(); break;
			// SendMessage calls OnTriggerEnter2D on every component of the hazard's GameObject
			// that has such a method.
			case "hit": hazard.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>()); break;
			case "crash": front.gameObject.SendMessage("OnTriggerEnter2D", floor); break;
			// At the start of the next frame pressed moves into Input.down, so GetKeyDown sees
			// Escape for exactly that one frame.
			case "esc": Input.pressed = KeyCode.Escape; break;
			// If the argument is missing or does not parse, the when clause fails and the command
			// falls through to default.
			case "wait" when words.Length == 2 && float.TryParse(words[1], out seconds): break;
			default: return false;
		}
		// The frame count is the rounded number of seconds divided by deltaTime, with a minimum of
		// one. For example, wait 1.9 at 0.02 runs 95 frames, and any other command runs one. The
		// loop stops early once Quit has been called.
		for (int n = Math.Max(1, (int)MathF.Round(seconds / Time.deltaTime)); n > 0 && !Application.quit; n--) Engine.Frame();
		return true;
	}

	/// <summary>
	/// The summary lists, in this fixed order, the names of the menu elements whose object is
	/// active and whose component is enabled. It then gives the score text, the prompt alpha to two
	/// decimals, the camera position and the retry count.
	/// </summary>
	public static string State () {
		var menu = new Behaviour[] { manager.playButton, manager.leaderBoardButton, manager.achievementButton, manager.restartButton,
			manager.logoImage, manager.scoreText, manager.exitButton };
		var at = cameraScript.transform.position;
		return $"shown: {string.Join(" ", menu.Where(b => b.gameObject.activeInHierarchy && b.enabled).Select(b => b.gameObject.name))}"
			+ $" | score text {manager.scoreText.text} | prompt alpha {manager.exitButton.color.a:0.00}"
			+ $" | camera {at.x},{at.y},{at.z} | retries {counter.numberOfRetries}";
	}

	static void Main () {
		Start();
		Console.WriteLine(State());
		// The loop ends at end of input or after a quit. An unknown command prints the list of
		// commands instead of the state.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
			Console.WriteLine(Command(line) ? State() : "commands: play, restart, hit, crash, esc, wait S");
	}
}
