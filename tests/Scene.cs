using UnityEngine;
using Xunit;

// The stand-in holds one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the few objects a test needs, as a level would.
/// </summary>
static class Scene {

	/// <summary>
	/// Empties the scene; every test starts here.
	/// </summary>
	public static void New() {
		Engine.Reset();
	}

	public static GameObject Box(string name, Vector3 position, Vector3 size, string layer = "Default", bool trigger = false) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.localScale = size;
		go.layer = LayerMask.NameToLayer(layer);
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<AudioSource>();
		return go;
	}

	public static GameObject Floor(float y = 0f) {
		return Box("Floor", new Vector3(0, y - 0.5f, 0), new Vector3(200, 1, 1), "Platform");
	}

	/// <summary>
	/// A Player as the scripts expect it, with its ground sensor as an untagged child trigger.
	/// </summary>
	public static PlatformController Player(string name, OuyaPlayer slot, Vector3 position) {
		GameObject go = Box(name, position, Vector3.one, "Player");
		go.tag = "Player";
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = 60f;
		go.AddComponent<HingeJoint>();
		PlatformController controller = go.AddComponent<PlatformController>();
		controller.player = slot;
		GameObject sensor = new GameObject(name + " Ground Check");
		sensor.transform.parent = go.transform;
		sensor.transform.localPosition = new Vector3(0, -0.55f, 0);
		sensor.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
		sensor.AddComponent<BoxCollider>().isTrigger = true;
		sensor.AddComponent<CheckCollideGroundScript>();
		return controller;
	}

	/// <summary>
	/// Both players on the floor, tied by a rope, with the pause menu every level has.
	/// </summary>
	public static (PlatformController, PlatformController) Players(float x1 = 0f, float x2 = 3f) {
		PauseMenu();
		PlatformController p1 = Player("Player 1", OuyaPlayer.player1, new Vector3(x1, 0.5f, 0));
		PlatformController p2 = Player("Player 2", OuyaPlayer.player2, new Vector3(x2, 0.5f, 0));
		p1.anotherPlayer = p2.gameObject;
		p2.anotherPlayer = p1.gameObject;
		Rope(p1, p2);
		return (p1, p2);
	}

	public static QuickRope2 Rope(PlatformController p1, PlatformController p2) {
		QuickRope2 rope = QuickRope2.Create(p1.transform.position + new Vector3(0.6f, 0, 0),
			p2.transform.position - new Vector3(0.6f, 0, 0), BasicRopeTypes.Mesh);
		rope.useGravity = false;
		rope.ApplyRopeSettings();
		p1.hingeJoint.connectedBody = rope.rigidbody;
		p2.hingeJoint.connectedBody = GameObject.Find("Rope_End").rigidbody;
		return rope;
	}

	public static MainMenuController PauseMenu() {
		GameObject menu = new GameObject("Pause Menu");
		menu.AddComponent<SubMenuGroup>();
		MainMenuController controller = menu.AddComponent<MainMenuController>();
		controller.MenuItems = new GameObject[0];
		return controller;
	}

	public static void Hold(KeyCode key, int frames) {
		Input.SetKey(key, true);
		Engine.Step(frames);
		Input.SetKey(key, false);
	}
}
