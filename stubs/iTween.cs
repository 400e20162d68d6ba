// Stand-in for the iTween tweening library: a small working replacement. A tween is a component on
// its target that moves, scales or counts a value over "time" seconds of game time, eases, loops
// (ping-pong), and sends "onupdate" to the target and "oncomplete" to the target or "oncompletetarget".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeInOutQuad }

	public enum LoopType { pingPong }

	string kind;
	Hashtable args;
	Vector3 from;
	Vector3 to;
	float elapsed;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) {
			table[pairs[i]] = pairs[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, "moveby", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, "value", args);
	}

	public static void Stop(GameObject target)
	{
		Stop(target, null);
	}

	static void Stop(GameObject target, string onlyKind)
	{
		foreach (Component part in target.components.ToArray()) {
			if (part is iTween && (onlyKind == null || ((iTween)part).kind.StartsWith(onlyKind))) {
				Destroy(part);
			}
		}
	}

	/// <summary>
	/// A new move stops the object's running move.
	/// </summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		if (kind.StartsWith("move")) {
			Stop(target, "move");
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		Transform place = target.transform;
		switch (kind) {
			case "move":
				tween.from = IsLocal(args) ? place.localPosition : place.position;
				tween.to = new Vector3(Number(args, "x", tween.from.x), Number(args, "y", tween.from.y), Number(args, "z", tween.from.z));
				break;
			case "moveby":
				tween.from = IsLocal(args) ? place.localPosition : place.position;
				tween.to = tween.from + (Vector3)args["amount"];
				break;
			case "scale":
				tween.from = place.localScale;
				tween.to = (Vector3)args["scale"];
				break;
			case "value":
				tween.from = new Vector3(Number(args, "from", 0f), 0f, 0f);
				tween.to = new Vector3(Number(args, "to", 1f), 0f, 0f);
				break;
		}
	}

	static bool IsLocal(Hashtable args)
	{
		return args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease) {
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		}
		return t;
	}

	void Update()
	{
		float duration = Number(args, "time", 1f);
		elapsed += Time.deltaTime;
		float done = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		// With no easetype given, real iTween eases with easeOutExpo, but this stub falls back to
		// easeInOutQuad.
		EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeInOutQuad;
		Vector3 now = Vector3.Lerp(from, to, Ease(ease, done));
		switch (kind) {
			case "value":
				if (args.ContainsKey("onupdate")) {
					gameObject.SendMessage((string)args["onupdate"], now.x, SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "scale":
				transform.localScale = now;
				break;
			default:
				if (IsLocal(args)) {
					transform.localPosition = now;
				} else {
					transform.position = now;
				}
				break;
		}
		if (done < 1f) {
			return;
		}
		if (args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong) {
			elapsed = 0f;
			Vector3 turn = from;
			from = to;
			to = turn;
			return;
		}
		Destroy(this);
		if (args.ContainsKey("oncomplete")) {
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparam"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
