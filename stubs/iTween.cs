// Stand-in for iTween, the tweening library (not rebuilt): moves an object's position to, or
// from, the given x and y over the given time, linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutCubic, easeOutCubic }

	bool local;
	Vector3 from, to;
	float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, true); }

	/// <summary>
	/// This stub moves in a straight line and reads only isLocal, x, y and time; iTween itself
	/// applies the easetype it is given, easeOutExpo by default.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, bool fromGiven)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.local = args.ContainsKey("isLocal") && (bool)args["isLocal"];
		Vector3 now = tween.Position, given = now;
		if (args.ContainsKey("x"))
			given.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y"))
			given.y = Convert.ToSingle(args["y"]);
		tween.from = fromGiven ? given : now;
		tween.to = fromGiven ? now : given;
		tween.duration = Convert.ToSingle(args["time"]);
		tween.Position = tween.from;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set
		{
			if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / duration);
		Position = from + (to - from) * t;
		if (t >= 1)
			Destroy(this);
	}
}
