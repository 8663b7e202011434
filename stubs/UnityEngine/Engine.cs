// Stand-in for the Unity engine: the host's part (not Unity's API). Step runs frames: Start,
// FixedUpdate, a light physics step, Update, due Invokes and coroutines, deferred Destroy and
// LoadLevel, then time advances by 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		// Half a frame of slack so that float delays land on the frame they name.
		const double timeSlack = 0.01;
		const float touchSlack = 1e-4f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<Object> toDestroy = new HashSet<Object>();
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Set by Application.Quit; the host's loop reads it to end.
		/// </summary>
		public static bool quitRequested;

		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) {
				foreach (MonoBehaviour b in Behaviours(false)) {
					b.started = true;
					Call(b, "Start");
				}
				foreach (MonoBehaviour b in Behaviours(true)) {
					Call(b, "FixedUpdate");
				}
				PhysicsStep();
				foreach (MonoBehaviour b in Behaviours(true)) {
					Call(b, "Update");
				}
				RunInvokes();
				foreach (Coroutine c in coroutines.ToArray()) {
					if (c.resumeFrame <= Time.frameCount && c.resumeAt <= Time.now + timeSlack) {
						coroutines.Remove(c);
						Advance(c);
					}
				}
				EndFrame();
			}
		}

		/// <summary>
		/// Empties the scene and resets time, input, preferences and the loaded level.
		/// </summary>
		public static void Reset() {
			Clear();
			Time.now = 0;
			Time.frameCount = 0;
			Input.Reset();
			PlayerPrefs.ints.Clear();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.loadedLevelName = "";
			Application.pendingLevel = null;
			quitRequested = false;
		}

		static void Clear() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			contacts.Clear();
		}

		static void EndFrame() {
			foreach (Object o in toDestroy) {
				if (o is GameObject go) {
					DestroyTree(go);
				}
				else if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			toDestroy.Clear();
			objects.RemoveAll(go => go.destroyed);
			if (Application.pendingLevel != null) {
				Clear();
				Application.loadedLevelName = Application.pendingLevel;
				Application.pendingLevel = null;
			}
			Time.frameCount++;
			Time.now += Time.deltaTime;
		}

		static void DestroyTree(GameObject go) {
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			foreach (Transform child in go.transform) {
				DestroyTree(child.gameObject);
			}
		}

		internal static void MarkDestroy(Object obj) {
			if (!ReferenceEquals(obj, null)) {
				toDestroy.Add(obj);
			}
		}

		static bool IsLive(Component c) {
			return !c.destroyed && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);
		}

		static List<MonoBehaviour> Behaviours(bool started) {
			return objects.ToArray().SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>()
				.Where(b => b.started == started && IsLive(b)).ToList();
		}

		internal static IEnumerable<Collider> LiveColliders() {
			return objects.ToArray().SelectMany(go => go.components.OfType<Collider>())
				.Where(c => c.enabled && IsLive(c)).ToList();
		}

		/// <summary>
		/// Calls the named method, public or not, found on the most derived type first, with the
		/// value when it takes one argument. An exception is logged and the frame goes on, as in
		/// Unity.
		/// </summary>
		internal static object Call(Component target, string name, object value = null) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[(type, name)] = method;
			}
			if (method == null) {
				return null;
			}
			try {
				return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static void RunInvokes() {
			foreach (Invocation inv in invokes.Where(i => i.due <= Time.now + timeSlack).ToList()) {
				invokes.Remove(inv);
				if (!inv.target.destroyed) {
					Call(inv.target, inv.method);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: a WaitForSeconds resumes after that much game time,
		/// anything else on the next frame.
		/// </summary>
		internal static void Advance(Coroutine c) {
			if (c.owner.destroyed || c.routine == null) {
				return;
			}
			bool more;
			try {
				more = c.routine.MoveNext();
			}
			catch (Exception e) {
				Debug.LogError(e);
				return;
			}
			if (more) {
				c.resumeFrame = Time.frameCount + 1;
				c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
				coroutines.Add(c);
			}
		}

		static Rigidbody AttachedBody(Component c) {
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if (rb != null) {
					return rb;
				}
			}
			return null;
		}

		/// <summary>
		/// Moves each free body by gravity, drag and velocity, pushes it out of static colliders,
		/// then sends the trigger and collision messages of every touching pair.
		/// </summary>
		static void PhysicsStep() {
			List<Collider> colliders = LiveColliders().ToList();
			List<Collider> statics = colliders.Where(c => !c.isTrigger && AttachedBody(c) == null).ToList();
			foreach (Rigidbody rb in objects.ToArray().Select(go => go.GetComponent<Rigidbody>())) {
				if (rb == null || rb.isKinematic || !rb.gameObject.activeInHierarchy) {
					continue;
				}
				float dt = Time.fixedDeltaTime;
				if (rb.useGravity) {
					rb.velocity += Physics.gravity * dt;
				}
				rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				foreach (Collider own in colliders.Where(c => c.gameObject == rb.gameObject && !c.isTrigger)) {
					foreach (Collider wall in statics) {
						PushOut(rb, own, wall);
					}
				}
			}

			var now = new Dictionary<(Collider, Collider), bool>();
			bool[] moving = colliders.Select(c => AttachedBody(c) != null).ToArray();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((moving[i] || moving[j]) && Touch(a.bounds, b.bounds)) {
						now[(a, b)] = a.isTrigger || b.isTrigger;
					}
				}
			}
			foreach (var pair in now) {
				(Collider a, Collider b) = pair.Key;
				bool isNew = !contacts.ContainsKey(pair.Key);
				if (!pair.Value) {
					if (isNew) {
						Send(a, b, "OnCollisionEnter", new Collision(b.gameObject), new Collision(a.gameObject));
					}
					continue;
				}
				if (isNew) {
					Send(a, b, "OnTriggerEnter", b, a);
				}
				Send(a, b, "OnTriggerStay", b, a);
			}
			foreach (var pair in contacts) {
				if (pair.Value && !now.ContainsKey(pair.Key)) {
					(Collider a, Collider b) = pair.Key;
					SendTo(a, "OnTriggerExit", b);
					SendTo(b, "OnTriggerExit", a);
				}
			}
			contacts = now;
		}

		static void PushOut(Rigidbody rb, Collider own, Collider wall) {
			Bounds a = own.bounds, b = wall.bounds;
			int axis = -1;
			float least = float.MaxValue, sign = 0;
			for (int k = 0; k < 3; k++) {
				float pushUp = b.max[k] - a.min[k], pushDown = a.max[k] - b.min[k];
				float overlap = Math.Min(pushUp, pushDown);
				if (overlap <= touchSlack) {
					return;
				}
				if (overlap < least) {
					least = overlap;
					axis = k;
					sign = pushUp < pushDown ? 1 : -1;
				}
			}
			Vector3 move = Vector3.zero;
			move[axis] = sign * least;
			rb.transform.position += move;
			Vector3 v = rb.velocity;
			v[axis] = 0;
			rb.velocity = v;
		}

		static bool Touch(Bounds a, Bounds b) {
			for (int k = 0; k < 3; k++) {
				if (a.min[k] > b.max[k] + touchSlack || b.min[k] > a.max[k] + touchSlack) {
					return false;
				}
			}
			return true;
		}

		// Enter and stay go only while both colliders are still on: a star hidden by the first
		// player gets no second message in the same step.
		static void Send(Collider a, Collider b, string message, object toA, object toB) {
			if (a.enabled && b.enabled && IsLive(a) && IsLive(b)) {
				SendTo(a, message, toA);
				SendTo(b, message, toB);
			}
		}

		static void SendTo(Collider target, string message, object value) {
			if (!target.destroyed) {
				foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
					if (IsLive(b)) {
						Call(b, message, value);
					}
				}
			}
		}
	}
}
