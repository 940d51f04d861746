// Stand-in for UnityEngine's Object and the engine's message sending (Unity is not on this machine).
// Objects carry a name and an instance id; a destroyed object compares equal to null and is false as a bool.
// Instantiate copies a whole hierarchy with its components and field values; references inside the copied
// hierarchy point at the copies, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		int id = nextId++;
		internal bool destroyed;
		public virtual string name { get; set; }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (c is T t && (!(c is Behaviour b) || b.enabled)) return t;
			return null;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyShell(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Engine.Awaken(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyShell(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.activeSelf);
			copy.tag = source.tag;
			if (source.transform.GetType() != typeof(Transform)) copy.AddComponent(source.transform.GetType());
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform);
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component made = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				made.Init(c.name);
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform)
				CopyShell(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)))
						f.SetValue(to, Remap(f.GetValue(from), map));
			if (to is MonoBehaviour m) m.ResetRuntimeState();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal void MarkDestroyed() { destroyed = true; }
		internal void Init(string n) { id = nextId++; name = n; }
	}

	// Sends a message the way Unity's SendMessage does: every MonoBehaviour of the object that has an instance
	// method of that name (public or private, declared on the class or a base class) is called, with no argument
	// when the method takes none, else with the argument; a method returning IEnumerator is started as a coroutine.
	public static class Messaging
	{
		// The instance methods of each name on a class and its bases up to MonoBehaviour, the class's own first
		// (looked up once: the frame loop asks for Update and LateUpdate of every script every frame).
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static void Send(GameObject go, string method, object arg, bool hasArg)
		{
			if (go == null) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null) continue;
				MethodInfo info = Find(m.GetType(), method);
				if (info != null) Invoke(m, info, info.GetParameters().Length == 0 ? null : new object[] { hasArg ? arg : null });
			}
		}

		// The method SendMessage calls: the first of that name with no parameter or one.
		internal static MethodInfo Find(Type type, string method)
		{
			return Find(type, method, i => i.GetParameters().Length <= 1);
		}

		// The first method of that name, on the class or a base class, that fits.
		internal static MethodInfo Find(Type type, string method, Predicate<MethodInfo> fits)
		{
			if (!methods.TryGetValue((type, method), out MethodInfo[] named))
			{
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo info in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (info.Name == method) found.Add(info);
				methods[(type, method)] = named = found.ToArray();
			}
			return Array.Find(named, fits);
		}

		// Calls the method; an IEnumerator result is started as a coroutine, and an exception is reported (the frame goes on).
		internal static void Invoke(MonoBehaviour m, MethodInfo info, object[] args)
		{
			try
			{
				object result = info.Invoke(m, args);
				if (result is IEnumerator routine) m.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Engine.Report(m, info.Name, e.InnerException); }
		}
	}
}
