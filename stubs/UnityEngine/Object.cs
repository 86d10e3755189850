// Stand-in for the Unity engine: the base of engine objects; "== null" turns true once destroyed, Instantiate copies a GameObject hierarchy by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string mName = "";
		internal bool mDestroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.mGameObject != null ? c.mGameObject.mName : mName; }
			set { Component c = this as Component; if (c != null && c.mGameObject != null) c.mGameObject.mName = value; else mName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>
		/// Two different destroyed objects compare equal in this stub. Unity compares two non-null
		/// references by instance ID, so there only an object equals itself.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.mDestroyed, bn = (object)b == null || b.mDestroyed;
			if (an || bn)
				return an && bn;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null)
				EngineHost.sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj != null)
				EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null)
				go.transform.root.gameObject.mKeep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in EngineHost.sObjects)
					if (go.IsLive)
						found.Add(go);
			}
			else
			{
				foreach (Component c in EngineHost.sComponents)
					if (type.IsInstanceOfType(c) && c.mGameObject.IsLive)
						found.Add(c);
			}
			Array array = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++)
				array.SetValue(found[i], i);
			return (Object[])array;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		// Copies the hierarchy, then the components' fields with references into the hierarchy mapped to the copies;
		// the copies wake (Awake, OnEnable) only once all fields are set.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				// A null original throws NullReferenceException here, where Unity throws
				// ArgumentException. Any other non-GameObject, such as a Mesh or Material, gets a
				// shallow copy that shares its arrays and dictionaries, where Unity copies the
				// asset's data.
				Object o = (Object)original.MemberwiseClone();
				o.mName = original.mName + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			EngineHost.BeginLayout();
			try
			{
				GameObject copy = CloneObject(src, null, map, sources);
				copy.mName = src.mName + "(Clone)";
				copy.transform.mLocalPosition = position ?? src.transform.position;
				copy.transform.mLocalRotation = rotation ?? src.transform.rotation;
				foreach (Component c in sources)
					CopyFields(c, map[c], c.GetType(), map);
				return (Object)map[original];
			}
			finally
			{
				EngineHost.EndLayout();
			}
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.mName);
			go.mActive = src.mActive;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.mLocalPosition = src.transform.mLocalPosition;
			go.transform.mLocalRotation = src.transform.mLocalRotation;
			go.transform.mLocalScale = src.transform.mLocalScale;
			if (parent != null)
				go.transform.SetParent(parent, false);
			foreach (Component c in src.mComponents)
			{
				if (c is Transform)
					continue;
				map[c] = go.AddComponentRaw(c.GetType());
				sources.Add(c);
			}
			foreach (Transform child in src.transform.mChildren)
				CloneObject(child.gameObject, go.transform, map, sources);
			return go;
		}

		// Game classes copy what Unity serializes (public or [SerializeField] fields); the stand-in's own types copy every field.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// Unity does not serialize delegate or Dictionary fields, so its clones keep
					// their initial values. Here the public ones are copied anyway: a delegate by
					// reference, a dictionary entry by entry.
					if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			if (from is Behaviour)
				((Behaviour)to).mEnabled = ((Behaviour)from).mEnabled;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			Type t = v.GetType();
			object r;
			if (v is Object)
				return map.TryGetValue(v, out r) ? r : v;
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is MemberInfo || (t.IsValueType && (IsSystem(t) || t.Assembly == typeof(Object).Assembly)))
				return v;
			if (!t.IsValueType && map.TryGetValue(v, out r))
				return r;
			if (v is Array)
			{
				Array a = (Array)v;
				if (a.Rank != 1)
					return v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in (IList)v)
					n.Add(CopyValue(e, map));
				return n;
			}
			if (v is IDictionary && t.IsGenericType)
			{
				IDictionary n = (IDictionary)Activator.CreateInstance(t);
				map[v] = n;
				foreach (DictionaryEntry e in (IDictionary)v)
					n[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return n;
			}
			if (IsSystem(t))
				return v;
			object c = t.IsValueType ? v : (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
			if (!t.IsValueType)
				map[v] = c;
			CopyFields(v, c, t, map);
			return c;
		}

		static bool IsSystem(Type t)
		{
			string n = t.Assembly.GetName().Name;
			return t.Assembly == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard";
		}
	}
}
