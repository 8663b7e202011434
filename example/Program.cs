// The engine's host part for a person: builds the "MainMenu" and "Level 1" scenes from the game's
// scripts and plays them from standard input, one line per step: "<keys> <frames>" holds KeyCode
// names joined by '+' (e.g. "RightArrow+UpArrow 5") for that many frames, "- <frames>" waits.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program {
	/// <summary>
	/// Name of the level whose objects were last built. Frame compares it with
	/// Application.loadedLevelName so that each level is built once, on the first frame that
	/// reports it.
	/// </summary>
	static string built;
	/// <summary>
	/// Set by BuildLevel1 and read by Print, which uses these fields only while built is "Level 1".
	/// </summary>
	static PlatformController player1, player2;
	static StarManager starManager;
	static CheckPointManager checkPointManager;

	static void Main() {
		Application.LoadLevel("MainMenu");
		if (!Frame()) {
			return;
		}
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A command must split into exactly two words, and the second must parse as an int.
			// For example, "RightArrow+UpArrow 5" holds both arrows for 5 frames, and "- 10" holds
			// nothing for 10 frames.
			string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 2 || !int.TryParse(parts[1], out int frames)) {
				Console.WriteLine("expected: <keys> <frames>, e.g. RightArrow+UpArrow 5, or - 10 to wait");
				continue;
			}
			// Key names match KeyCode without regard to case.
			KeyCode[] keys = parts[0] == "-" ? new KeyCode[0] : Array.ConvertAll(parts[0].Split('+'), k => Enum.Parse<KeyCode>(k, true));
			// The keys stay held for every frame of this command and are released only after the
			// last one.
			Array.ForEach(keys, k => Input.SetKey(k, true));
			bool running = true;
			// With zero or negative frames no frame runs, but the state is still printed. A false
			// from Frame stops the loop early, and the keys are still released before returning.
			for (int i = 0; i < frames && running; i++) {
				running = Frame();
			}
			Array.ForEach(keys, k => Input.SetKey(k, false));
			if (!running) {
				return;
			}
			Print();
		}
	}

	/// <summary>
	/// Runs one frame, then builds the scene the game has loaded; false once the game ends.
	/// </summary>
	static bool Frame() {
		// The game's scripts run first. A level switch, or a quit, shows up only after this step.
		Engine.Step();
		if (Engine.quitRequested) {
			Console.WriteLine("Quit");
			return false;
		}
		string level = Application.loadedLevelName;
		// Engine clears every object when a level loads, so a changed name means an empty scene
		// that needs building.
		if (level == built) {
			return true;
		}
		// Set before building, so an unknown level is reported once and then ends the run.
		built = level;
		if (level == "MainMenu") {
			BuildMainMenu();
		}
		else if (level == "Level 1") {
			BuildLevel1();
		}
		else {
			Console.WriteLine("\"" + level + "\" is not part of the example");
			return false;
		}
		return true;
	}

	static void BuildMainMenu() {
		GameObject mainGroup = Group("Main Group");
		GameObject levelGroup = Group("Level Select Group");
		GameObject newGame = Item<MI_NewGame>("New Game", mainGroup).gameObject;
		MI_LevelSelect levelSelect = Item<MI_LevelSelect>("Level Select", mainGroup);
		levelSelect._MainMenuGroup = mainGroup;
		levelSelect._LevelSelectMenuGroup = levelGroup;
		GameObject quit = Item<MI_Quit>("Quit", mainGroup).gameObject;
		GameObject[] levels = new GameObject[3];
		// The three level items get levels 1, 2 and 3 and sit in the level select group beside
		// Back.
		for (int i = 0; i < 3; i++) {
			MI_SelectLevel item = Item<MI_SelectLevel>("Level " + (i + 1), levelGroup);
			item.level = i + 1;
			levels[i] = item.gameObject;
		}
		MI_SelectLevelReturn back = Item<MI_SelectLevelReturn>("Back", levelGroup);
		back._MainMenuGroup = mainGroup;
		back._LevelSelectMenuGroup = levelGroup;
		MainMenuController menu = new GameObject("Main Menu").AddComponent<MainMenuController>();
		menu.isMainMenu = true;
		// Index 3 is the first level item, as MI_LevelSelect expects.
		menu.MenuItems = new[] { newGame, levelSelect.gameObject, quit, levels[0], levels[1], levels[2], back.gameObject };
	}

	static void BuildLevel1() {
		// The size becomes the scale, so the floor covers x from -15 to 65 and y from -1 to 0. Its
		// top is at y 0.
		Box("Floor", new Vector3(25, -0.5f, 0), new Vector3(80, 1, 1), "Platform", false);
		// Each player is a unit box at y 0.5, resting on the floor top. Player 2 starts 3 units to
		// the right.
		player1 = Player("Player 1", OuyaPlayer.player1, 0f);
		player2 = Player("Player 2", OuyaPlayer.player2, 3f);
		player1.anotherPlayer = player2.gameObject;
		player2.anotherPlayer = player1.gameObject;
		// The rope runs from x 0.6 to 2.4, between the two players.
		QuickRope2 rope = QuickRope2.Create(new Vector3(0.6f, 0.5f, 0), new Vector3(2.4f, 0.5f, 0), BasicRopeTypes.Mesh);
		rope.ApplyRopeSettings();
		player1.hingeJoint.connectedBody = rope.rigidbody;
		// Create named the end object "Rope_End", and this level has only one rope, so Find
		// returns that end.
		player2.hingeJoint.connectedBody = GameObject.Find("Rope_End").rigidbody;

		starManager = new GameObject("Star Manager").AddComponent<StarManager>();
		starManager.gameObject.AddComponent<AudioSource>();
		// The manager's own trigger below the floor is the fall zone.
		GameObject manager = Box("CheckPointManager", new Vector3(25, -20, 0), new Vector3(200, 2, 10), "Trigger", true);
		checkPointManager = manager.AddComponent<CheckPointManager>();
		checkPointManager.ropeStart = rope.transform;
		checkPointManager.ropeEnd = GameObject.Find("Rope_End").transform;
		checkPointManager.player1 = player1.transform;
		checkPointManager.player2 = player2.transform;

		// Two stars at x 8 and x 10, half a unit above the floor top.
		foreach (float x in new[] { 8f, 10f }) {
			StarScript star = Box("Star", new Vector3(x, 0.5f, 0), new Vector3(0.5f, 0.5f, 1), "Trigger", true).AddComponent<StarScript>();
			star.starManager = starManager;
		}
		Box("Check Point", new Vector3(14, 1, 0), new Vector3(1, 2, 1), "Trigger", true).AddComponent<CheckPoint>();
		Box("Spike", new Vector3(20, 0.25f, 0), new Vector3(1, 0.5f, 1), "Trigger", true).AddComponent<SpikeScript>();
		GameObject platform = Box("Button Platform", new Vector3(30, 3, 0), new Vector3(4, 0.5f, 1), "Platform", false);
		Button button = Box("Button", new Vector3(26, 0.1f, 0), new Vector3(1, 0.2f, 1), "Trigger", true).AddComponent<Button>();
		button.platform = platform.transform;
		button.deltaOnY = 1f;

		PlayerContainer container = new GameObject("Player Container").AddComponent<PlayerContainer>();
		container.Player1 = player1.gameObject;
		container.Player2 = player2.gameObject;
		GameObject cam = new GameObject("Main Camera");
		// This tag is how Camera.main finds this camera.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(1.5f, 2, -10);
		// This gives a view 16 world units high.
		cam.AddComponent<Camera>().orthographicSize = 8f;
		cam.AddComponent<AudioSource>();
		cam.AddComponent<CameraFollow>().playerContainer = container;

		GameObject pause = Group("Pause Menu");
		GameObject resume = Item<PMI_Resume>("Resume", pause).gameObject;
		GameObject lastCheckPoint = Item<PMI_LastCheckPoint>("Last Checkpoint", pause).gameObject;
		GameObject mainMenu = Item<PMI_MainMenu>("Main Menu", pause).gameObject;
		// This second MainMenuController serves as the pause menu. Its isMainMenu is left false.
		pause.AddComponent<MainMenuController>().MenuItems = new[] { resume, lastCheckPoint, mainMenu };
	}

	static PlatformController Player(string name, OuyaPlayer slot, float x) {
		GameObject go = Box(name, new Vector3(x, 0.5f, 0), Vector3.one, "Player", false);
		go.tag = "Player";
		// A held key reaches maxHorzSpeed in about half a second.
		go.AddComponent<Rigidbody>().mass = 70f;
		go.AddComponent<HingeJoint>();
		PlatformController controller = go.AddComponent<PlatformController>();
		controller.player = slot;
		// The sensor's local offset and scale stay in world units because the player's scale is 1.
		// For a player at y 0.5, it spans y -0.15 to 0.05, so it overlaps the floor top at 0.
		GameObject sensor = new GameObject(name + " Ground Check");
		sensor.transform.parent = go.transform;
		sensor.transform.localPosition = new Vector3(0, -0.55f, 0);
		sensor.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
		sensor.AddComponent<BoxCollider>().isTrigger = true;
		sensor.AddComponent<CheckCollideGroundScript>();
		return controller;
	}

	/// <summary>
	/// The scale is set to size, and the BoxCollider keeps its unit size, so its bounds equal the
	/// box.
	/// </summary>
	static GameObject Box(string name, Vector3 position, Vector3 size, string layer, bool trigger) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.localScale = size;
		go.layer = LayerMask.NameToLayer(layer);
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<AudioSource>();
		return go;
	}

	static GameObject Group(string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<SubMenuGroup>();
		return go;
	}

	/// <summary>
	/// Gives the menu item a child object of the group, with a MeshRenderer the item can use.
	/// </summary>
	static T Item<T>(string name, GameObject group) where T : MenuObject, new() {
		GameObject go = new GameObject(name);
		go.transform.parent = group.transform;
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<T>();
	}

	static void Print() {
		// The invariant culture keeps the decimal point fixed, for example "t=1.20 level=Level 1".
		string text = string.Format(CultureInfo.InvariantCulture, "t={0:F2} level={1}", Time.time, built);
		MainMenuController menu = MainMenuController.GetInstance();
		// Selection is listed only while a main or paused menu is showing.
		if (menu != null && (menu.isMainMenu || menu.isPaused)) {
			foreach (GameObject item in menu.MenuItems) {
				if (item.GetComponent<MenuObject>().isSelected) {
					text += " selected=\"" + item.name + "\"";
				}
			}
		}
		if (built == "Level 1") {
			// The last-checkpoint position is a private field, so it is read by reflection.
			text += " p1=" + player1.transform.position + " v1=" + player1.rigidbody.velocity
				+ " p2=" + player2.transform.position + " v2=" + player2.rigidbody.velocity
				+ " stars=" + starManager.numOfStars + " checkpoint=" + typeof(CheckPointManager)
				.GetField("lastCheckpointPos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(checkPointManager);
		}
		Console.WriteLine(text);
	}
}
