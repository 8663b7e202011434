/*
 * Xunit tests that build small scenes with the Scene helpers, move players by setting their
 * transforms, advance time with Engine.Step, and then check game components: star pickup and
 * scoring, buttons driving platforms, the rope cutter, the falling platform that loads level 2,
 * and the level 2 ending. Each test starts from Scene.New and Scene.Floor and sets up the pieces
 * it needs through the helpers, which fill the public fields those components read. Assertions
 * come only after stepping, so they see what the triggers did during those frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Stars and score, buttons and platforms, cutting the rope, level ends.
/// </summary>
public class ObjectTests {

	/// <summary>
	/// Puts a player at floor height at x and runs two frames, so the assertion that follows sees
	/// the enter and exit effects of the move.
	/// </summary>
	static void Put(PlatformController p, float x) {
		p.transform.position = new Vector3(x, 0.5f, 0);
		Engine.Step(2);
	}

	static void At(float x, float y, Transform t) {
		// The failure message carries the object's name and its actual position, so a wrong trace
		// shows where the object ended up.
		Assert.True(t.position == new Vector3(x, y, 0), t.name + " at " + t.position);
	}

	static GameObject Zone(string name, float x, float size = 1f) {
		// A size-by-size box centred at floor height, built with the "Trigger" argument and true;
		// tests use it as a star, button or end zone.
		return Scene.Box(name, new Vector3(x, 0.5f, 0), new Vector3(size, size, 1), "Trigger", true);
	}

	static StarManager Stars() {
		StarManager m = new GameObject("Stars").AddComponent<StarManager>();
		// The AudioSource is needed because the tests read m.audio.clip; ding and wrongStar are
		// separate clips so Assert.Same can tell which one played.
		m.gameObject.AddComponent<AudioSource>();
		m.ding = new AudioClip();
		m.wrongStar = new AudioClip();
		return m;
	}

	static StarScript Star(StarManager m, StarTypes type, float x) {
		StarScript s = Zone("Star", x).AddComponent<StarScript>();
		s.starType = type;
		s.starManager = m;
		return s;
	}

	static GUIText Board(OuyaPlayer player) {
		GameObject go = new GameObject("Score");
		go.AddComponent<ScoreBoardScript>().player = player;
		// Returns the GUIText so tests can read both its text and whether it is shown.
		return go.AddComponent<GUIText>();
	}

	[Fact]
	public void StarsCountOnceForTheirPlayer() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		StarManager m = Stars();
		GUIText b1 = Board(OuyaPlayer.player1), b2 = Board(OuyaPlayer.player2);
		GameObject icon = new GameObject("Icon");
		icon.AddComponent<GUITexture>();
		// The icon watches player 1's board, so it shows and hides along with b1.
		icon.AddComponent<GUIStarScript>().guiScoreObject = b1.gameObject;
		StarScript star = Star(m, StarTypes.Star, 10), only2 = Star(m, StarTypes.Player2Star, 20),
			only1 = Star(m, StarTypes.Player1Star, 30), both = Star(m, StarTypes.CombinedStar, 40);
		Engine.Step(2);
		Assert.False(icon.guiTexture.enabled || b1.enabled); // "0" hides the GUI star
		Put(p1, 10);
		Assert.Equal(1, m.numOfStars);
		Assert.False(star.renderer.enabled || star.collider.enabled);
		Assert.Same(m.ding, m.audio.clip);
		Assert.True(m.audio.isPlaying);
		Put(p2, 10); // collected once
		Assert.Equal(1, m.numOfStars);
		m.ResetTempStarList(); // a checkpoint keeps it
		// Player 1 touching player 2's star plays wrongStar and leaves the star visible for player
		// 2 to take.
		Put(p1, 20); // player 2's star stays for player 1
		Assert.Same(m.wrongStar, m.audio.clip);
		Assert.True(only2.renderer.enabled);
		Put(p2, 20);
		Put(p1, 30);
		Put(p2, 40);
		Put(p1, 40);
		// Player 1 holds only1, and player 2 holds only2 plus the combined star, which it reached
		// at x 40 before player 1 did.
		Assert.Equal((1, 2), (m.player1Score, m.player2Score));
		Assert.Equal(("1", "2"), (b1.text, b2.text));
		Assert.True(icon.guiTexture.enabled && b1.enabled);
		// A respawn takes back all since the checkpoint but the combined star.
		m.ResetStarsAfterRespawn();
		Engine.Step(1);
		// Trace: the plain star came before the checkpoint and stays, so numOfStars is 1; only1
		// and only2 come back, so player 1 drops to 0; the combined star is kept, so player 2
		// keeps 1.
		Assert.Equal((1, 0, 1), (m.numOfStars, m.player1Score, m.player2Score));
		Assert.True(only1.renderer.enabled && only2.collider.enabled);
		Assert.False(star.renderer.enabled || both.renderer.enabled);
		Assert.False(icon.guiTexture.enabled);
		// A star credited to a player is taken back from that player
		m.player2ScoreBoard = b2;
		m.AddStar(OuyaPlayer.player2, star);
		m.ResetStarsAfterRespawn();
		Assert.Equal((1, 0, 1), (m.numOfStars, m.player1Score, m.player2Score));
	}

	static Button Press(Button.ButtonType type, float x, Transform platform) {
		Button b = Zone("Button", x).AddComponent<Button>();
		b.buttonType = type;
		b.platform = platform;
		// Each press moves the lift by a multiple of this delta: after 50 frames the lift at (10,
		// 5) stands at (13, 9), that is (3, 4).
		b.deltaOnX = 0.6f;
		b.deltaOnY = 0.8f;
		b.buttonDown = new AudioClip();
		b.buttonUp = new AudioClip();
		return b;
	}

	static Transform Lift(float x) {
		return Scene.Box("Lift", new Vector3(x, 5, 0), Vector3.one, "Platform").transform;
	}

	[Fact]
	public void ButtonsMovePlatforms() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		Transform alone = Lift(10), once = Lift(20), pair = Lift(30);
		Button a = Press(Button.ButtonType.StandAloneButton, 10, alone);
		Press(Button.ButtonType.OnePress, 20, once);
		TwoButtonManager manager = pair.gameObject.AddComponent<TwoButtonManager>();
		manager.deltaOnY = 1;
		// The first combined button keeps its default buttonID, and the second is given 2; both
		// point at the lift that carries the TwoButtonManager.
		Press(Button.ButtonType.TwoButtonsCombined, 30, null).twoButtonManager = pair;
		Button second = Press(Button.ButtonType.TwoButtonsCombined, 40, null);
		second.twoButtonManager = pair;
		second.buttonID = 2;
		Put(p1, 10);
		Engine.Step(50);
		At(13, 9, alone);
		At(10, 0.25f, a.transform);
		Assert.Same(a.buttonDown, a.audio.clip);
		Assert.True(a.audio.isPlaying);
		Put(p2, 10);
		Put(p1, 0); // one player still on it
		Engine.Step(50);
		At(13, 9, alone);
		// Moving player 2 off the button as well releases it, so the lift and the button both go
		// back to where they started.
		Put(p2, 3);
		Engine.Step(50);
		At(10, 5, alone);
		At(10, 0.5f, a.transform);
		Assert.Same(a.buttonUp, a.audio.clip);
		Put(p1, 20);
		Put(p1, 0);
		Engine.Step(50);
		At(23, 9, once); // one press stays
		Put(p1, 30);
		Engine.Step(50);
		At(30, 5, pair); // one of two buttons does nothing
		Put(p2, 40);
		Engine.Step(50);
		// The pair moves only while both buttons are held: it rises by 5 with deltaOnY 1 and sinks
		// again once player 1 leaves.
		At(30, 10, pair);
		Put(p1, 0);
		Engine.Step(50);
		At(30, 5, pair);
	}

	[Fact]
	public void CutterSplitsRopeOnce() {
		for (int load = 0; load < 2; load++) { // a reloaded level cuts again
			Scene.New();
			Scene.Floor();
			var (p1, p2) = Scene.Players();
			Stars();
			GameObject go = new GameObject("CheckPointManager");
			go.AddComponent<AudioSource>();
			CheckPointManager cp = go.AddComponent<CheckPointManager>();
			cp.ropeStart = GameObject.Find("Rope").transform;
			cp.ropeEnd = GameObject.Find("Rope_End").transform;
			cp.player1 = p1.transform;
			cp.player2 = p2.transform;
			cp.ropeCut = new AudioClip();
			Engine.Step(55); // joints get CutTheRope after 1 s
			// Joints at x 1.05, 1.5, 1.95: the blade touches the middle one from above.
			GameObject cutter = Scene.Box("Rope Cutter", new Vector3(1.5f, 0.8f, 0), Vector3.one * 0.2f);
			Engine.Step(1);
			// After the cut, player 1 still hangs on "Rope" and player 2 on "Rope_End". The two
			// halves sit at 0.6 and 2.4, and the new end "RopeEnd1" takes the cut joint's x of
			// 1.5.
			Rigidbody left = p1.hingeJoint.connectedBody, right = p2.hingeJoint.connectedBody;
			Assert.Equal(("Rope", "Rope_End"), (left.name, right.name));
			At(0.6f, 0.5f, left.transform);
			At(2.4f, 0.5f, right.transform);
			At(1.5f, 0.5f, GameObject.Find("RopeEnd1").transform);
			// After the cut, both players have a jumping force of 7000.
			Assert.Equal((7000, 7000), (p1.jumpingForce, p2.jumpingForce));
			Assert.Same(cp.ropeCut, cp.audio.clip);
			Assert.True(cp.audio.isPlaying);
			// Only once: a joint of the new rope touching the blade cuts nothing.
			Engine.Step(70);
			Assert.NotNull(GameObject.Find("Jnt_1").GetComponent<CutTheRope>());
			cutter.transform.position = new Vector3(1.95f, 0.8f, 0);
			Engine.Step(50);
			Assert.Same(left, p1.hingeJoint.connectedBody);
			Assert.Same(right, p2.hingeJoint.connectedBody);
		}
	}

	[Fact]
	public void FallingPlatformLoadsLevel2() {
		// Run once with PlayerLevel at 0 and once at 2, so the final check covers both raising it
		// to 1 and keeping a higher value.
		foreach (int had in new[] { 0, 2 }) { // a higher PlayerLevel is kept
			Scene.New();
			Scene.Floor();
			var (p1, p2) = Scene.Players(-3);
			PlayerPrefs.SetInt("PlayerLevel", had);
			GameObject cam = new GameObject("Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>().Play();
			FallingPlatform fall = Zone("Fall", 0).AddComponent<FallingPlatform>();
			fall.fallingPlatform = Lift(10);
			fall.shakeAmount = Vector3.one;
			Put(p1, 0);
			Engine.Step(28);
			Assert.True(cam.transform.position != Vector3.zero); // shakes
			Assert.True(fall.fallingPlatform.position.y < 4);
			// The falling platform starts its own sound and stops the camera's sound.
			Assert.True(fall.audio.isPlaying && !cam.audio.isPlaying);
			Engine.Step(160); // 3.8 s: fading
			Assert.True(iTween.CameraFadeAdd().guiTexture.color.a > 0.2f);
			Assert.Equal("", Application.loadedLevelName);
			// 188 frames (about 3.8 s) have passed and the level is not loaded yet; 20 frames
			// later it is.
			Engine.Step(20);
			Assert.Equal("level 2", Application.loadedLevelName);
			Assert.Equal(System.Math.Max(had, 1), PlayerPrefs.GetInt("PlayerLevel"));
		}
	}

	[Fact]
	public void Level2EndStopsCameraAndLoadsLevel3() {
		Scene.New();
		Scene.Floor();
		// Both players start inside the 10-wide end zone at x 20, so the camera follows them into
		// it.
		var (p1, p2) = Scene.Players(19, 21);
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		PlayerContainer players = cam.AddComponent<PlayerContainer>();
		players.Player1 = p1.gameObject;
		players.Player2 = p2.gameObject;
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		follow.playerContainer = players;
		GameObject end = Zone("End", 20, 10);
		Level2EndingTrigger trigger = end.AddComponent<Level2EndingTrigger>();
		trigger.cameraObject = cam;
		trigger.cutTheRopeScript = end.AddComponent<CutTheRope>();
		trigger.cutTheRopeScript.waitBeforeCameraFades = 0.5f;
		Engine.Step(100);
		Assert.False(follow.enabled); // the camera got inside
		Vector3 stop = cam.transform.position;
		Put(p1, 40); // one player out: level up, no fade yet
		Engine.Step(100);
		// Only one player has left the zone, yet PlayerLevel is already 2 and no level has loaded.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal("", Application.loadedLevelName);
		Put(p2, 42); // the fade is requested every frame from now on
		Engine.Step(60);
		Assert.True(stop == cam.transform.position);
		Assert.True(iTween.CameraFadeAdd().guiTexture.color.a > 0.2f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Step(20);
		// The load comes about 80 frames after the second player leaves, with
		// waitBeforeCameraFades at 0.5 s, and the camera stays at the position where it stopped.
		Assert.Equal("Level 3", Application.loadedLevelName);
	}
}
