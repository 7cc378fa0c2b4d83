// The scenes as the editor would have built them: objects, names, components, public fields wired,
// children in the order the scripts index them, and the Resources each level loads.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Build(int level)
	{
		switch (level)
		{
			case 0: Loading(); break;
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

	static void Loading()
	{
		Obj("Loading", 0, 0, 0, null, typeof(Loading), typeof(VersionManager));
	}
}
