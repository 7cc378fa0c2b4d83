// Stand-in for the iTween tweener: one tween component on the target per call, run in scaled time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float time = 1, elapsed;
	Vector3 start, end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd last argument is dropped silently here, where iTween's own Hash logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static iTween Add(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.ContainsKey("time")) t.time = System.Convert.ToSingle(args["time"]);
		t.start = target.transform.position;
		return t;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween t = Add(target, "move", Hash("time", time));
		t.end = position;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Add(target, "value", args); }

	/// <summary>Shakes the position by the given amounts, then puts it back.</summary>
	public static void PunchPosition(GameObject target, Hashtable args)
	{
		iTween t = Add(target, "punch", args);
		t.end = new Vector3(Amount(args, "x"), Amount(args, "y"), Amount(args, "z"));
	}

	static float Amount(Hashtable args, string key) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0; }

	/// <summary>Two ints give ints; any float gives floats; Vector3 and Rect blend per member.</summary>
	static object Blend(object from, object to, float t)
	{
		if (from is int && to is int) return (int)Mathf.Lerp((int)from, (int)to, t);
		if (from is Vector3) return Vector3.Lerp((Vector3)from, (Vector3)to, t);
		if (from is Rect)
		{
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.width, b.width, t), Mathf.Lerp(a.height, b.height, t));
		}
		return Mathf.Lerp(System.Convert.ToSingle(from), System.Convert.ToSingle(to), t);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		// Moves and values follow a straight linear blend in this stub, where iTween's tweens
		// default to an eased curve.
		if (kind == "move") transform.position = Vector3.Lerp(start, end, t);
		else if (kind == "punch") transform.position = start + end * (Mathf.PingPong(t * 4, 1) * (1 - t));
		else if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], Blend(args["from"], args["to"], t));
		if (t < 1) return;
		Destroy(this);
		if (kind == "punch") transform.position = start;
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}
}
