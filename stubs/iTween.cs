// Stand-in for the iTween animation plug-in: ScaleFrom sets the given axes of the object's scale
// at once and brings them back to the scale it had over "time" seconds of game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutElastic }

	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.to = tween.from = target.transform.localScale;
		if (args.Contains("x")) tween.from.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween.from.y = Convert.ToSingle(args["y"]);
		tween.time = Convert.ToSingle(args["time"]);
		target.transform.localScale = tween.from;
	}

	void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		transform.localScale = from + (to - from) * EaseOutElastic(elapsed / time);
	}

	// Overshoots and settles: 0 at the start, 1 at the end.
	static float EaseOutElastic(float t)
	{
		return t >= 1 ? 1 : 1 + MathF.Pow(2, -10 * t) * MathF.Sin((10 * t - 0.75f) * 2 * MathF.PI / 3);
	}
}
