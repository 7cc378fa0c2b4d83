// Each test starts from a fresh engine, in-memory saves and every static field at its initial value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
	/// <summary>
	/// Each writable static field of the two game assemblies, paired with the value it held just
	/// after its type initializer ran. Filled once per process, then replayed by every Start.
	/// </summary>
	static List<KeyValuePair<FieldInfo, object>> initial;

	public static Host Start(string prefsFile = null, int seed = 1)
	{
		if (initial == null)
		{
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly a in new[] { typeof(Config).Assembly, typeof(SpriteText).Assembly })
				foreach (Type t in a.GetTypes())
				{
					// Fields of open generic types can't be read, and their initializers can't
					// run, so those types are skipped.
					if (t.ContainsGenericParameters) continue;
					// The initializer runs first, so the recorded value is the initial one even if
					// no code has touched the type yet.
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					// Constants and readonly statics are left out and never written back.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
				}
		}
		// Non-array collections are swapped for a new empty instance of the same type, even one
		// that began with items. Arrays and all other values get back the very object that was
		// recorded.
		foreach (KeyValuePair<FieldInfo, object> kv in initial)
			kv.Key.SetValue(null, kv.Value is ICollection && !(kv.Value is Array) ? Activator.CreateInstance(kv.Value.GetType()) : kv.Value);
		// A fixed seed makes random spawns repeat from run to run.
		UnityEngine.Random.seed = seed;
		return new Host(prefsFile);
	}

	/// <summary>A first run that has reached the menu, with these saves written before it starts.</summary>
	public static Host Menu(params object[] saves)
	{
		Host host = Start();
		// Saves come as key, value pairs. An int value is stored with SetInt, and any other value
		// is cast to string, so a different type throws. An odd last key is ignored.
		for (int i = 0; i + 1 < saves.Length; i += 2)
		{
			if (saves[i + 1] is int) PlayerPrefs.SetInt((string)saves[i], (int)saves[i + 1]);
			else PlayerPrefs.SetString((string)saves[i], (string)saves[i + 1]);
		}
		// The saves land before any frame runs, so the menu reads them when it starts.
		host.Do("wait 0.1");
		return host;
	}

	public static GameObject Find(string name, bool inactive = true) { return Host.Find(name, inactive); }

	/// <summary>
	/// Unity reports this yaw in degrees from 0 to 360, which the tests' ranges such as 268 to 272
	/// rely on.
	/// </summary>
	public static float Yaw() { return Camera.main.transform.eulerAngles.y; }
}
