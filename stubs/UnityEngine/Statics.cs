// Stand-in for the Unity engine: time, screen, log, application, preferences, physics queries and
// keyboard input.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		internal static double now;

		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)now; } }
		public static int frameCount { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("Error: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}

	/// <summary>
	/// Scenes are the host's to build: LoadLevel empties the scene at the end of the frame and
	/// names the new level.
	/// </summary>
	public static class Application {
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) {
			pendingLevel = name;
		}

		public static void Quit() {
			Engine.quitRequested = true;
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// True where the ray meets the bounds of an enabled collider on an active object whose
		/// layer is in the mask, within distance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
			foreach (Collider c in Engine.LiveColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				Bounds b = c.bounds;
				float near = 0f, far = distance;
				bool hit = true;
				for (int axis = 0; axis < 3 && hit; axis++) {
					float lo = b.min[axis], hi = b.max[axis], o = origin[axis], d = direction[axis];
					if (Math.Abs(d) < 1e-9f) {
						hit = o >= lo && o <= hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					hit = near <= far;
				}
				if (hit) {
					return true;
				}
			}
			return false;
		}
	}

	public enum KeyCode {
		None, A, D, O, S, W, X, Z, UpArrow, DownArrow, LeftArrow, RightArrow, Space, KeypadEnter
	}

	/// <summary>
	/// The keyboard, fed by the host with SetKey between frames.
	/// </summary>
	public static class Input {
		static readonly Dictionary<KeyCode, int> heldSince = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> releasedAt = new Dictionary<KeyCode, int>();

		public static void SetKey(KeyCode key, bool held) {
			if (held && !heldSince.ContainsKey(key)) {
				heldSince[key] = Time.frameCount;
			}
			else if (!held && heldSince.Remove(key)) {
				releasedAt[key] = Time.frameCount;
			}
		}

		public static bool GetKey(KeyCode key) {
			return heldSince.ContainsKey(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return heldSince.TryGetValue(key, out int frame) && frame == Time.frameCount;
		}

		public static bool GetKeyUp(KeyCode key) {
			return releasedAt.TryGetValue(key, out int frame) && frame == Time.frameCount;
		}

		internal static void Reset() {
			heldSince.Clear();
			releasedAt.Clear();
		}
	}
}
