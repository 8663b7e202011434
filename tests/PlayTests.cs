using UnityEngine;
using Xunit;

/// <summary>
/// Moving and jumping, pulling the rope, resizing, checkpoints and respawn.
/// </summary>
public class PlayTests {

	static StarManager Stars() {
		GameObject go = new GameObject("Star Manager");
		go.AddComponent<AudioSource>();
		return go.AddComponent<StarManager>();
	}

	/// <summary>
	/// The level's checkpoint manager, its own trigger a fall zone at x 50.
	/// </summary>
	static CheckPointManager Manager(PlatformController p1, PlatformController p2) {
		Stars();
		CheckPointManager m = Zone("CheckPointManager", 50).AddComponent<CheckPointManager>();
		m.player1 = p1.transform;
		m.player2 = p2.transform;
		m.ropeStart = GameObject.Find("Rope").transform;
		m.ropeEnd = GameObject.Find("Rope_End").transform;
		return m;
	}

	static GameObject Zone(string name, float x) {
		return Scene.Box(name, new Vector3(x, 0.5f, 0), Vector3.one, "Trigger", true);
	}

	// Moves a player onto the floor at x and runs a frame.
	static void Put(PlatformController p, float x) {
		p.transform.position = new Vector3(x, 0.5f, 0);
		Engine.Step(1);
	}

	[Fact]
	public void PlayersRunJumpAndSlowDown() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players(0, 10);
		Engine.Step(10);
		// The stick: player 1 by deflection, player 2 at full force for any tilt. It still
		// counts with the debug keys off, and a held key then does not.
		PlatformController.allowKeyboard = false;
		Input.SetKey(KeyCode.LeftArrow, true);
		OuyaInput.SetAxis(OuyaAxis.LS_X, OuyaPlayer.player1, 0.5f);
		OuyaInput.SetAxis(OuyaAxis.LS_X, OuyaPlayer.player2, -0.5f);
		Engine.Step(1);
		PlatformController.allowKeyboard = true;
		Input.SetKey(KeyCode.LeftArrow, false);
		OuyaInput.SetAxis(OuyaAxis.LS_X, OuyaPlayer.player1, 0);
		OuyaInput.SetAxis(OuyaAxis.LS_X, OuyaPlayer.player2, 0);
		Assert.Equal(0.1f, p1.rigidbody.velocity.x, 3);
		Assert.Equal(-0.2f, p2.rigidbody.velocity.x, 3);
		// Keys speed both up to the cap.
		Input.SetKey(KeyCode.RightArrow, true);
		Input.SetKey(KeyCode.A, true);
		Engine.Step(60);
		Assert.InRange(p1.rigidbody.velocity.x, 4.8f, 5.2f);
		Assert.InRange(p2.rigidbody.velocity.x, -5.2f, -4.8f);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.A, false);
		// UpArrow and the O button jump, squish, and the scale returns.
		Input.SetKey(KeyCode.UpArrow, true);
		OuyaInput.SetButton(OuyaButton.O, OuyaPlayer.player2, true);
		Engine.Step(1);
		OuyaInput.SetButton(OuyaButton.O, OuyaPlayer.player2, false);
		foreach (PlatformController p in new[] { p1, p2 }) {
			Assert.Equal(10000 * 0.02f / 60, p.rigidbody.velocity.y, 3);
			Assert.True(p.audio.isPlaying);
		}
		Engine.Step(10);
		Assert.True(p1.transform.localScale.y > 1.1f);
		Engine.Step(40);
		Assert.True(p1.onGround);
		Assert.True(p1.transform.localScale == Vector3.one);
		// With no direction held, friction slows them.
		float v = p1.rigidbody.velocity.x;
		Engine.Step(30);
		Assert.InRange(p1.rigidbody.velocity.x, 0.2f, v / 2);
	}

	[Fact]
	public void WallGroundAndCooldownLimitMoves() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players(0, 10);
		// A Platform wall in reach stops the push; a Default one does not.
		Scene.Box("Wall", new Vector3(1.1f, 0.5f, 0), Vector3.one, "Platform");
		Scene.Box("Crate", new Vector3(-1.1f, 0.5f, 0), Vector3.one);
		// Player 2 stands on a rope piece inside a trigger: no ground to jump from.
		p2.transform.position = new Vector3(10, 5.5f, 0);
		Scene.Box("Rope Piece", new Vector3(10, 4.5f, 0), new Vector3(2, 1, 1), "Rope");
		Scene.Box("Volume", new Vector3(10, 5, 0), Vector3.one, "Trigger", true);
		Engine.Step(10);
		Scene.Hold(KeyCode.RightArrow, 5);
		Assert.Equal(0f, p1.rigidbody.velocity.x);
		Scene.Hold(KeyCode.LeftArrow, 1);
		Assert.True(p1.rigidbody.velocity.x < 0);
		Scene.Hold(KeyCode.W, 1);
		Assert.False(p2.onGround);
		Assert.False(p2.audio.isPlaying);
		// A jump needs 0.1 s since the last one (no force, so player 1 stays grounded).
		p1.SetJumpForce(0);
		bool[] jumped = new bool[3];
		foreach (int i in new[] { 0, 1, 2 }) {
			Engine.Step(i == 2 ? 5 : 1);
			p1.audio.Stop();
			Scene.Hold(KeyCode.UpArrow, 1);
			jumped[i] = p1.audio.isPlaying;
		}
		Assert.Equal(new[] { true, false, true }, jumped);
	}

	[Fact]
	public void NoInputWhilePausedLockedOrNotAllowed() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		Engine.Step(10);
		MainMenuController.GetInstance().isPaused = true;
		Scene.Hold(KeyCode.RightArrow, 3);
		MainMenuController.GetInstance().isPaused = false;
		p1.DisablePlayerControl();
		Scene.Hold(KeyCode.RightArrow, 3);
		p1.EnablePlayerControl();
		p1.isInputAllowed = false;
		Scene.Hold(KeyCode.RightArrow, 3);
		Assert.Equal(0f, p1.rigidbody.velocity.x);
		p1.isInputAllowed = true;
		Scene.Hold(KeyCode.RightArrow, 1);
		Assert.True(p1.rigidbody.velocity.x > 0);
	}

	[Fact]
	public void PullPushesMiddleJointTowardPlayer() {
		Scene.New();
		var (p1, p2) = Scene.Players();
		Engine.Step(1);
		// Joints at x 1.05, 1.5, 1.95: the middle one is 1.5 from either player.
		Rigidbody middle = GameObject.Find("Jnt_2").rigidbody;
		Scene.Hold(KeyCode.Z, 1);
		Assert.Equal(-1500 * 0.02f, middle.velocity.x, 3);
		middle.velocity = Vector3.zero;
		Scene.Hold(KeyCode.X, 1);
		Assert.Equal(1500 * 0.02f, middle.velocity.x, 3);
		middle.velocity = Vector3.zero;
		OuyaInput.SetButton(OuyaButton.A, OuyaPlayer.player1, true);
		Engine.Step(1);
		OuyaInput.SetButton(OuyaButton.A, OuyaPlayer.player1, false);
		Assert.Equal(-1500 * 0.02f, middle.velocity.x, 3);
	}

	[Fact]
	public void PullWithoutJointsLogsError() {
		Scene.New();
		var (p1, p2) = Scene.Players();
		Object.Destroy(GameObject.Find("Rope"));
		Engine.Step(1);
		var err = System.Console.Error;
		var log = new System.IO.StringWriter();
		System.Console.SetError(log);
		Scene.Hold(KeyCode.Z, 1);
		System.Console.SetError(err);
		Assert.Contains("Wrong Joints Number", log.ToString());
	}

	[Fact]
	public void ResizeScalesForcesAndRespawnRestoresSavedSizes() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		CheckPointManager m = Manager(p1, p2);
		m.keepPhysicsProperties = true;
		Engine.Step(20);
		var info = new CheckPointManager.ResizeInfo();
		// Scale 2: size x2, forces and mass x3.8, jump x3.648.
		p1.ResizeCharacterAndForces(2);
		p1.CopyToResizeInfo(ref info);
		Assert.Equal(new Vector3(2, 2, 2), p1.transform.localScale);
		Assert.Equal(114000f, info.moveForceOnGround.x, 0);
		Assert.Equal(57000f, info.moveForceInAir.x, 0);
		Assert.Equal(36480f, info.jumpForce.y, 0);
		Assert.Equal(228f, info.mass, 2);
		p1.SetJumpForce(7000);
		m.setCheckpoint(p1.transform.position);
		// Absolute resize changes only the size.
		p1.ResizeCharacterAbsolute(0.5f);
		p1.SetJumpForce(100);
		p1.CopyToResizeInfo(ref info);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), info.localScale);
		Assert.Equal(228f, info.mass, 2);
		m.PreRespawn();
		Engine.Step(30);
		p1.CopyToResizeInfo(ref info);
		Assert.Equal(new Vector3(2, 2, 2), p1.transform.localScale);
		Assert.Equal(new Vector3(2, 2, 2), info.localScale);
		Assert.Equal(7000f, info.jumpForce.y);
		Assert.Equal(228f, info.mass, 2);
	}

	[Fact]
	public void SpikeRespawnsBothPlayersAtCheckpoint() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		CheckPointManager m = Manager(p1, p2);
		m.spikeDeath = new AudioClip();
		// Platforms moved by two buttons, and two buttons to raise.
		var plats = new TwoButtonManager[2];
		var buttons = new Button[2];
		for (int i = 0; i < 2; i++) {
			plats[i] = new GameObject("Platform").AddComponent<TwoButtonManager>();
			plats[i].deltaOnX = 1;
			buttons[i] = new GameObject("Button").AddComponent<Button>();
		}
		m.platform1 = plats[0];
		m.platform2 = plats[1];
		m.resetButton1 = buttons[0];
		m.resetButton2 = buttons[1];
		var stars = new StarScript[2];
		for (int i = 0; i < 2; i++) {
			stars[i] = Zone("Star", 5 + 15 * i).AddComponent<StarScript>();
			stars[i].starManager = Object.FindObjectOfType(typeof(StarManager)) as StarManager;
		}
		Zone("CheckPoint", 10).AddComponent<CheckPoint>();
		Zone("Spike", 30).AddComponent<SpikeScript>();
		GameObject rope = GameObject.Find("Rope");
		Engine.Step(20);
		// A star, the checkpoint, a star, buttons pressed, then the spike.
		Put(p1, 5);
		Put(p1, 10);
		Put(p1, 20);
		plats[0].setButtonPressed(1, true);
		plats[0].setButtonPressed(2, true);
		buttons[0].transform.position = new Vector3(0, -0.25f, 0);
		p2.rigidbody.velocity = new Vector3(3, 0, 0);
		Engine.Step(10);
		Put(p1, 30);
		Assert.Equal(m.spikeDeath, m.audio.clip);
		Assert.True(m.audio.isPlaying);
		Engine.Step(4);
		Assert.Equal(30f, p1.transform.position.x);
		Engine.Step(1);
		Assert.Equal(new Vector3(10, 0.5f, 0), p1.transform.position);
		Assert.Equal(new Vector3(13, 0.5f, 0), p2.transform.position);
		Assert.Equal(Vector3.zero, p2.rigidbody.velocity);
		// A new rope with joints, the hinges on its two ends.
		Engine.Step(1);
		GameObject newRope = GameObject.Find("Rope");
		Assert.True(rope == null);
		Assert.Same(newRope.transform, GameObject.Find("Jnt_1").transform.parent);
		Assert.Same(newRope.rigidbody, p1.hingeJoint.connectedBody);
		Assert.Same(GameObject.Find("Rope_End").rigidbody, p2.hingeJoint.connectedBody);
		// Only the star after the checkpoint comes back.
		Assert.Equal(1, stars[0].starManager.numOfStars);
		Assert.False(stars[0].renderer.enabled);
		Assert.True(stars[1].renderer.enabled);
		Assert.Equal(Vector3.zero, plats[0].transform.position);
		// Control returns 0.5 s after the respawn.
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.Step(22);
		Assert.Equal(0f, p1.rigidbody.velocity.x);
		Engine.Step(3);
		Assert.True(p1.rigidbody.velocity.x > 0);
		Engine.Step(30);
		Assert.Equal(0f, buttons[0].transform.position.y);
	}

	[Fact]
	public void TrapCheckpointFallZoneAndDeathSoundLimit() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		CheckPointManager m = Manager(p1, p2);
		Transform trap = new GameObject("Trap").transform;
		TrapTriggerScript spring = Zone("Trap Trigger", 10).AddComponent<TrapTriggerScript>();
		spring.trap = trap;
		spring.trapOffset = new Vector3(0, -2, 0);
		Zone("Trap CheckPoint", 20).AddComponent<CheckPointForTrap>().trapTrigger = spring.gameObject;
		Zone("Spike", 30).AddComponent<SpikeScript>();
		Engine.Step(20);
		Put(p1, 10);
		Engine.Step(60);
		Assert.Equal(new Vector3(0, -2, 0), trap.position);
		// The trap checkpoint resets the sprung trap.
		Put(p1, 20);
		Assert.Equal(Vector3.zero, trap.position);
		// The manager's own trigger kills; the sound plays at most every 0.3 s.
		Put(p1, 50);
		Assert.True(m.audio.isPlaying);
		m.audio.Stop();
		Engine.Step(5);
		Assert.Equal(20f, p1.transform.position.x);
		bool[] sound = new bool[2];
		for (int i = 0; i < 2; i++) {
			Put(p1, 30);
			sound[i] = m.audio.isPlaying;
			Engine.Step(10);
			Assert.Equal(20f, p1.transform.position.x);
		}
		Assert.Equal(new[] { false, true }, sound);
	}

	[Fact]
	public void KillZoneSendsOnlyThatPlayerBack() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		var split = new GameObject("Split Manager").AddComponent<SplitScreenCheckPointManager>();
		split.player1 = p1.transform;
		split.player2 = p2.transform;
		split.starManager1 = Stars();
		split.starManager2 = Stars();
		Zone("CheckPoint", 10).AddComponent<CheckPointForSplitScreen>();
		Zone("Kill Zone", 20).AddComponent<PlayerDead>();
		Engine.Step(20);
		Put(p1, 10);
		Put(p2, 5);
		Put(p1, 20);
		// After 0.5 s the fade starts; its callback moves player 1.
		Engine.Step(26);
		Assert.Equal(20f, p1.transform.position.x);
		Engine.Step(10);
		Assert.Equal(new Vector3(10, 0.5f, 0), p1.transform.position);
		Assert.Equal(5f, p2.transform.position.x);
	}
}
