// Stand-in for the Unity engine's player loop, not Unity API: the host runs frames, lays out scenes and resets everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Called by Application.LoadLevel(Additive) with the level's name: the host lays out that scene's objects there.
		public static Action<string> LevelLoader;
		// Exceptions thrown by the scripts' messages and coroutines: logged and kept, and the frame goes on, as in Unity.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Component> sComponents = new List<Component>();
		internal static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> sMethods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static readonly List<string> sLevels = new List<string>();
		static int sLayout;
		static float sFixedTime;

		public static void Frame()
		{
			WiiHost.BeginFrame();
			Time.Advance();
			Input.Latch();
			ClearDraws();
			// A level loaded by a Start (LoadLevelAdditive) is started too before any Update, as Unity starts a loaded scene's scripts.
			for (bool started = true; started; )
			{
				started = false;
				foreach (Component c in sComponents.ToArray())
				{
					if (c is MonoBehaviour && !c.mStarted && c.mAwoken && Running(c))
					{
						c.mStarted = started = true;
						Call(c, "Start", null, true);
					}
				}
			}
			sFixedTime += Time.deltaTime;
			while (sFixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				sFixedTime -= Time.fixedDeltaTime;
				Time.sInFixed = true;
				Send("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.sInFixed = false;
			}
			Send("Update");
			foreach (Coroutine co in sCoroutines.ToArray())
				if (!co.mDone && co.mFrame != Time.frameCount && (co.mWait == null || co.mWait.mDone) && Time.time >= co.mWake - 1e-5f)
					Step(co);
			Send("LateUpdate");
			Send("OnGUI");
			for (int i = 0; i < sDestroys.Count; )
			{
				if (sDestroys[i].Value <= Time.time + 1e-5f)
				{
					Object o = sDestroys[i].Key;
					sDestroys.RemoveAt(i);
					DestroyNow(o);
				}
				else
					i++;
			}
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		// Destroys every object at once (no messages) and clears time, input, the level, the layer names, physics, the Wii
		// state and the draws.
		public static void Reset()
		{
			Physics.ResetState();
			LayerMask.Reset();
			WiiHost.Reset();
			ClearDraws();
			foreach (GameObject go in sObjects)
				go.mDestroyed = true;
			foreach (Component c in sComponents)
				c.mDestroyed = true;
			sObjects.Clear();
			sComponents.Clear();
			sCoroutines.Clear();
			sDestroys.Clear();
			sLevels.Clear();
			Exceptions.Clear();
			sLayout = 0;
			sFixedTime = 0f;
			Time.Reset();
			Input.Reset();
			Random.seed = 0;
			Screen.width = 640;
			Screen.height = 480;
			Application.sLevelName = "";
		}

		// Between BeginLayout and EndLayout, added components do not wake; at EndLayout each one in an active object gets
		// Awake and OnEnable, as when Unity loads a scene. LoadLevel wraps LevelLoader in this.
		public static void BeginLayout()
		{
			sLayout++;
		}

		public static void EndLayout()
		{
			if (--sLayout == 0)
				foreach (Component c in sComponents.ToArray())
					Refresh(c);
		}

		// Makes a laid-out hierarchy a prefab: an asset that only Instantiate's copies bring into the scene.
		public static void MakePrefab(GameObject go)
		{
			go.mAsset = true;
			foreach (Component c in go.mComponents)
				Refresh(c);
			foreach (Transform child in go.transform.mChildren)
				MakePrefab(child.gameObject);
		}

		internal static IEnumerable<Component> AllComponents()
		{
			foreach (Component c in sComponents.ToArray())
				if (!c.mDestroyed && c.mGameObject.IsLive)
					yield return c;
		}

		internal static bool SendToComponents(GameObject go, string message, object arg)
		{
			bool received = false;
			if (go.mDestroyed)
				return false;
			foreach (Component c in go.mComponents.ToArray())
			{
				if (c is MonoBehaviour && !c.mDestroyed && FindMethod(c.GetType(), message) != null)
				{
					received = true;
					Call(c, message, arg, true);
				}
			}
			return received;
		}

		internal static void LoadLevel(string name, bool additive)
		{
			if (!sLevels.Contains(name))
				sLevels.Add(name);
			if (!additive)
			{
				foreach (GameObject go in sObjects.ToArray())
					if (!go.mDestroyed && go.transform.mParent == null && !go.mKeep && !go.mAsset)
						DestroyNow(go);
				Application.sLevelName = name;
				Time.LevelLoaded();
			}
			BeginLayout();
			try
			{
				if (LevelLoader != null)
					LevelLoader(name);
			}
			finally
			{
				EndLayout();
			}
			if (!additive)
				foreach (Component c in sComponents.ToArray())
					if (c is MonoBehaviour && !c.mDestroyed && c.mGameObject.IsLive)
						Call(c, "OnLevelWasLoaded", sLevels.IndexOf(name), true);
		}

		static bool Running(Component c)
		{
			return !c.mDestroyed && c.mGameObject.IsLive && sLayout == 0 && (!(c is Behaviour) || ((Behaviour)c).mEnabled);
		}

		// As in Unity, a pass calls the behaviours that were running when it began, each one only if it still runs at its
		// turn: one enabled during the pass joins the passes at the next frame.
		static void Send(string message)
		{
			List<Component> pass = new List<Component>();
			foreach (Component c in sComponents)
				if (c.mStarted && Running(c) && FindMethod(c.GetType(), message) != null)
					pass.Add(c);
			foreach (Component c in pass)
				if (Running(c))
				{
					// As in Unity, each behaviour's OnGUI starts with the GUI matrix at identity.
					if (message == "OnGUI")
						GUI.ResetFrame();
					Call(c, message, null, true);
				}
		}

		// Brings a component's messages in line with its state: Awake once its object is active, then OnEnable or OnDisable.
		internal static void Refresh(Component c)
		{
			if (c.mDestroyed || sLayout > 0)
				return;
			if (!c.mGameObject.IsLive)
			{
				Disable(c);
				return;
			}
			if (!c.mAwoken)
			{
				c.mAwoken = true;
				Call(c, "Awake", null, true);
				if (c.mDestroyed || !c.mGameObject.IsLive)
					return;
			}
			if (!(c is Behaviour) || ((Behaviour)c).mEnabled)
			{
				if (!c.mEnabledCalled)
				{
					c.mEnabledCalled = true;
					Call(c, "OnEnable", null, true);
				}
			}
			else
				Disable(c);
		}

		static void Disable(Component c)
		{
			if (c.mEnabledCalled)
			{
				c.mEnabledCalled = false;
				Call(c, "OnDisable", null, true);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.mDestroyed || o is Transform)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = o as Component;
				if (c != null)
				{
					Disable(c);
					if (c.mAwoken)
						Call(c, "OnDestroy", null, false);
					if (c is MonoBehaviour)
						StopCoroutines(c.mGameObject, (MonoBehaviour)c, null);
					c.mGameObject.mComponents.Remove(c);
					sComponents.Remove(c);
				}
				o.mDestroyed = true;
				return;
			}
			foreach (Transform child in go.transform.mChildren.ToArray())
				DestroyNow(child.gameObject);
			StopCoroutines(go, null, null);
			foreach (Component c in go.mComponents.ToArray())
			{
				Disable(c);
				if (c.mAwoken)
					Call(c, "OnDestroy", null, false);
			}
			foreach (Component c in go.mComponents)
			{
				c.mDestroyed = true;
				sComponents.Remove(c);
			}
			go.transform.SetParent(null, false);
			sObjects.Remove(go);
			go.mDestroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (sMethods.TryGetValue(key, out m))
				return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition && (m == null || mi.GetParameters().Length == 0))
						m = mi;
			sMethods[key] = m;
			return m;
		}

		// Calls a message method of any access with the argument if it takes one; a returned IEnumerator runs as a coroutine
		// when startRoutine is set, else it is returned.
		internal static object Call(Component c, string name, object arg, bool startRoutine)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
				return null;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (startRoutine && r is IEnumerator)
					StartCoroutine((MonoBehaviour)c, (IEnumerator)r, null);
				return r;
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.mGameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, name);
			sCoroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs a coroutine to its next yield; a finished one resumes the coroutines waiting on it at once.
		static void Step(Coroutine co)
		{
			while (true)
			{
				co.mFrame = Time.frameCount;
				co.mWait = null;
				co.mWake = -1f;
				bool more;
				try
				{
					more = co.mRoutine.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					more = false;
				}
				if (!more || co.mDone)
					break;
				object y = co.mRoutine.Current;
				if (y is WaitForSeconds)
					co.mWake = Time.time + ((WaitForSeconds)y).mSeconds;
				else if (y is Coroutine)
					co.mWait = (Coroutine)y;
				else if (y is IEnumerator)
					co.mWait = StartCoroutine(co.mOwner, (IEnumerator)y, null);
				if (co.mWait == null || !co.mWait.mDone)
					return;
			}
			co.mDone = true;
			sCoroutines.Remove(co);
			foreach (Coroutine waiter in sCoroutines.ToArray())
				if (waiter.mWait == co && !waiter.mDone)
					Step(waiter);
		}

		// Stops the coroutines of a GameObject, or of one of its behaviours, or only those started by that method name.
		internal static void StopCoroutines(GameObject go, MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.mOwner.mGameObject == (object)go && (owner == null || co.mOwner == (object)owner) && (name == null || co.mName == name))
				{
					co.mDone = true;
					sCoroutines.Remove(co);
				}
			}
		}
	}
}
