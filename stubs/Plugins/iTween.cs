// Replacement for the iTween plugin, written from the game's calls: a tween is a component on the
// object it animates, advanced by its Update. Keys are matched without regard to case; numbers may
// be int, double or float. A new tween of the same kind (method and oncomplete) replaces the running
// one, unless its arguments are the same, in which case the running one goes on; ValueTo tweens
// run side by side.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeInQuad,
		easeOutQuad
	}

	private static GameObject cameraFade;
	private static readonly System.Random random = new System.Random();

	private string kind;
	private Hashtable args;
	private float time, delay, elapsed;
	private EaseType easeType;
	private bool begun, stopped;
	private Action begin;
	private Action<float> apply;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	/// <summary>
	/// Moves the world position.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, "move", (tween, a) =>
			tween.Towards(a, "position", () => target.transform.position, v => target.transform.position = v));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, "scale", (tween, a) =>
			tween.Towards(a, "scale", () => target.transform.localScale, v => target.transform.localScale = v));
	}

	public static void ColorTo(GameObject target, Color color, float time) {
		Launch(target, Hash("color", color, "time", time), "color", (tween, a) => {
			Color from = Color.white;
			tween.begin = () => from = target.renderer != null ? target.renderer.material.color : from;
			tween.apply = t => {
				if (target.renderer != null) {
					target.renderer.material.color = Color.Lerp(from, color, t);
				}
			};
		});
	}

	/// <summary>
	/// Tweens a number from "from" to "to", sending each value to "onupdate".
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		Launch(target, args, "value", (tween, a) => {
			float from = Number(a["from"]), to = Number(a["to"]);
			tween.apply = t => tween.Send("onupdate", from + (to - from) * t);
		});
	}

	/// <summary>
	/// Random offsets within amount that shrink to nothing; the object ends where it started.
	/// </summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		Launch(target, Hash("amount", amount, "time", time), "shake", (tween, a) => {
			Vector3 offset = Vector3.zero;
			tween.apply = t => {
				Vector3 next = t >= 1f ? Vector3.zero : Vector3.Scale(amount, new Vector3(Spread(), Spread(), Spread())) * (1f - t);
				target.transform.position += next - offset;
				offset = next;
			};
		});
	}

	/// <summary>
	/// Makes, once, the full-screen fade: a black GUITexture at alpha 0.
	/// </summary>
	public static GameObject CameraFadeAdd() {
		if (cameraFade == null) {
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		}
		return cameraFade;
	}

	public static void CameraFadeFrom(float amount, float time) {
		CameraFadeFrom(Hash("amount", amount, "time", time));
	}

	/// <summary>
	/// Sets the fade to amount at once and tweens it back to clear.
	/// </summary>
	public static void CameraFadeFrom(Hashtable args) {
		GUITexture fade = CameraFadeAdd().guiTexture;
		Color c = fade.color;
		c.a = Number(Lower(args)["amount"]);
		fade.color = c;
		Hashtable to = new Hashtable(args);
		to["amount"] = 0f;
		CameraFadeTo(to);
	}

	public static void CameraFadeTo(Hashtable args) {
		GameObject fade = CameraFadeAdd();
		Launch(fade, args, "camerafade", (tween, a) => {
			float from = 0f, to = Number(a["amount"]);
			tween.begin = () => from = fade.guiTexture.color.a;
			tween.apply = t => {
				Color c = fade.guiTexture.color;
				c.a = from + (to - from) * t;
				fade.guiTexture.color = c;
			};
		});
	}

	/// <summary>
	/// Removes every tween on the object, without callbacks.
	/// </summary>
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.Halt();
		}
	}

	private static void Launch(GameObject target, Hashtable given, string kind, Action<iTween, Hashtable> setup) {
		Hashtable a = Lower(given);
		foreach (iTween other in target.GetComponents<iTween>()) {
			if (other.stopped || kind == "value" || other.kind != kind || !Equals(other.args["oncomplete"], a["oncomplete"])) {
				continue;
			}
			if (SameArgs(other.args, a)) {
				return;
			}
			other.Halt();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = a;
		tween.time = a.ContainsKey("time") ? Number(a["time"]) : 1f;
		tween.delay = a.ContainsKey("delay") ? Number(a["delay"]) : 0f;
		object ease = a["easetype"];
		tween.easeType = ease is EaseType e ? e : ease == null ? EaseType.linear : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
		setup(tween, a);
		if (tween.time <= 0f && tween.delay <= 0f) {
			tween.Advance(0f);
		}
	}

	private void Update() {
		Advance(Time.deltaTime);
	}

	private void Advance(float deltaTime) {
		if (stopped) {
			return;
		}
		elapsed += deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (!begun) {
			begun = true;
			begin?.Invoke();
		}
		float t = time <= 0f ? 1f : Mathf.Clamp((elapsed - delay) / time, 0f, 1f);
		apply(Ease(t));
		if (t >= 1f) {
			Halt();
			Send("oncomplete", args["oncompleteparams"]);
		}
	}

	private void Halt() {
		stopped = true;
		Destroy(this);
	}

	private float Ease(float t) {
		if (easeType == EaseType.easeInQuad) {
			return t * t;
		}
		if (easeType == EaseType.easeOutQuad) {
			return t * (2f - t);
		}
		return t;
	}

	/// <summary>
	/// Sends the callback named by key to key + "target", by default the tweened object.
	/// </summary>
	private void Send(string key, object value) {
		string method = args[key] as string;
		if (!string.IsNullOrEmpty(method)) {
			GameObject target = args[key + "target"] as GameObject ?? gameObject;
			target.SendMessage(method, value);
		}
	}

	/// <summary>
	/// Tweens a vector to the whole value given, or only along the axes given as "x", "y", "z".
	/// </summary>
	private void Towards(Hashtable a, string whole, Func<Vector3> get, Action<Vector3> set) {
		Vector3 from = Vector3.zero, to = Vector3.zero;
		begin = () => {
			from = get();
			to = a.ContainsKey(whole) ? (Vector3)a[whole] : from;
			string[] axes = { "x", "y", "z" };
			for (int i = 0; i < 3; i++) {
				if (a.ContainsKey(axes[i])) {
					to[i] = Number(a[axes[i]]);
				}
			}
		};
		apply = t => set(Vector3.Lerp(from, to, t));
	}

	private static Hashtable Lower(Hashtable given) {
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry entry in given) {
			a[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		return a;
	}

	private static bool SameArgs(Hashtable a, Hashtable b) {
		return a.Count == b.Count && a.Keys.Cast<object>().All(k => b.ContainsKey(k) && Equals(a[k], b[k]));
	}

	private static float Number(object value) {
		return Convert.ToSingle(value);
	}

	private static float Spread() {
		return (float)(random.NextDouble() * 2.0 - 1.0);
	}
}
