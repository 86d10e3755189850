// Stand-in for the Unity engine: a rigidbody without a solver. Each fixed step it integrates gravity, forces and velocity into its transform; nothing pushes it out of other colliders.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public Vector3 centerOfMass;
		Vector3 mVelocity, mAngularVelocity, mAcc, mDv, mAngAcc, mAngDv;
		bool mSleeping;

		public Vector3 velocity { get { return mVelocity; } set { mVelocity = value; mSleeping = false; } }
		public Vector3 angularVelocity { get { return mAngularVelocity; } set { mAngularVelocity = value; mSleeping = false; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		/// <summary>
		/// Moves the transform at once, where Unity applies the move during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void Sleep() { mSleeping = true; mVelocity = mAngularVelocity = Vector3.zero; Clear(); }
		public void WakeUp() { mSleeping = false; }
		/// <summary>
		/// True only from Sleep until the next WakeUp, force or velocity set; the stub never puts a
		/// slow body to sleep by itself, unlike Unity, which does once its energy drops below the
		/// sleep threshold.
		/// </summary>
		public bool IsSleeping() { return mSleeping; }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { Add(ref mAcc, ref mDv, f, mode); }
		// The inertia is taken as the mass about every axis.
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { Add(ref mAngAcc, ref mAngDv, t, mode); }
		public void AddExplosionForce(float force, Vector3 at, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = worldCenterOfMass - (at - Vector3.up * upwardsModifier);
			float dist = d.magnitude;
			if (radius > 0f && dist > radius)
				return;
			AddForce(dist > 0f ? d / dist * force * (radius > 0f ? 1f - dist / radius : 1f) : Vector3.zero, mode);
		}

		void Add(ref Vector3 acc, ref Vector3 dv, Vector3 f, ForceMode mode)
		{
			mSleeping = false;
			if (mode == ForceMode.Force) acc += f / mass;
			else if (mode == ForceMode.Acceleration) acc += f;
			else if (mode == ForceMode.Impulse) dv += f / mass;
			else dv += f;
		}

		void Clear() { mAcc = mDv = mAngAcc = mAngDv = Vector3.zero; }

		internal void Step(float dt)
		{
			if (!isKinematic && !mSleeping)
			{
				mVelocity = (mVelocity + (mAcc + (useGravity ? Physics.gravity : Vector3.zero)) * dt + mDv) * Mathf.Clamp01(1f - drag * dt);
				mAngularVelocity = freezeRotation ? Vector3.zero : (mAngularVelocity + mAngAcc * dt + mAngDv) * Mathf.Clamp01(1f - angularDrag * dt);
				float w = mAngularVelocity.magnitude;
				if (w > maxAngularVelocity)
				{
					mAngularVelocity *= maxAngularVelocity / w;
					w = maxAngularVelocity;
				}
				transform.position += mVelocity * dt;
				if (w > 0f)
					transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, mAngularVelocity / w) * transform.rotation;
			}
			Clear();
		}
	}
}
