/*
 * Tests the world scripts by building small scenes, stepping the engine frame by frame and
 * checking positions, velocities, audio, colours and which objects still exist. Each test except
 * the deep-copy one first calls Scene.New, so no objects carry over from an earlier test. Body,
 * Npc and Zone build gravity-free bodies and trigger boxes, and Visit sets off a trigger by moving
 * a body into a zone and back out. The expectations are counted in engine steps, so the step
 * counts between asserts decide where a fade or a walk is caught.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Music, NPCs, lovers, memories, colour, destroy trigger, rope joints, deep copy.
/// </summary>
public class WorldTests {

	// A free body that triggers see; no gravity unless asked.
	static GameObject Body(string name, float x, float y = 0f, string layer = "Player") {
		// The collider comes from Scene.Box. The layer defaults to Player, so a plain body counts
		// as a player for triggers that test the layer, but it is left untagged.
		GameObject go = Scene.Box(name, new Vector3(x, y, 0), Vector3.one, layer);
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 10f;
		return go;
	}

	/// <summary>
	/// The GameObject takes the component's type name, so several NPCs of one type share a name.
	/// </summary>
	static T Npc<T>(float x, float y = 0f) where T : NPCBehavior, new() {
		return Body(typeof(T).Name, x, y).AddComponent<T>();
	}

	/// <summary>
	/// The zone is a trigger box on the Trigger layer, and size scales all three axes. A size of 40
	/// at x 0 covers x from -20 to 20.
	/// </summary>
	static T Zone<T>(float x, float y = 0f, float size = 1f) where T : MonoBehaviour, new() {
		return Scene.Box("Zone", new Vector3(x, y, 0), Vector3.one * size, "Trigger", true).AddComponent<T>();
	}

	/// <summary>
	/// The body stays two steps inside and then two steps back home, so each call should give one
	/// entry and one exit. Restoring home means the next Visit starts from outside again.
	/// </summary>
	static void Visit(GameObject go, Vector3 at) {
		Vector3 home = go.transform.position;
		go.transform.position = at;
		Engine.Step(2);
		go.transform.position = home;
		Engine.Step(2);
	}

	[Fact]
	public void MusicFadesThroughStagesAndTriggersPlayOnce() {
		Scene.New();
		MusicFadeManager music = new GameObject("Music").AddComponent<MusicFadeManager>();
		music.gameObject.AddComponent<AudioSource>();
		music.stg1 = new AudioClip();
		music.stg2 = new AudioClip();
		music.stg3 = new AudioClip();
		Zone<MusicTransitOne>(0);
		AudioSource sound = Zone<AudioTriggerScript>(0, 5).audio;
		// The stranger is tagged Player but sits on the Default layer, while the player is on the
		// Player layer but untagged. Both start 3 units clear of their zones, so the tag check and
		// the layer check can be tested apart.
		GameObject stranger = Body("Stranger", 3, 0, "Default");
		stranger.tag = "Player";
		GameObject player = Body("Player", 3, 5);
		Engine.Step(1);
		Assert.Same(music.stg1, music.audio.clip);
		Assert.True(music.audio.isPlaying);
		// Only the Player layer sounds the trigger, and only once.
		Visit(stranger, new Vector3(0, 5, 0));
		Assert.False(sound.isPlaying);
		Visit(player, new Vector3(0, 5, 0));
		Assert.True(sound.isPlaying);
		sound.Stop();
		Visit(player, new Vector3(0, 5, 0));
		Assert.False(sound.isPlaying);
		// A Player-tagged entry starts the V: down to silence, stage 2, back up.
		Visit(stranger, Vector3.zero);
		Engine.Step(46);
		Assert.InRange(music.audio.volume, 0.8f, 1f);
		Assert.Same(music.stg1, music.audio.clip);
		Engine.Step(55);
		Assert.Same(music.stg2, music.audio.clip);
		// Two hundred and five steps after entry the volume is expected near 1.8, and the second
		// entry must leave it there.
		Engine.Step(100);
		Assert.InRange(music.audio.volume, 1.75f, 1.85f);
		// Once only: entering again changes nothing.
		Visit(stranger, Vector3.zero);
		Engine.Step(50);
		Assert.InRange(music.audio.volume, 1.75f, 1.85f);
		// Called directly with no trigger. Stage 3 must be playing 110 steps later.
		music.StageTwoMusicSwitch();
		Engine.Step(110);
		Assert.Same(music.stg3, music.audio.clip);
	}

	[Fact]
	public void NpcsMoveByForces() {
		Scene.New();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(3, 0, 0);
		// At y 2 it is 2 below the target, which is within allowedYDiff of 3, so it should lunge.
		// The low attacker in the next test, 5 below, never moves.
		var attack = Npc<NPCAttackInPlace>(0, 2);
		attack.targetObj = target;
		attack.allowedYDiff = 3;
		var follow = Npc<NPCFollow>(-10);
		follow.toFollow = target;
		// The target is at x 3. Flee starts 1 unit right of it and must move further right, keep
		// starts 10 units right and must close in, and the follower starts at -10 and must move
		// right.
		var flee = Npc<NPCMaintain>(4);
		flee.toFollow = target;
		var keep = Npc<NPCMaintain>(13);
		keep.toFollow = target;
		var runner = Npc<NPCRunAway>(5);
		runner.toFollow = target;
		var pacer = Npc<NPCPacing>(0, 4);
		pacer.pacingXDist = 1;
		var stopped = Npc<NPCPacing>(0, 8);
		stopped.pacingXDist = 1;
		// The zone's left face is at x 0.7, so the pacer enters it on its first pass toward x 1
		// and must then keep walking past 10.
		Zone<NPCStopMovementTrigger>(1.2f, 8).targetNPC = stopped;
		var sad = Npc<NPCFollow>(10, -4);
		sad.toFollow = target;
		sad.gameObject.AddComponent<NPCFollowerMoveOutSadly>();
		Engine.Step(10);
		Assert.True(flee.rigidbody.velocity.x > 0);
		Assert.True(keep.rigidbody.velocity.x < 0);
		Assert.InRange(follow.rigidbody.velocity.x, 4f, 6.3f);
		Assert.True(sad.rigidbody.velocity.x < 0);
		// The lunge is one push toward the target; 1 s later it walks home for 2 s.
		Assert.Equal(1.2f, attack.rigidbody.velocity.x, 3);
		// Ten plus 40 steps after the start the attacker must be past x 1. After 99 more steps it
		// must be back at exactly x 0.
		Engine.Step(40);
		Assert.True(attack.transform.position.x > 1);
		Engine.Step(99);
		Assert.Equal(0f, attack.transform.position.x, 3);
		// Both limits start at 0, which lies inside the range the pacer's edges should reach, so
		// only real positions can push them past ±1.
		float low = 0, high = 0;
		for (int i = 0; i < 200; i++) {
			Engine.Step(1);
			low = Math.Min(low, pacer.transform.position.x);
			high = Math.Max(high, pacer.transform.position.x);
		}
		// The pacer turns just past either edge.
		Assert.True(low < -1 && low > -2 && high > 1 && high < 2);
		// Stopped on entry, it walks on past its edge.
		Assert.True(stopped.transform.position.x > 10);
		// Once spooked twice, it runs for good.
		Assert.True(runner.transform.position.x > 30);
		// One step of the O key must disable the sad follower's NPCFollow and put the body on the
		// IgnorePlayers layer. Forty steps later it must be moving right.
		Scene.Hold(KeyCode.O, 1);
		Engine.Step(40);
		Assert.False(sad.enabled);
		Assert.InRange(sad.rigidbody.velocity.x, 6.5f, 8.3f);
		Assert.Equal(LayerMask.NameToLayer("IgnorePlayers"), sad.gameObject.layer);
	}

	// An untagged ground sensor below the body, as on a Player.
	static void Sensor(GameObject go) {
		GameObject sensor = new GameObject("Sensor");
		sensor.transform.parent = go.transform;
		sensor.transform.localPosition = new Vector3(0, -0.55f, 0);
		sensor.transform.localScale = new Vector3(0.8f, 0.2f, 1f);
		sensor.AddComponent<BoxCollider>().isTrigger = true;
		sensor.AddComponent<CheckCollideGroundScript>();
	}

	// A lover: tagged NPC on the Player layer, small, falling, with a sensor.
	static GameObject Lover(string name, float x) {
		GameObject go = Body(name, x, 0.3f);
		go.tag = "NPC";
		// Scaled to 0.6 and centred at y 0.3, the lover's bottom rests on the floor's top face at
		// y 0.
		go.transform.localScale = Vector3.one * 0.6f;
		go.rigidbody.useGravity = true;
		Sensor(go);
		return go;
	}

	[Fact]
	public void NpcRulesAtTheirLimits() {
		Scene.New();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(3, 5, 0);
		// Too far below: stays armed. Level: lunges but is pinned near home.
		var low = Npc<NPCAttackInPlace>(0);
		low.targetObj = target;
		var pinned = Npc<NPCAttackInPlace>(0, 5);
		pinned.targetObj = target;
		pinned.maxMovementDistance = 0.5f;
		// With a sensor, a follower pushes only on the ground.
		var air = Npc<NPCFollow>(-5, 5);
		air.toFollow = target;
		Sensor(air.gameObject);
		// After its countdown, a close target gets no response.
		var calm = Npc<NPCMaintain>(3.5f, 5);
		calm.toFollow = target;
		// After 20 steps the velocity is sampled. It must be positive but below 5, and 20 steps
		// later it must be unchanged, so no force may act once the countdown has run out.
		calm.countDownUntilStopRunning = 0.05f;
		Engine.Step(20);
		float v = calm.rigidbody.velocity.x;
		Engine.Step(20);
		// The body sits on the Player layer and ends up no more than 0.03 past
		// maxMovementDistance.
		Assert.Equal(Vector3.zero, low.transform.position);
		Assert.InRange(pinned.transform.position.x, 0.5f, 0.53f);
		// The body has no gravity, so its sensor never reaches ground and no push is ever applied.
		Assert.Equal(Vector3.zero, air.rigidbody.velocity);
		Assert.True(v > 0 && v < 5);
		Assert.Equal(v, calm.rigidbody.velocity.x);
	}

	[Fact]
	public void LoversLeapDieAndHop() {
		Scene.New();
		// The floor's top is at y 0, and the die zone at y 0.5 covers y 0 to 1, so a lover moved
		// to y 0.3 lies inside it.
		Scene.Floor();
		var die = Zone<NPCDieForLove>(0, 0.5f);
		die.loverA = Lover("LoverA", 5);
		die.loverB = Lover("LoverB", -2);
		// Another NPC is no lover.
		Visit(Lover("Stranger", 8), new Vector3(0, 0.3f, 0));
		Assert.Equal(Vector3.zero, die.loverB.rigidbody.velocity);
		// The first entry launches the partner; the next destroys both.
		Visit(die.loverA, new Vector3(0, 0.3f, 0));
		// LoverB is at -2, left of the zone, so being launched toward it means a positive x
		// velocity.
		Assert.True(die.loverA != null && die.loverB.rigidbody.velocity.x > 0);
		Visit(die.loverA, new Vector3(0, 0.3f, 0));
		Assert.True(die.loverA == null && die.loverB == null);
		// Both inside: they keep hopping and are pulled together when far apart.
		var happy = Zone<NPCHappyLovers>(0, 0.5f, 40);
		happy.loverC = Lover("LoverC", -10);
		happy.loverD = Lover("LoverD", 10);
		int hops = 0;
		float gap = 20;
		bool up = false;
		for (int i = 0; i < 100; i++) {
			Engine.Step(1);
			// A hop counts once, on the step where the lover's height first rises above 0.5. The
			// gap starts at the initial 20 and only ever falls to the closest distance seen.
			if (happy.loverC.transform.position.y > 0.5f && !up) hops++;
			up = happy.loverC.transform.position.y > 0.5f;
			gap = Math.Min(gap, Math.Abs(happy.loverC.transform.position.x - happy.loverD.transform.position.x));
		}
		Assert.True(hops >= 3 && gap < 1);
	}

	[Fact]
	public void MemoryFlashesOnceWhenOneShot() {
		Scene.New();
		var trigger = Zone<MemoryTrigger>(0);
		GameObject memory = new GameObject("Memory");
		memory.transform.parent = trigger.transform;
		memory.AddComponent<MeshRenderer>();
		memory.AddComponent<FlashMemory>();
		GameObject player = Body("Player", 3);
		Engine.Step(1);
		Assert.Equal(0f, memory.renderer.material.color.a);
		Visit(player, Vector3.zero);
		// Entry came 4 steps earlier, so alpha 0.4 at step 50 and 0.8 at step 100 fit a rise of
		// 0.008 per step. Step 201 must see it faded back to about 0.
		Engine.Step(46);
		Assert.Equal(0.4f, memory.renderer.material.color.a, 2);
		Engine.Step(50);
		Assert.Equal(0.8f, memory.renderer.material.color.a, 2);
		Engine.Step(101);
		Assert.Equal(0f, memory.renderer.material.color.a, 1);
		// One-shot: no second flash; otherwise each entry flashes.
		Visit(player, Vector3.zero);
		Engine.Step(46);
		Assert.Equal(0f, memory.renderer.material.color.a, 1);
		trigger.isOneShot = false;
		Visit(player, Vector3.zero);
		Engine.Step(46);
		Assert.Equal(0.4f, memory.renderer.material.color.a, 2);
	}

	[Fact]
	public void ColourFollowsPosition() {
		Scene.New();
		GameObject tinted = Scene.Box("Tinted", Vector3.zero, Vector3.one);
		var change = tinted.AddComponent<ColorChangeLinear>();
		change.startColor = Color.black;
		change.endColor = Color.white;
		change.startTransform = new GameObject("Start");
		change.endTransform = new GameObject("End");
		change.endTransform.transform.position = new Vector3(10, 0, 0);
		change.followObject = new GameObject("Follow").transform;
		change.followObject.position = new Vector3(2.5f, 0, 0);
		Engine.Step(1);
		// The follow point is 2.5 of the 10 units from start to end. Black to white at 0.25 gives
		// red 0.25.
		Assert.Equal(0.25f, tinted.renderer.material.color.r, 3);
		change.followObject.position = new Vector3(20, 0, 0);
		Engine.Step(1);
		// At x 20 it is beyond the end, so the colour must stop at white rather than go past it.
		Assert.Equal(1f, tinted.renderer.material.color.r, 3);
	}

	[Fact]
	public void DestroyTriggerTakesOnlyItsTarget() {
		Scene.New();
		var trigger = Zone<DestroyTrigger>(0);
		GameObject other = Body("Other", 3);
		trigger.target = Body("Target", 6);
		Visit(other, Vector3.zero);
		Assert.True(trigger != null && other != null);
		Visit(trigger.target, Vector3.zero);
		// Once destroyed, the trigger compares equal to null, yet its target field can still be
		// read from the managed object.
		Assert.True(trigger == null && trigger.target == null && other != null);
	}

	[Fact]
	public void RopeJointsAreFound() {
		Scene.New();
		QuickRope2 rope = QuickRope2.Create(Vector3.zero, new Vector3(3, 0, 0), BasicRopeTypes.Mesh);
		rope.ApplyRopeSettings();
		var finder = new GameObject("Finder").AddComponent<ParticleRopeScript>();
		Engine.Step(1);
		Assert.True(finder.jointsFound);
		// A rope from x 0 to x 3 yields five children. The finder must list them in child order.
		Assert.Equal(5, rope.transform.childCount);
		for (int i = 0; i < 5; i++) {
			Assert.Same(rope.transform.GetChild(i), finder.joints[i]);
		}
		// The joints array has more slots than the rope has joints, and the slot after the last
		// joint stays empty.
		Assert.Null(finder.joints[5]);
	}

	[Fact]
	public void DeepCopyIsEqualAndSeparate() {
		// Comparing the arrays by reference shows that the copy is deep, while Assert.Equal
		// compares the elements by value.
		var source = new List<int[]> { new[] { 1, 2 }, new[] { 3 } };
		var copy = ObjectCopier.Clone(source);
		Assert.NotSame(source[0], copy[0]);
		Assert.Equal(source, copy);
		Assert.Null(ObjectCopier.Clone<List<int>>(null));
		// The type is checked first, so even a null of it throws.
		Assert.Throws<ArgumentException>(() => ObjectCopier.Clone(new GameObject("Plain")));
		Assert.Throws<ArgumentException>(() => ObjectCopier.Clone<GameObject>(null));
	}
}
