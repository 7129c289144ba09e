// Small working replacement for the asset-store package iTween, written from its callers.
using System;
using System.Collections;
using UnityEngine;

// Each tween is an iTween component on the tweened object, advanced by its own Update.
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad, easeOutQuad, easeInCubic }

	string kind;
	Hashtable args;
	float time, delay, elapsed, last;
	/// <summary>
	/// With no easetype given, the ease stays linear here, whereas iTween's own default is
	/// easeOutExpo, which this enum lacks.
	/// </summary>
	EaseType ease;
	Vector3 start;
	bool started, done;

	// Keys are matched without regard to case.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "valueto", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "moveto", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }

	// Ends the object's tweens at once, without callbacks.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			t.done = true;
			Destroy(t);
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		// The same tween asked for again while it runs is dropped.
		foreach (iTween t in target.GetComponents<iTween>())
			if (!t.done && t.kind == kind && Same(t.args, args))
				return;
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		// A missing time reads as 0 here, while iTween falls back to one second.
		tw.time = tw.F("time");
		tw.delay = tw.F("delay");
		if (args.Contains("easetype"))
			tw.ease = (EaseType)args["easetype"];
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
			return false;
		foreach (DictionaryEntry e in a)
			if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key]))
				return false;
		return true;
	}

	float F(string key)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : 0;
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeInCubic: return t * t * t;
			default: return t;
		}
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!started)
		{
			started = true;
			start = transform.position;
		}
		float t = Mathf.Min(1, (elapsed - delay) / time), e = Ease(t);
		if (kind == "moveto")
			transform.position = start + ((Vector3)args["position"] - start) * e;
		else if (kind == "moveby")
			transform.position += new Vector3(F("x"), F("y"), 0) * (e - last);
		else if (args.Contains("onupdate"))
			((GameObject)(args["onupdatetarget"] ?? gameObject)).SendMessage((string)args["onupdate"], F("from") + (F("to") - F("from")) * e);
		last = e;
		if (t < 1)
			return;
		done = true;
		Destroy(this);
		if (args.Contains("oncomplete"))
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
	}
}
