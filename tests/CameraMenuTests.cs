using System;
using UnityEngine;
using Xunit;

// Cameras, view widening, tilt, level 3 cameras, linking, credits and the menus.
public class CameraMenuTests {

	static float Fade() {
		return iTween.CameraFadeAdd().guiTexture.color.a;
	}

	static Camera Cam(float x = 0f) {
		return At(x).AddComponent<Camera>();
	}

	static StarManager Stars() {
		return At(0).AddComponent<StarManager>();
	}

	static T Zone<T>(float x, float size = 1f) where T : MonoBehaviour, new() {
		return Scene.Box("Zone", new Vector3(x, 0.5f, 0), Vector3.one * size, "Trigger", true).AddComponent<T>();
	}

	static void Star(StarManager manager, PlatformController by, StarTypes type = StarTypes.Star) {
		var star = Zone<StarScript>(by.transform.position.x);
		(star.starManager, star.starType) = (manager, type);
	}

	[Fact]
	public void CameraFollowsPlayersAndZones() {
		Scene.New();
		var players = new GameObject("Players").AddComponent<PlayerContainer>();
		(players.Player1, players.Player2) = (At(0), At(4));
		Camera cam = Cam();
		var follow = cam.gameObject.AddComponent<CameraFollow>();
		follow.playerContainer = players;
		// The camera starts inside a zone that asks for size 8 and no offset
		var near = Zone<CameraChangeTrigger>(0, 20);
		(near.cameraSize, near.cameraOffset) = (8, new Vector2(0, 0));
		var far = Zone<CameraControlTrigger>(50, 20);
		(far.cameraSize, far.directDampTime) = (12, 0.05f);
		Engine.Step(2);
		// The screen starts half dark and clears
		Assert.Equal(0.5f, Fade(), 1);
		Engine.Step(200);
		Assert.Equal(0f, Fade());
		Assert.Equal(8f, cam.orthographicSize, 2);
		Assert.Equal(2f, cam.transform.position.x, 1);
		Assert.Equal(0f, follow.screenRatioOffset.y, 2);
		// The players walk into the far zone: its size, offset (0, 0.3) and damp time apply
		players.Player1.transform.position = players.Player2.transform.position = new Vector3(50, 0, 0);
		Engine.Step(200);
		Assert.Equal(12f, cam.orthographicSize, 2);
		Assert.Equal(50f, cam.transform.position.x, 1);
		Assert.Equal(0.05f, follow.dampTime);
		Assert.Equal(0.3f, follow.screenRatioOffset.y, 2);
		CameraFollow.FadeCameraToBlack(0.5f, 0.2f, "", null);
		Engine.Step(40);
		Assert.Equal(0.5f, Fade(), 2);
		CameraFollow.FadeInCameraFromBlack(0.5f, 0f);
		Engine.Step(30);
		Assert.Equal(0f, Fade());
	}

	[Fact]
	public void StarsWidenTheView() {
		Scene.New();
		Scene.Floor();
		var (p1, _) = Scene.Players();
		StarManager stars = Stars();
		Camera cam = Cam(), main = Cam();
		cam.rect = new Rect(0, 0, 0.6f, 1);
		cam.gameObject.AddComponent<CameraWidthScript>().starManager = stars;
		GameObject[] w = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			(w[i] = new GameObject("Plane")).AddComponent<GUITexture>();
		}
		// The left planes are placed at -0.05 and start from there
		w[0].transform.localPosition = new Vector3(-0.05f, 0, 0);
		w[2].transform.localPosition = new Vector3(-0.05f, 0, 0);
		var planes = cam.gameObject.AddComponent<CameraWidthResizeWithPlanes>();
		(planes.starManager, planes.planeLeft, planes.planeRight, planes.slowPlaneLeft, planes.slowPlaneRight) = (stars, w[0], w[1], w[2], w[3]);
		var abs = main.gameObject.AddComponent<CameraWidthResizeWithPlanesAbsolute>();
		(abs.starManager, abs.mainCamera, abs.planeLeft, abs.planeRight, abs.slowPlaneLeft, abs.slowPlaneRight) = (stars, main, w[4], w[5], w[6], w[7]);
		var gui = main.gameObject.AddComponent<CameraWidthResizeWithPlanesGUIVersion>();
		(gui.starManager, gui.planeLeft, gui.planeRight, gui.slowPlaneLeft, gui.slowPlaneRight) = (stars, w[8].guiTexture, w[9].guiTexture, w[10].guiTexture, w[11].guiTexture);
		GameObject back = new GameObject("Background");
		back.transform.parent = main.transform;
		back.AddComponent<BackgroundResizeScript>();
		Engine.Step(50);
		// Player 1 takes a star: the 0.6 rect, kept centred, widens by 0.03
		Star(stars, p1);
		Engine.Step(45);
		Assert.Equal(0.63f, cam.rect.width, 3);
		Assert.Equal(0.185f, cam.rect.x, 3);
		Assert.Equal(-0.0503f, w[0].transform.localPosition.x, 5);
		Assert.Equal(-0.05f, w[2].transform.localPosition.x, 5);
		Assert.Equal(0.285f, w[8].transform.position.x, 3);
		// The view is 2 x 5 x 16/9 wide: viewport 0.715 lies 3.82 right of the centre
		Assert.Equal(3.82f, w[5].transform.position.x, 2);
		// The back planes follow a second later
		Engine.Step(300);
		Assert.Equal(-0.0503f, w[2].transform.localPosition.x, 5);
		Assert.Equal(0.715f, w[11].transform.position.x, 3);
		// The background follows a camera change beyond 0.2, not a smaller one
		main.orthographicSize = 5.1f;
		Engine.Step(1);
		Assert.Equal(1f, back.transform.localScale.x);
		main.orthographicSize = 6f;
		Engine.Step(1);
		Assert.Equal(1.2f, back.transform.localScale.x, 4);
	}

	[Fact]
	public void ScoreDifferenceTiltsCameraAndGravity() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		StarManager stars = Stars();
		Camera cam = Cam();
		cam.gameObject.AddComponent<CameraStarDifferenceRotation>().starManager = stars;
		// Player 1 leads by two: -2.5 x 1.3 degrees, gravity turned by five times that
		Star(stars, p1, StarTypes.Player1Star);
		Star(stars, p1, StarTypes.Player1Star);
		Engine.Step(150);
		Assert.Equal(360f - 3.25f, cam.transform.eulerAngles.z, 2);
		float turn = -16.25f * MathF.PI / 180f;
		Assert.Equal(9.81f * MathF.Sin(turn), Physics.gravity.x, 3);
		Assert.Equal(-9.81f * MathF.Cos(turn), Physics.gravity.y, 3);
		// Player 2 takes three and leads by one: +2.5 degrees
		for (int i = 0; i < 3; i++) {
			Star(stars, p2, StarTypes.Player2Star);
		}
		Engine.Step(150);
		Assert.Equal(2.5f, cam.transform.eulerAngles.z, 2);
		// A tie levels the camera and gravity
		Star(stars, p1, StarTypes.Player1Star);
		Engine.Step(150);
		Assert.Equal(0f, cam.transform.eulerAngles.z, 2);
		Assert.True(Physics.gravity == new Vector3(0, -9.81f, 0));
	}

	// Level 3's rig: a camera on each player and the control script.
	static Level3CameraControlScript Level3(PlatformController p1, PlatformController p2) {
		var cams = new GameObject("Cameras").AddComponent<Level3CameraControlScript>();
		(cams.player1Camera, cams.player2Camera) = (Follow(p1, 0f), Follow(p2, 0.5f));
		(cams.player1StarManager, cams.player2StarManager) = (Stars(), Stars());
		return cams;
	}

	// A half-screen camera on the player; its renderer shows the fade.
	static Camera Follow(PlatformController player, float x) {
		Camera cam = Cam(player.transform.position.x);
		cam.rect = new Rect(x, 0, 0.5f, 1);
		var follow = cam.gameObject.AddComponent<SinglePlayerCamera>();
		(follow.objectToFollow, follow.FadeOutRenderer) = (player.gameObject, cam.renderer);
		return cam;
	}

	[Fact]
	public void Level3CamerasFollowAndHandOver() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players(0, 20);
		Level3CameraControlScript cams = Level3(p1, p2);
		Camera c1 = cams.player1Camera, c2 = cams.player2Camera;
		// Player 1 starts in control; camera 2 fades out and is off after 3 s
		Engine.Step(155);
		Assert.True(p1.isInputAllowed);
		Assert.False(p2.isInputAllowed);
		Assert.False(c2.enabled);
		Assert.Equal(0f, c1.renderer.material.color.a, 1);
		Assert.Equal(1f, c2.renderer.material.color.a, 1);
		// Player 1 walks right, camera 1 follows; a star widens camera 1 by 0.05
		Star(cams.player1StarManager, p1);
		Scene.Hold(KeyCode.RightArrow, 30);
		Engine.Step(100);
		Assert.Equal(p1.transform.position.x, c1.transform.position.x, 1);
		Assert.Equal(0.55f, c1.rect.width, 3);
		// Player 1 reaches the hand-over: camera 2 and player 2 take over
		var hand = Zone<Level3CameraTrigger>(p1.transform.position.x);
		hand.transform.parent = cams.transform;
		(hand.toFollow, hand.nextCameraPlayer) = (p1.gameObject, OuyaPlayer.player2);
		Engine.Step(1);
		Assert.False(p1.isInputAllowed);
		Assert.True(p2.isInputAllowed);
		Assert.True(c2.enabled);
		Engine.Step(148);
		Assert.True(c1.enabled);
		Engine.Step(2);
		Assert.False(c1.enabled);
	}

	[Fact]
	public void Level3EndingTriggers() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players(0, 20);
		Level3CameraControlScript cams = Level3(p1, p2);
		Camera c1 = cams.player1Camera, c2 = cams.player2Camera;
		// The players' parent has LinkPlayers, switched off
		var link = new GameObject("Players").AddComponent<LinkPlayers>();
		(link.enabled, link.lensFlare, link.player1, link.player2, link.p1p2MinDist) = (false, new GameObject("Flare").AddComponent<LensFlare>(), p1.transform, p2.transform, 0f);
		p1.transform.parent = p2.transform.parent = link.transform;
		GameObject spot = At(40);
		Engine.Step(1);
		// Player 2 leaves: camera 1 grows to full height and size 20, player 2 is moved
		var two = Zone<Level3TwoScreentoOneTrigger>(20);
		(two.player, two.cameraToStop, two.cameraToMaximize, two.placeToTeleportPlayer) = (p2.gameObject, c2.GetComponent<SinglePlayerCamera>(), c1.GetComponent<SinglePlayerCamera>(), spot);
		Engine.Step(1);
		Assert.False(c2.GetComponent<SinglePlayerCamera>().enabled);
		Assert.False(p2.isInputAllowed);
		Assert.Equal(spot.transform.position, p2.transform.position);
		Assert.True(link.enabled);
		Engine.Step(110);
		Assert.Equal(1f, c1.rect.height);
		Assert.Equal(20f, c1.orthographicSize);
		// A retrigger zone gives player 2 its input back
		Zone<Level3RetriggerPlayerInput>(40).targetPlayerScript = p2;
		Engine.Step(1);
		Assert.True(p2.isInputAllowed);
		// Player 1 and its companion reach the last camera
		GameObject npc = Scene.Box("NPC", new Vector3(0, 0.5f, 0), Vector3.one);
		npc.AddComponent<Rigidbody>().useGravity = false;
		var last = Zone<Level3LastCameraTrigger>(0);
		(last.player, last.NPCCompanion, last.placeToTeleportPlayer, last.cameraControlScript) = (p1.gameObject, npc, spot, cams);
		Engine.Step(1);
		Assert.Equal(spot.transform.position, p1.transform.position);
		Assert.Equal(44f, npc.transform.position.x);
		Assert.False(p1.isInputAllowed);
		Assert.True(MainMenuController.GetInstance().isMenuDisabled);
		Engine.Step(155);
		Assert.False(c1.gameObject.activeInHierarchy);
		Assert.True(c2.enabled);
		Assert.Equal((0f, 0.1f, 1f, 0.8f), (c2.rect.x, c2.rect.y, c2.rect.width, c2.rect.height));
		// The pan zooms camera 2 out to the ending and gives player 1 its input back
		cams.endingCenter = spot;
		var pan = Zone<Level3CameraPanTrigger>(40);
		(pan.player, pan.cameraControlScript) = (p1.gameObject, cams);
		Engine.Step(400);
		Assert.True(c2.orthographicSize > 32f);
		Assert.True(p1.isInputAllowed);
	}

	static GameObject At(float x) {
		GameObject go = Scene.Box("Spot", new Vector3(x, 0.5f, 0), Vector3.one);
		go.collider.enabled = false;
		return go;
	}

	static GameFinishItem Credit(float showTime) {
		var item = At(0).AddComponent<GameFinishItem>();
		item.showTime = showTime;
		return item;
	}

	static EndingWashOutManager WashOut(GameObject fades, params GameObject[] blockers) {
		var wash = new GameObject("Wash Out").AddComponent<EndingWashOutManager>();
		(wash.objectsToWashOut, wash.playerBlocker) = (new[] { fades }, blockers);
		return wash;
	}

	[Fact]
	public void NearPlayersAreLinkedByRope() {
		Scene.New();
		GameObject p1 = At(0), p2 = At(5), sky = At(0);
		var link = p1.AddComponent<LinkPlayers>();
		(link.lensFlare, link.player1, link.player2) = (new GameObject("Flare").AddComponent<LensFlare>(), p1.transform, p2.transform);
		// Level 1's layout: players 3 apart, the rope from 0.6 to 2.4, joints 0.3 apart
		(link.level1Player1, link.level1Player2, link.level1RopeStart, link.level1RopeEnd) = (At(0).transform, At(3).transform, At(0.6f).transform, At(2.4f).transform);
		link.level1QuickRope2 = At(0).AddComponent<QuickRope2>();
		link.level1QuickRope2.jointSpacing = 0.3f;
		link.level1QuickRope2Mesh = At(0).AddComponent<QuickRope2Mesh>();
		link.ropeMaterial = new Material();
		GameFinishItem credit = Credit(5);
		new GameObject("Credits").AddComponent<GameFinish>().endingMenuItems = new[] { credit.gameObject };
		WashOut(sky);
		Engine.Step(10);
		Assert.Equal(0f, link.lensFlare.brightness);
		// Player 2 comes within 2.2: the flash rises
		p2.transform.position = new Vector3(2, 0, 0);
		Engine.Step(26);
		Assert.True(p1.audio.isPlaying);
		Assert.Equal(5f, link.lensFlare.brightness, 0);
		Assert.Null(GameObject.Find("Rope"));
		// At full flash the rope and hinges are built, player 2 placed as in level 1
		Engine.Step(26);
		GameObject rope = GameObject.Find("Rope");
		Assert.Equal(3f, p2.transform.position.x);
		Assert.Equal(5, rope.transform.childCount);
		Assert.Same(link.ropeMaterial, rope.renderer.material);
		Assert.Same(rope.rigidbody, p1.hingeJoint.connectedBody);
		Assert.Same(GameObject.Find("Rope_End").rigidbody, p2.hingeJoint.connectedBody);
		// The credits and the wash-out begin, the flash falls
		Assert.True(credit.renderer.enabled);
		Assert.True(sky.renderer.material.color.a < 1f);
		Engine.Step(160);
		Assert.Equal(0f, link.lensFlare.brightness);
		Assert.NotNull(GameObject.Find("Jnt_1").GetComponent<CutTheRope>());
	}

	[Fact]
	public void CreditsPlayInTurnThenMainMenuLoads() {
		Scene.New();
		GameFinishItem first = Credit(2), a = Credit(1), b = Credit(3);
		b.isNeverFade = true;
		var group = new GameObject("Group").AddComponent<EndingGroup>();
		group.gameFinishItems = new[] { a.gameObject, b.gameObject };
		new GameObject("Credits").AddComponent<GameFinish>().endingMenuItems = new[] { first.gameObject, group.gameObject };
		GameObject sky = At(0), blocker = Scene.Box("Blocker", new Vector3(0, 5, 0), Vector3.one);
		EndingWashOutManager wash = WashOut(sky, blocker);
		// Player 1 leaves the last camera's view
		GameObject player = Scene.Box("Player 1", new Vector3(9, 0.5f, 0), Vector3.one);
		player.AddComponent<Rigidbody>().useGravity = false;
		Zone<Level3LeaveCameraFadeOut>(0).toTrack = player;
		Engine.Step(5);
		Assert.False(blocker.collider.enabled);
		Assert.False(first.renderer.enabled);
		player.transform.position = sky.transform.position;
		Engine.Step(50);
		// The first item has faded in; the group waits its turn
		Assert.Equal(1f, first.renderer.material.color.a, 1);
		Assert.False(a.renderer.enabled);
		Engine.Step(60);
		Assert.Equal(0f, first.renderer.material.color.a, 1);
		Assert.True(b.renderer.enabled);
		Engine.Step(150);
		// Group items fade out in turn, but a never-fading one stays; the wash-out is done
		Assert.Equal(0f, a.renderer.material.color.a, 1);
		Assert.Equal(1f, b.renderer.material.color.a, 3);
		Assert.Equal(0f, sky.renderer.material.color.a, 1);
		wash.EnablePlayerBlockers();
		Assert.True(blocker.collider.enabled);
		// After the group, 5 s, a fade to black and 5 s more, the main menu loads
		Engine.Step(345);
		Assert.Equal(0.5f, Fade());
		Engine.Step(140);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Step(10);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static GameObject Item<T>(GameObject group) where T : MenuObject, new() {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = group.transform;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<T>();
		return go;
	}

	static int Selected(MainMenuController menu) {
		return Array.FindIndex(menu.MenuItems, i => i.GetComponent<MenuObject>().isSelected);
	}

	static void Keys(params KeyCode[] keys) {
		foreach (KeyCode key in keys) {
			Scene.Hold(key, 1);
		}
	}

	static void Press(OuyaButton button, OuyaPlayer player) {
		OuyaInput.SetButton(button, player, true);
		Engine.Step(1);
		OuyaInput.SetButton(button, player, false);
	}

	static void Stick(OuyaPlayer player, float x, int frames) {
		OuyaInput.SetAxis(OuyaAxis.LS_X, player, x);
		Engine.Step(frames);
		OuyaInput.SetAxis(OuyaAxis.LS_X, player, 0f);
	}

	// The main menu: New Game, Level Select, Credits, [Level 2, Return], Quit; the level group in
	// brackets starts hidden.
	static MainMenuController MainMenu() {
		GameObject main = new GameObject("Main"), levels = new GameObject("Levels");
		main.AddComponent<SubMenuGroup>();
		levels.AddComponent<SubMenuGroup>();
		var menu = new GameObject("Menu").AddComponent<MainMenuController>();
		menu.isMainMenu = true;
		menu.MenuItems = new[] { Item<MI_NewGame>(main), Item<MI_LevelSelect>(main), Item<MI_Credits>(main),
			Item<MI_SelectLevel>(levels), Item<MI_SelectLevelReturn>(levels), Item<MI_Quit>(main) };
		menu.MenuItems[3].GetComponent<MI_SelectLevel>().level = 2;
		MI_LevelSelect select = menu.MenuItems[1].GetComponent<MI_LevelSelect>();
		MI_SelectLevelReturn back = menu.MenuItems[4].GetComponent<MI_SelectLevelReturn>();
		(select._MainMenuGroup, select._LevelSelectMenuGroup, back._MainMenuGroup, back._LevelSelectMenuGroup) = (main, levels, main, levels);
		return menu;
	}

	[Fact]
	public void MainMenuMovesAndEnters() {
		Scene.New();
		MainMenuController menu = MainMenu();
		GameObject[] items = menu.MenuItems;
		Engine.Step(1);
		Assert.Equal(0, Selected(menu));
		// Keys of both players and the D-pad step; past the hidden level items, around the ends
		Keys(KeyCode.DownArrow, KeyCode.S);
		Assert.Equal(2, Selected(menu));
		Press(OuyaButton.DPAD_DOWN, OuyaPlayer.player1);
		Assert.Equal(5, Selected(menu));
		Press(OuyaButton.DPAD_DOWN, OuyaPlayer.player2);
		Assert.Equal(0, Selected(menu));
		Keys(KeyCode.UpArrow);
		Assert.Equal(5, Selected(menu));
		Keys(KeyCode.W);
		Press(OuyaButton.DPAD_UP, OuyaPlayer.player2);
		Assert.Equal(1, Selected(menu));
		// A stick held left steps once
		Stick(OuyaPlayer.player2, -0.8f, 5);
		Assert.Equal(2, Selected(menu));
		// Credits logs
		var err = Console.Error;
		var log = new System.IO.StringWriter();
		Console.SetError(log);
		Keys(KeyCode.Z);
		Console.SetError(err);
		Assert.Contains("Credits Scene", log.ToString());
		// Level Select shows the level group and selects its first item
		Stick(OuyaPlayer.player1, 0.8f, 1);
		Keys(KeyCode.X);
		Assert.Equal(3, Selected(menu));
		Assert.True(items[3].renderer.enabled);
		Assert.False(items[0].renderer.enabled);
		Keys(KeyCode.DownArrow, KeyCode.DownArrow);
		Assert.Equal(3, Selected(menu));
		// Return goes back to New Game; Quit quits
		Keys(KeyCode.UpArrow);
		Press(OuyaButton.O, OuyaPlayer.player1);
		Assert.Equal(0, Selected(menu));
		Assert.False(items[3].renderer.enabled);
		Keys(KeyCode.UpArrow, KeyCode.Z);
		Assert.True(Engine.quitRequested);
		// A level item loads its level, New Game the first
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
		Press(OuyaButton.O, OuyaPlayer.player2);
		Assert.Equal("Level 2", Application.loadedLevelName);
		MainMenu();
		Engine.Step(1);
		// With the debug keys off, keys do nothing and the controller still enters
		MainMenuController.allowKeyboard = false;
		Keys(KeyCode.Z);
		Assert.Equal("Level 2", Application.loadedLevelName);
		Press(OuyaButton.O, OuyaPlayer.player1);
		MainMenuController.allowKeyboard = true;
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	// The pause menu every level has, with its three items, and a checkpoint manager.
	static MainMenuController PauseMenu(GameObject checkPoints) {
		MainMenuController menu = MainMenuController.GetInstance();
		GameObject go = menu.gameObject;
		menu.MenuItems = new[] { Item<PMI_Resume>(go), Item<PMI_LastCheckPoint>(go), Item<PMI_MainMenu>(go) };
		checkPoints.name = "CheckPointManager";
		Engine.Step(5);
		Assert.False(menu.MenuItems[0].renderer.enabled);
		return menu;
	}

	[Fact]
	public void PauseMenuStopsPlayersAndResumes() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		Stars();
		var points = new GameObject("Points").AddComponent<CheckPointManager>();
		(points.player1, points.player2, points.ropeStart, points.ropeEnd) = (p1.transform, p2.transform, GameObject.Find("Rope").transform, GameObject.Find("Rope_End").transform);
		MainMenuController menu = PauseMenu(points.gameObject);
		// Space pauses and shows the items; the players stand still
		Keys(KeyCode.Space);
		Assert.True(menu.isPaused);
		Assert.True(menu.MenuItems[2].renderer.enabled);
		Scene.Hold(KeyCode.RightArrow, 20);
		Assert.Equal(0f, p1.transform.position.x);
		// Resume hides the menu again
		Keys(KeyCode.Z);
		Assert.False(menu.isPaused);
		Assert.False(menu.MenuItems[2].renderer.enabled);
		// Player 1 walks off; Last Checkpoint puts both back and unpauses
		Scene.Hold(KeyCode.RightArrow, 20);
		Assert.True(p1.transform.position.x > 0.5f);
		Keys(KeyCode.KeypadEnter, KeyCode.DownArrow, KeyCode.Z);
		Assert.False(menu.isPaused);
		Assert.Equal(new Vector3(0, 0.5f, 0), p1.transform.position);
		Assert.Equal(new Vector3(3, 0.5f, 0), p2.transform.position);
		// A disabled menu does not open
		menu.isMenuDisabled = true;
		Press(OuyaButton.MENU, OuyaPlayer.player1);
		Assert.False(menu.isPaused);
		menu.isMenuDisabled = false;
		// Main Menu leaves the level
		Press(OuyaButton.MENU, OuyaPlayer.player2);
		Keys(KeyCode.DownArrow, KeyCode.Z);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LastCheckPointOnSplitScreen() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players(0, 20);
		var points = new GameObject("Points").AddComponent<SplitScreenCheckPointManager>();
		(points.player1, points.player2, points.starManager1, points.starManager2) = (p1.transform, p2.transform, Stars(), Stars());
		MainMenuController menu = PauseMenu(points.gameObject);
		// Each player back to its own checkpoint, 0.1 s after the fade
		p1.transform.position = new Vector3(-5, 0.5f, 0);
		p2.transform.position = new Vector3(25, 0.5f, 0);
		Keys(KeyCode.Space, KeyCode.S, KeyCode.X);
		Assert.False(menu.isPaused);
		Engine.Step(10);
		Assert.Equal(new Vector3(0, 0.5f, 0), p1.transform.position);
		Assert.Equal(new Vector3(20, 0.5f, 0), p2.transform.position);
	}
}
