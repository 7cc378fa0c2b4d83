// Stand-in for the Unity player loop: the loaded scene, messages, Awake and Start, frames, coroutines, Invoke,
// animations, triggers, visibility, OnGUI and level loads. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;
		/// <summary>The host's scene builder: builds level n into the empty scene.</summary>
		public static Action<int> SceneBuilder;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static int pendingLevel = -1;
		internal static int frameCount;
		internal static AsyncOperation pendingLoad;
		static bool building;
		static List<Action> later = new List<Action>();
		static HashSet<Tuple<BoxCollider, BoxCollider>> overlaps = new HashSet<Tuple<BoxCollider, BoxCollider>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>A fresh engine: empty scene, time at zero, saves in the file named (in memory for null).</summary>
		public static void Reset(string prefsFile)
		{
			objects.Clear();
			Resources.assets.Clear();
			later.Clear();
			overlaps.Clear();
			pendingLevel = -1;
			pendingLoad = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.current = new Touch[0];
			GUI.click = null;
			GUI.lastFrame = new List<GUI.Drawn>();
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>Runs an action at the start of the next frame (for the plug-in stand-ins).</summary>
		public static void NextFrame(Action action) { later.Add(action); }

		internal static void Join(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		internal static void Remove(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) Remove(child.gameObject);
		}

		/// <summary>Takes an object and its children out of the scene: a prefab is never updated or found.</summary>
		public static void MakePrefab(GameObject go)
		{
			Remove(go);
			if (go.transform.parent != null) go.transform.parent = null;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("No component type " + name);
		}

		/// <summary>Awake for components of an active scene object that have not had it, unless a scene is being built.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene || !go.active) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken) continue;
				c.awoken = true;
				Call(c, "Awake");
				Animation anim = c as Animation;
				if (anim != null && anim.playAutomatically && anim.clip != null) anim.Play();
			}
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (args < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == args)) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static object Invoke(Component c, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value is GameObject && typeof(Component).IsAssignableFrom(pt)) value = ((GameObject)value).GetComponent(pt);
				else if (value is IConvertible && !pt.IsInstanceOfType(value)) value = Convert.ChangeType(value, pt);
				args[0] = value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
			}
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		/// <summary>Calls a lifecycle method if the component has one; an IEnumerator result runs as a coroutine.</summary>
		static void Call(Component c, string name, object value = null)
		{
			MethodInfo m = Method(c.GetType(), name, value == null ? 0 : 1);
			if (m == null) return;
			IEnumerator routine = Invoke(c, m, value) as IEnumerator;
			if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
		}

		/// <summary>A lifecycle message to every MonoBehaviour of the object.</summary>
		static void CallAll(GameObject go, string name, object value = null)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Call(c, name, value);
		}

		/// <summary>SendMessage: every MonoBehaviour of the object, disabled ones included.</summary>
		internal static void Send(GameObject go, string name, object value, bool hasValue, bool require)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = (hasValue ? Method(c.GetType(), name, 1) : null) ?? Method(c.GetType(), name, -1);
				if (m == null) continue;
				received = true;
				Invoke(c, m, hasValue ? value : null);
			}
			if (!received && require) Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
		}

		/// <summary>Advances a coroutine to its next yield.</summary>
		internal static void Step(MonoBehaviour mb, Coroutine co)
		{
			co.wait = null;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more || co.stopped) { mb.coroutines.Remove(co); return; }
			co.frame = frameCount;
			object y = co.routine.Current;
			co.wait = y is WaitForSeconds ? (object)(Time.time + ((WaitForSeconds)y).seconds) : y;
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is float) return Time.time >= (float)co.wait - 1e-5f;
			if (co.wait is AsyncOperation) return ((AsyncOperation)co.wait).isDone;
			return co.frame < frameCount;
		}

		/// <summary>Copies an object (or a component's object) with its children into the scene.</summary>
		internal static Object Copy(Object original)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject copy = CopyTree(src, map, pairs);
			foreach (Component[] p in pairs)
			{
				bool all = !(p[0] is MonoBehaviour);
				// Components that are not MonoBehaviours copy all their fields, and MonoBehaviours
				// copy only public ones. Unity's Instantiate copies serialized fields instead,
				// which include private fields marked SerializeField and leave out public ones it
				// cannot serialize.
				for (Type t = p[0].GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && !all) continue;
						object v = f.GetValue(p[0]);
						Object o = v as Object;
						Object mapped;
						if (o != null && map.TryGetValue(o, out mapped)) v = mapped;
						else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
						{
							Array a = (Array)((Array)v).Clone();
							for (int i = 0; i < a.Length; i++)
								if (a.GetValue(i) != null && map.TryGetValue((Object)a.GetValue(i), out mapped)) a.SetValue(mapped, i);
							v = a;
						}
						f.SetValue(p[1], v);
					}
				p[1].Copied();
			}
			WakeTree(copy);
			if (comp == null) return copy;
			return map[comp];
		}

		static void WakeTree(GameObject go)
		{
			Wake(go);
			foreach (Transform child in go.transform) WakeTree(child.gameObject);
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.active = src.active;
			go.layer = src.layer;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localEulerAngles = src.transform.localEulerAngles;
			t.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in src.transform)
			{
				GameObject cc = CopyTree(child.gameObject, map, pairs);
				cc.transform._parent = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		/// <summary>Clears the scene, has the host build level n, then wakes the built objects in creation order.</summary>
		public static void LoadLevelNow(int level)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && c.awoken) { Call(c, "OnDisable"); Call(c, "OnDestroy"); }
			objects.Clear();
			overlaps.Clear();
			Application.loadedLevel = level;
			building = true;
			try
			{
				if (SceneBuilder != null) SceneBuilder(level);
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray()) Wake(go);
		}

		/// <summary>Enabled behaviours of active objects, each started before it is first called.</summary>
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.active || !go.inScene) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.enabled || !mb.awoken || !go.active || !go.components.Contains(mb)) continue;
					if (!mb.started)
					{
						mb.started = true;
						Call(mb, "Start");
					}
					if (mb.enabled && go.active) yield return mb;
				}
			}
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame(Touch[] touches)
		{
			Input.current = touches ?? new Touch[0];
			Time.time += Time.deltaTime;
			frameCount++;
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now) a();
			// Start for the behaviours that have not had it.
			foreach (MonoBehaviour mb in Behaviours()) {}
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times per frame at its fixed timestep.
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "Update");
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.active) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					foreach (Coroutine co in mb.coroutines.ToArray())
						if (!co.stopped && Ready(co)) Step(mb, co);
					foreach (KeyValuePair<string, float> inv in mb.invokes.ToArray())
						if (Time.time >= inv.Value - 1e-5f && mb.invokes.Remove(inv)) Call(mb, inv.Key);
				}
			}
			foreach (GameObject go in objects.ToArray())
			{
				Animation anim = go.active ? go.GetComponent<Animation>() : null;
				if (anim != null) anim.Step(Time.deltaTime);
			}
			Triggers();
			Visibility();
			GUI.drawn = new List<GUI.Drawn>();
			foreach (MonoBehaviour mb in Behaviours())
			{
				GUI.enabled = true;
				Call(mb, "OnGUI");
			}
			GUI.lastFrame = GUI.drawn;
			GUI.click = null;
			Input.current = new Touch[0];
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				AsyncOperation op = pendingLoad;
				pendingLevel = -1;
				pendingLoad = null;
				LoadLevelNow(level);
				if (op != null) op.isDone = true;
			}
		}

		static void Triggers()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in objects)
			{
				BoxCollider b = go.active ? go.GetComponent<BoxCollider>() : null;
				if (b != null && b.enabled) boxes.Add(b);
			}
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			foreach (BoxCollider a in boxes)
			{
				// Overlaps are tested only from a box whose object has a Rigidbody, and no trigger
				// flag is checked, whereas Unity sends trigger messages only when one of the
				// colliders is a trigger. OnTriggerStay and OnTriggerExit are never sent.
				if (a.GetComponent<Rigidbody>() == null) continue;
				Vector3 amin, amax;
				a.Bounds(out amin, out amax);
				foreach (BoxCollider b in boxes)
				{
					if (a == b) continue;
					Vector3 bmin, bmax;
					b.Bounds(out bmin, out bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (overlaps.Contains(pair)) continue;
					CallAll(b.gameObject, "OnTriggerEnter", a);
					CallAll(a.gameObject, "OnTriggerEnter", b);
				}
			}
			overlaps = now;
		}

		static void Visibility()
		{
			Camera cam = Camera.main;
			foreach (GameObject go in objects.ToArray())
			{
				Renderer r = go.GetComponent<Renderer>();
				if (r == null) continue;
				if (!go.active || cam == null) { r.visible = false; continue; }
				// Visibility is judged from the object's position alone rather than its renderer's
				// bounds, and OnBecameVisible is never sent, unlike in Unity.
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				bool seen = p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
				if (r.visible && !seen)
				{
					r.visible = false;
					CallAll(go, "OnBecameInvisible");
				}
				else r.visible = seen;
			}
		}
	}
}
