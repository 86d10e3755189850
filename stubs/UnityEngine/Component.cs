// Stand-in for the Unity engine: a component belongs to one GameObject; its lookups, messages and shortcuts go to that object.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken, mStarted, mEnabledCalled;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public string tag
		{
			get { return mGameObject.tag; }
			set { mGameObject.tag = value; }
		}

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return mGameObject.GetComponentsInChildren(type, false); }

		/// <summary>
		/// Unity's Component also has SendMessage overloads taking SendMessageOptions and a
		/// BroadcastMessage with an argument; this stub has neither, so such calls don't compile
		/// against it.
		/// </summary>
		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName) { mGameObject.BroadcastMessage(methodName); }

		public Renderer renderer { get { return mGameObject.renderer; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Animation animation { get { return mGameObject.animation; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Light light { get { return mGameObject.light; } }
		public ParticleEmitter particleEmitter { get { return mGameObject.particleEmitter; } }
		public GUITexture guiTexture { get { return mGameObject.guiTexture; } }
	}
}
