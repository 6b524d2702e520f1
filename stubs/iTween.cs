// Stand-in for the iTween plug-in: MoveTo, ScaleTo and FadeTo (the alpha of the object's GUITexture),
// eased linearly on game time after their delay, then calling onComplete on onCompleteTarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	string method;
	bool running;
	float elapsed;
	Vector3 from;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "fade");
	}

	static void Launch(GameObject target, Hashtable args, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.method = method;
	}

	float Value(string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	// Move and scale tween the three axes; a fade tweens the alpha in x.
	Vector3 Current()
	{
		if (method == "move")
		{
			return transform.position;
		}
		return method == "scale" ? transform.localScale : new Vector3(gameObject.guiTexture.color.a, 0, 0);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Value("delay", 0);
		if (elapsed < delay)
		{
			return;
		}
		if (!running)
		{
			running = true;
			from = Current();
		}
		float t = Math.Min(1, (elapsed - delay) / Value("time", 1));
		Vector3 to = method == "fade" ? new Vector3(Value("alpha", from.x), 0, 0) : new Vector3(Value("x", from.x), Value("y", from.y), Value("z", from.z));
		Vector3 now = t >= 1 ? to : from + (to - from) * t;
		if (method == "move")
		{
			transform.position = now;
		}
		else if (method == "scale")
		{
			transform.localScale = now;
		}
		else
		{
			gameObject.guiTexture.color.a = now.x;
		}
		if (t >= 1)
		{
			Destroy(this);
			if (args.Contains("onComplete"))
			{
				GameObject target = (args["onCompleteTarget"] as GameObject) ?? gameObject;
				target.SendMessage((string)args["onComplete"]);
			}
		}
	}
}
