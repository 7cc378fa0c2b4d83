// The host does Unity's part: it builds each scene in code, runs frames of 1/30 s, takes typed touches and
// shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	List<string> screen = new List<string>();

	/// <summary>A fresh engine with saves in prefsFile (in memory for null), at level 0.</summary>
	public Host(string prefsFile)
	{
		Engine.Reset(prefsFile);
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadLevelNow(0);
		screen = Screen();
	}

	public void Frames(int n, params Touch[] touches)
	{
		for (int i = 0; i < n; i++) Engine.Frame(i == 0 ? touches : null);
	}

	static Touch Finger(Vector2 at, TouchPhase phase, float dx = 0)
	{
		return new Touch { position = at, phase = phase, deltaPosition = new Vector2(dx, 0) };
	}

	/// <summary>A touch that begins in one frame and ends in the next.</summary>
	public void Touch(Vector2 at)
	{
		Frames(1, Finger(at, TouchPhase.Began));
		Frames(1, Finger(at, TouchPhase.Ended));
	}

	public void Swipe(float dx)
	{
		Vector2 at = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
		Frames(1, Finger(at, TouchPhase.Began));
		Frames(1, Finger(at + new Vector2(dx, 0), TouchPhase.Moved, dx));
		Frames(1, Finger(at + new Vector2(dx, 0), TouchPhase.Ended));
	}

	public static GameObject Find(string name, bool inactive)
	{
		return Engine.objects.FirstOrDefault(o => o.name == name && (inactive || o.active));
	}

	/// <summary>Where a tap on the object lands: a GUITexture's middle, or a 3D object's screen point.</summary>
	public static Vector2 PointOf(GameObject go)
	{
		GUITexture tex = go.GetComponent<GUITexture>();
		if (tex != null)
		{
			Rect r = tex.screenRect;
			return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		}
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	/// <summary>Whether the camera sees a world point: in front of it and on the screen.</summary>
	static bool Sees(Camera cam, Vector3 at)
	{
		Vector3 p = cam.WorldToScreenPoint(at);
		return p.z > 0 && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
	}

	/// <summary>Runs one command; returns what it printed.</summary>
	public string Do(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		CultureInfo inv = CultureInfo.InvariantCulture;
		switch (w[0])
		{
			case "show":
				screen = Screen();
				return string.Join("\n", screen);
			case "tap":
				GameObject go = w.Length > 1 ? Find(w[1], false) : null;
				if (go == null) return "error: no active object " + (w.Length > 1 ? w[1] : "");
				if (go.GetComponent<GUITexture>() == null && (Camera.main == null || !Sees(Camera.main, go.transform.position))) return "error: " + w[1] + " is not on screen";
				Touch(PointOf(go));
				break;
			case "touch":
				Touch(new Vector2(float.Parse(w[1], inv), float.Parse(w[2], inv)));
				break;
			case "swipe":
				Swipe(float.Parse(w[1], inv));
				break;
			case "click":
				string label = line.Trim().Substring(5).Trim();
				GUI.Drawn b = GUI.lastFrame.FirstOrDefault(d => d.kind == "button" && d.text == label);
				if (b == null) return "error: no button " + label;
				GUI.click = new Vector2(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2);
				Frames(2);
				break;
			case "wait":
				Frames(Math.Max(1, (int)Math.Round(float.Parse(w[1], inv) * 30)));
				break;
			case "load":
				Engine.LoadLevelNow(int.Parse(w[1]));
				Frames(1);
				break;
			case "send":
				GameObject target = w.Length > 2 ? Find(w[1], true) : null;
				if (target == null) return "error: usage send OBJECT METHOD [ARG], with a scene object";
				// Purchase answers come only from the app-store stand-in.
				if (target.GetComponent<StoreManager>() != null) return "error: the store answers only through the app store";
				if (w.Length < 4) target.SendMessage(w[2]);
				else
				{
					int n;
					object arg = int.TryParse(w[3], out n) ? n : (object)Find(w[3], true);
					target.SendMessage(w[2], arg ?? string.Join(" ", w.Skip(3)));
				}
				Frames(1);
				break;
			default:
				return "error: unknown command " + w[0];
		}
		List<string> now = Screen();
		string changed = string.Join("\n", now.Except(screen).Select(s => "+ " + s).Concat(screen.Except(now).Select(s => "- " + s)));
		screen = now;
		return changed;
	}

	/// <summary>The level, what OnGUI drew, the labels and textures on screen, and the 3D objects the main camera sees.</summary>
	public static List<string> Screen()
	{
		List<string> s = new List<string> { "level " + Application.loadedLevel };
		foreach (GUI.Drawn d in GUI.lastFrame) s.Add(d.kind + ": " + d.text + (d.kind == "button" && !d.enabled ? " (disabled)" : ""));
		Camera cam = Camera.main;
		if (cam != null) s.Add("camera facing " + Math.Round(cam.transform.eulerAngles.y));
		foreach (GameObject go in Engine.objects.Where(o => o.active))
		{
			SpriteText st = go.GetComponent<SpriteText>();
			if (st != null && st.Text != "" && cam != null && Sees(cam, go.transform.position)) s.Add("text " + go.name + ": " + st.Text);
			GUIText gt = go.GetComponent<GUIText>();
			if (gt != null && gt.enabled && gt.text != "") s.Add("text " + go.name + ": " + gt.text);
			GUITexture tex = go.GetComponent<GUITexture>();
			if (tex != null && tex.enabled) s.Add("image " + go.name + (tex.texture != null ? " " + tex.texture.name : ""));
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled || cam == null || go.GetComponent<GUITexture>() != null) continue;
			if (Sees(cam, go.transform.position))
			{
				// Pooled objects are named by their pool's index: their script tells what they are.
				int index;
				MonoBehaviour script = go.GetComponent<MonoBehaviour>();
				s.Add("object " + go.name + (int.TryParse(go.name, out index) && script != null ? " " + script.GetType().Name : ""));
			}
		}
		return s;
	}
}
