// A small replacement for the iTween asset: MoveTo along x and y over scaled time, with linear
// or elastic easing and an oncomplete message, and Pause and Resume of an object's tweens.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic }

	private Vector3 from, to;
	private float duration, elapsed;
	private EaseType ease;
	private string oncomplete;
	private GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		// Only x and y are read and z stays at its start value, whereas iTween's MoveTo also moves
		// along z.
		tween.to = new Vector3(args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : tween.from.x,
			args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : tween.from.y, tween.from.z);
		Vector3 way = tween.to - tween.from;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"])
			: args.ContainsKey("speed") ? (float)Math.Sqrt(way.x * way.x + way.y * way.y) / Convert.ToSingle(args["speed"]) : 1;
		// Without an easetype the tween stays linear here, while iTween's default ease is
		// easeOutExpo.
		if (args.ContainsKey("easetype"))
			tween.ease = (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>())
			tween.enabled = false;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>())
			tween.enabled = true;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
		float k = ease == EaseType.linear || p >= 1 ? p : (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * 2 * Math.PI / 0.3) + 1);
		transform.position = from + (to - from) * k;
		if (p < 1)
			return;
		Destroy(this);
		if (oncomplete != null)
			oncompletetarget.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}
}
