// The scenes as the editor would have built them: objects, names, components, public fields wired,
// children in the order the scripts index them, and the Resources each level loads (blank placeholders).
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] Roles = { "rabbit", "monkey", "panda" };
	static readonly int[] ClothesCounts = { 10, 10, 6 };

	public static void Build(int level)
	{
		switch (level)
		{
			case 0: Loading(); break;
			case 1: Menu(); break;
			case 2: Run(); break;
			case 3: LogoScene(); break;
		}
	}

	/// <summary>A scene object with the components named, in that order.</summary>
	public static GameObject Obj(string name, float x, float y, float z, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>An object at a world position with a box collider of the given size.</summary>
	static GameObject Solid(string name, Vector3 at, float size, Transform parent, params Type[] components)
	{
		GameObject go = Obj(name, 0, 0, 0, parent, components);
		go.transform.position = at;
		(go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>()).size = new Vector3(size, size, size);
		return go;
	}

	static Transform View(string name, float x, float y, float z, float yaw)
	{
		Transform t = Obj(name, x, y, z, null).transform;
		t.eulerAngles = new Vector3(0, yaw, 0);
		return t;
	}

	/// <summary>A point in front of a view: so far right, so far up, at that distance.</summary>
	static Vector3 Ahead(Transform view, float right, float up, float dist)
	{
		return view.position + view.rotation * new Vector3(right, up, dist);
	}

	/// <summary>Registers a clip: its length and events given as "time:Function".</summary>
	static AnimationClip Clip(GameObject go, string name, float length, params string[] events)
	{
		Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip { length = length };
		foreach (string e in events)
		{
			string[] p = e.Split(':');
			clip.AddEvent(new AnimationEvent { time = float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), functionName = p[1] });
		}
		anim.AddClip(clip, name);
		return clip;
	}

	static void Sounds()
	{
		foreach (string s in "ACCameraR ACChangeClothes ACCoin ACCollision ACCombo ACDrinkMilk ACDrum ACEatB ACEatHam ACEatUmb ACEndScore ACFall ACFood ACGameOver ACHeart ACHitGround ACJump ACMotorB ACOpenDoor ACPickMeds ACPlayerMove ACSelectPlayer ACSnow ACUIButton ACWatch ACWind ACScene1 ACScene2 ACScene3 ACScene4 ACScene5".Split(' '))
			Resources.Register(s, new AudioClip());
	}

	/// <summary>Effects: EffectManager with its twelve emitters (the second one with a collider, off).</summary>
	static EffectManager Effects()
	{
		GameObject fx = Obj("Effects", 0, -10, 0, null, typeof(EffectManager));
		EffectManager em = fx.GetComponent<EffectManager>();
		em.objEffect = fx;
		em.Emitters = new ParticleEmitter[12];
		for (int i = 0; i < 12; i++) em.Emitters[i] = Obj("Emitter" + i, 0, 0, 0, fx.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		em.Emitters[1].gameObject.AddComponent<BoxCollider>().enabled = false;
		return em;
	}

	/// <summary>Level 3, the intro logo: the camera circles the letters, which then fly together.</summary>
	static void LogoScene()
	{
		GameObject cam = Obj("MainCamera", 0, 2, -8, null, typeof(Camera), typeof(Logo));
		cam.transform.LookAt(Vector3.zero);
		Logo logo = cam.GetComponent<Logo>();
		GameObject ani = Obj("LogoAnimation", 0, 0, 0, null, typeof(Animation));
		ani.GetComponent<Animation>().clip = Clip(ani, "idle", 3);
		ani.GetComponent<Animation>().playAutomatically = false;
		logo.ani = ani.GetComponent<Animation>();
		logo.speed = 1.5f;
		logo.objScene = Obj("Scene", 0, 0, 0, null);
		logo.fonts = new Transform[4];
		logo.m_fonts = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			logo.fonts[i] = Obj("Letter" + (i + 1), i - 1.5f, 1, 0, logo.objScene.transform, typeof(GUIText)).transform;
			logo.m_fonts[i] = Obj("Mirror" + (i + 1), i - 1.5f, -1, 0, logo.objScene.transform).transform;
		}
	}

	static void Loading()
	{
		Obj("Loading", 0, 0, 0, null, typeof(Loading), typeof(VersionManager));
	}
}
