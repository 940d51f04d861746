// Stand-in for UnityEngine's GameObject, Component, Behaviour, MonoBehaviour, Coroutine and WaitForSeconds (Unity is
// not on this machine). A MonoBehaviour's life-cycle methods (Awake, Start, Update, LateUpdate, OnDestroy) are
// found by name, public or private, on the class or a base class, and called by Engine's frame loop; its coroutines
// resume once a frame, after Update, when what they wait for (a frame, WaitForSeconds on scaled time, another
// coroutine) is over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isAsset;
		bool active = true;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool activeSelf)
		{
			this.name = name;
			active = activeSelf;
			isAsset = Engine.buildingAsset > 0;
			Transform t = new Transform();
			t.Init(name);
			Attach(t);
			transform = t;
			if (!isAsset) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.Awaken(this);
			else if (was && !activeInHierarchy) Engine.Disable(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			if (c is Transform t)
			{
				// A RectTransform takes the place of the object's Transform, keeping its values, parent and children.
				t.Init(name);
				t.gameObject = this;
				t.ReplaceOf(transform);
				components[components.IndexOf(transform)] = t;
				transform = t;
				return t;
			}
			c.name = name;
			Attach(c);
			if (c is MonoBehaviour m && activeInHierarchy && !isAsset) Engine.AwakenOne(m);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}
		// The first on this object or, depth first, on an active child.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			foreach (Transform child in transform)
			{
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage(string methodName, object value) { Messaging.Send(this, methodName, value, true); }

		// The name is compared before the activeness (which walks up the parents): the scripts call Find many times a frame.
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			foreach (GameObject go in Engine.objects)
				if (PathMatches(go, path) && go.activeInHierarchy) return go;
			return null;
		}

		static bool PathMatches(GameObject go, string path)
		{
			int slash = path.LastIndexOf('/');
			if (slash < 0) return go.name == path;
			return go.name == path.Substring(slash + 1) && go.transform.parent != null
				&& PathMatches(go.transform.parent.gameObject, path.Substring(0, slash));
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name
		{
			get { return gameObject != null ? gameObject.name : base.name; }
			set { if (gameObject != null) gameObject.name = value; else base.name = value; }
		}
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakened;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal void ResetRuntimeState()
		{
			awakened = false;
			started = false;
			coroutines = new List<Coroutine>();
		}

		internal void Call(string method)
		{
			MethodInfo info = Messaging.Find(GetType(), method);
			if (info != null && info.GetParameters().Length == 0) Messaging.Invoke(this, info, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			c.Advance(this);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready()) c.Advance(this);
			coroutines.RemoveAll(c => c.done);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators, resumed once a frame when what it waits for is over.
	public sealed class Coroutine
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float resumeAt;
		int lastFrame;
		Coroutine waitingFor;

		internal Coroutine(IEnumerator routine) { stack.Push(routine); }

		internal bool Ready()
		{
			if (Engine.frameCount <= lastFrame) return false;
			if (waitingFor != null) return waitingFor.done;
			return Time.time >= resumeAt;
		}

		internal void Advance(MonoBehaviour owner)
		{
			waitingFor = null;
			resumeAt = 0;
			lastFrame = Engine.frameCount;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Report(owner, "coroutine", e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
				else if (current is Coroutine other) waitingFor = other;
				return;
			}
			done = true;
		}
	}
}
