// Replacement for the iTween tween library: a small working stand-in written for this project, with
// only what the game's scripts call. Each call adds an iTween component to its target that, after
// "delay", brings a scale, position, rotation or float linearly to its end value over "time".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Every ease type is interpolated linearly.
	public enum EaseType { linear, easeOutExpo, easeOutBounce, easeInOutSine, easeOutElastic, easeOutBack, easeInBack }
	public enum LoopType { none, pingPong }

	enum Kind { Scale, Move, Rotate, Value }

	const float Epsilon = 0.0001f;

	Kind kind;
	Hashtable args;
	float delay, time, clock;
	bool isLocal, pingPong, begun, finished;
	Vector3 from, to;
	float fromValue, toValue;

	// Pairs of key and value; keys are matched case-insensitively.
	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			table[pairs[i].ToString()] = pairs[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, Kind.Scale, args); }
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, Kind.Rotate, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Add(target, Kind.Value, args); }

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.delay = tween.Number("delay", 0f);
		tween.time = tween.Number("time", 1f);
		tween.isLocal = tween.args["islocal"] != null && Convert.ToBoolean(tween.args["islocal"]);
		tween.pingPong = tween.args["looptype"] is LoopType loop && loop == LoopType.pingPong;
	}

	void Update()
	{
		if (finished || !this)
			return;
		clock += Time.deltaTime;
		if (clock < delay - Epsilon)
			return;
		if (!begun)
		{
			begun = true;
			Begin();
		}

		float progress = time > Epsilon ? Math.Max(0f, clock - delay) / time : 1f;
		if (pingPong)
		{
			float phase = progress % 2f;
			Apply(phase <= 1f ? phase : 2f - phase);
			return;
		}
		if (progress < 1f - Epsilon)
		{
			Apply(progress);
			return;
		}

		Apply(1f);
		finished = true;
		string onComplete = args["oncomplete"] as string;
		if (onComplete != null)
			Target("oncompletetarget").SendMessage(onComplete);
		if (this)
			Destroy(this);
	}

	// Reads the start value and works out the end value when the delay is over.
	void Begin()
	{
		if (kind == Kind.Value)
		{
			fromValue = Number("from", 0f);
			toValue = Number("to", 0f);
			return;
		}
		from = Read();
		string whole = kind == Kind.Scale ? "scale" : kind == Kind.Move ? "position" : "rotation";
		Vector3 end = args[whole] is Vector3 v ? v : from;
		to = new Vector3(Number("x", end.x), Number("y", end.y), Number("z", end.z));
	}

	Vector3 Read()
	{
		if (kind == Kind.Scale)
			return transform.localScale;
		if (kind == Kind.Move)
			return isLocal ? transform.localPosition : transform.position;
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Apply(float t)
	{
		if (kind == Kind.Value)
		{
			string onUpdate = args["onupdate"] as string;
			if (onUpdate != null)
				Target("onupdatetarget").SendMessage(onUpdate, fromValue + (toValue - fromValue) * t);
			return;
		}
		Vector3 value = from + (to - from) * t;
		if (kind == Kind.Scale)
			transform.localScale = value;
		else if (kind == Kind.Move && isLocal)
			transform.localPosition = value;
		else if (kind == Kind.Move)
			transform.position = value;
		else if (isLocal)
			transform.localEulerAngles = value;
		else
			transform.eulerAngles = value;
	}

	float Number(string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key]);
	}

	GameObject Target(string key)
	{
		return args[key] as GameObject ?? gameObject;
	}
}
