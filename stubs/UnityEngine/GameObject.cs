// Stand-in for the Unity engine: a GameObject holds its components in a list; active is per object as in Unity 2.x; messages go through reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal bool mActive = true, mKeep, mAsset;
		internal readonly List<Component> mComponents = new List<Component>();
		public int layer;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			mName = name;
			EngineHost.sObjects.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		internal bool IsLive
		{
			get { return !mDestroyed && mActive && !mAsset; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool active
		{
			get { return mActive; }
			set
			{
				if (mActive == value || mDestroyed)
					return;
				mActive = value;
				if (!value)
					EngineHost.StopCoroutines(this, null, null);
				foreach (Component c in mComponents.ToArray())
					EngineHost.Refresh(c);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.mChildren.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in EngineHost.sObjects)
			{
				if (!go.IsLive || go.mName != path[0] || (name.StartsWith("/") && go.transform.parent != null))
					continue;
				if (path.Length == 1)
					return go;
				Transform t = go.transform.Find(path[1]);
				if (t != null && t.gameObject.mActive)
					return t.gameObject;
			}
			return null;
		}

		public Component AddComponent(Type componentType)
		{
			// Only m_Type0 is honoured here. Unity's RequireComponent also adds the types in its
			// second and third slots.
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = AddComponentRaw(componentType);
			EngineHost.Refresh(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			return AddComponent(FindType(className));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponentRaw(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.mGameObject = this;
			mComponents.Add(c);
			EngineHost.sComponents.Add(c);
			return c;
		}

		static Type FindType(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a != typeof(Object).Assembly && Array.FindIndex(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine") < 0)
					continue;
				foreach (Type t in a.GetTypes())
					if ((t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t))
						return t;
			}
			throw new ArgumentException("AddComponent: no component class named " + className);
		}

		static bool IsNamed(Type t, string className)
		{
			for (; t != null; t = t.BaseType)
				if (t.Name == className)
					return true;
			return false;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
				if (IsNamed(c.GetType(), type))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c))
					found.Add(c);
			return ToArray(found, type);
		}

		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, false, true, found);
			return found.Count > 0 ? found[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, false, found);
			return ToArray(found, type);
		}

		void Collect(Type type, bool includeInactive, bool firstOnly, List<Component> found)
		{
			if (mActive || includeInactive)
			{
				foreach (Component c in mComponents)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
						if (firstOnly)
							return;
					}
				}
			}
			foreach (Transform child in transform.mChildren)
			{
				child.gameObject.Collect(type, includeInactive, firstOnly, found);
				if (firstOnly && found.Count > 0)
					return;
			}
		}

		static Component[] ToArray(List<Component> found, Type type)
		{
			Array array = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
			for (int i = 0; i < found.Count; i++)
				array.SetValue(found[i], i);
			return (Component[])array;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.SendToComponents(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object parameter)
		{
			bool received = mActive && EngineHost.SendToComponents(this, methodName, parameter);
			foreach (Transform child in transform.mChildren.ToArray())
				received |= child.gameObject.Broadcast(methodName, parameter);
			return received;
		}

		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
		public Light light { get { return GetComponent(typeof(Light)) as Light; } }
		public ParticleEmitter particleEmitter { get { return GetComponent(typeof(ParticleEmitter)) as ParticleEmitter; } }
		public GUITexture guiTexture { get { return GetComponent(typeof(GUITexture)) as GUITexture; } }
	}
}
