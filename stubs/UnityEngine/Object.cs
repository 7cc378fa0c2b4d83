// Stand-in for the Unity 3 engine: objects, components and behaviours (the members the game calls).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// Only a null reference converts to false here. Unity also makes a destroyed object test
		/// false, so after Destroy this stub's check still gives true.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		public static Object Instantiate(Object original) { return Engine.Copy(original); }

		/// <summary>
		/// Removal happens at once here, where Unity waits until the end of the current frame. Any
		/// other Object type, such as a registered asset, is left untouched.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject) Engine.Remove((GameObject)obj);
			else if (obj is Component) ((Component)obj).gameObject.components.Remove((Component)obj);
		}

		public override string ToString() { return name; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool _active = true;
		public int layer;
		public Transform transform;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Join(this);
		}

		/// <summary>Unity 3: the object's own flag; children keep theirs.</summary>
		public bool active
		{
			get { return _active; }
			set
			{
				bool was = _active;
				_active = value;
				if (value && !was) Engine.Wake(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// Matches the whole name only. Unity's Find also takes a slash-separated path, such as a
		/// parent name followed by a child name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.active && go.name == name) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string typeName) { return AddComponent(Engine.FindType(typeName)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (inScene && active) Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GameObject gameObject { get { return this; } }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, false); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, true); }

		void BroadcastMessage(string methodName, object value, bool hasValue)
		{
			Engine.Send(this, methodName, value, hasValue, false);
			foreach (Transform child in transform) child.gameObject.BroadcastMessage(methodName, value, hasValue);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		internal bool awoken;
		internal virtual void Copied() {}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal object wait;
		internal bool stopped;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine };
			coroutines.Add(co);
			Engine.Step(this, co);
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines) co.stopped = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.Key == methodName);
		}
	}
}
