using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Layer numbers (not bit masks: callers shift them) and small helpers shared by the game scripts.
/// </summary>
public static class GameUtilities
{
	public static int mIgnoreRayCastMask	= 2;
	public static int mGroundMask			= 8;
	public static int mWallMask				= 9;
	public static int mVehicleMask			= 10;
	public static int mChassisMask			= 11;
	public static int mObstacleMask			= 12;
	public static int mCollectibleMask		= 13;
	public static int mInvisibleWallMask	= 14;

	public static Transform FindChildRecursively(Transform inParent, string inName)
	{
		foreach (Transform child in inParent)
		{
			if (child.name == inName)
			{
				return child;
			}
			Transform found = FindChildRecursively(child, inName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static Transform GetChildAt(Transform inParent, int inIndex)
	{
		int i = 0;
		foreach (Transform child in inParent)
		{
			if (i++ == inIndex)
			{
				return child;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows or hides every renderer under the object; the objects stay active so their scripts run.
	/// </summary>
	public static void EnableChildrenRecursively(GameObject inObject, bool inEnable)
	{
		foreach (Renderer r in inObject.GetComponentsInChildren(typeof(Renderer)))
		{
			r.enabled = inEnable;
		}
	}

	public static void SetChildrenVisibility(UiItem inItem, bool inVisible)
	{
		foreach (UiItem child in inItem.GetChildren())
		{
			child.SetVisibility(inVisible);
		}
	}

	public static void SetLayerRecursively(GameObject inObject, int inLayer)
	{
		inObject.layer = inLayer;
		foreach (Transform child in inObject.transform)
		{
			SetLayerRecursively(child.gameObject, inLayer);
		}
	}

	public static void SetMaterialColours(Transform inObject, Color inColor, string inProperty)
	{
		foreach (Renderer r in inObject.GetComponentsInChildren(typeof(Renderer)))
		{
			r.material.SetColor(inProperty, inColor);
		}
	}

	public static void SetParticleEmit(GameObject inObject, bool inEmit)
	{
		foreach (ParticleEmitter pe in inObject.GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			pe.emit = inEmit;
		}
	}

	/// <summary>
	/// Moves the object to inPosition and lets its emitters run for inDuration seconds.
	/// </summary>
	public static IEnumerator SetParticleEmit(GameObject inObject, Vector3 inPosition, float inDuration)
	{
		inObject.transform.position = inPosition;
		SetParticleEmit(inObject, true);
		yield return new WaitForSeconds(inDuration);
		SetParticleEmit(inObject, false);
	}

	/// <summary>
	/// Heading and half-angle in radians (heading 0 looks along +z); inHeight is the largest height
	/// difference still counted.
	/// </summary>
	public static bool IsPointWithinArc(Vector3 inCenter, float inRadius, float inHeight, float inHeading, float inHalfAngle, Vector3 inPoint)
	{
		Vector3 diff = inPoint - inCenter;
		if (Mathf.Abs(diff.y) > inHeight)
		{
			return false;
		}
		diff.y = 0.0f;
		if (diff.sqrMagnitude > inRadius * inRadius)
		{
			return false;
		}
		Vector3 heading = new Vector3(Mathf.Sin(inHeading), 0.0f, Mathf.Cos(inHeading));
		return Vector3.Dot(heading, diff.normalized) >= Mathf.Cos(inHalfAngle);
	}

	public static bool IsAtFront(Transform inFrom, Vector3 inPoint)
	{
		return Vector3.Dot(inFrom.forward, inPoint - inFrom.position) > 0.0f;
	}

	public static bool IsToRight(Transform inFrom, Transform inOther)
	{
		return Vector3.Dot(inFrom.right, inOther.position - inFrom.position) > 0.0f;
	}

	public static void Shuffle<T>(ref List<T> ioList)
	{
		for (int i = ioList.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T tmp = ioList[i];
			ioList[i] = ioList[j];
			ioList[j] = tmp;
		}
	}

	/// <summary>
	/// Adds an event key at inTime (a fraction of the clip) to the part's AvAvatarAnim, sending
	/// OnAnimEvent to inTarget. Keys of one clip share one event, kept in time order.
	/// </summary>
	public static void RegisterAnimEvent(AvAvatar inAvatar, GameObject inTarget, string inPart, string inAnim, int inID, float inTime)
	{
		Transform part = FindChildRecursively(inTarget.transform, inPart);
		if (part == null || part.animation == null || part.animation[inAnim] == null)
		{
			return;
		}
		AvAvatarAnim anim = part.GetComponent(typeof(AvAvatarAnim)) as AvAvatarAnim;
		if (anim == null)
		{
			return;
		}
		List<AvAvatarAnimEvent> events = new List<AvAvatarAnimEvent>();
		if (anim._Events != null)
		{
			events.AddRange(anim._Events);
		}
		AvAvatarAnimEvent animEvent = events.Find(delegate(AvAvatarAnimEvent e) { return e._Animation == inAnim && e._Target == inTarget; });
		if (animEvent == null)
		{
			animEvent = new AvAvatarAnimEvent();
			animEvent._Animation = inAnim;
			animEvent._Function = "OnAnimEvent";
			animEvent._Target = inTarget;
			animEvent._Times = new AnimData[0];
			events.Add(animEvent);
			anim._Events = events.ToArray();
		}
		AnimData key = new AnimData();
		key._ID = inID;
		key._Time = inTime * part.animation[inAnim].length;
		List<AnimData> keys = new List<AnimData>(animEvent._Times);
		if (keys.Exists(delegate(AnimData k) { return k._ID == key._ID && k._Time == key._Time; }))
		{
			return;
		}
		keys.Add(key);
		keys.Sort(delegate(AnimData a, AnimData b) { return a._Time.CompareTo(b._Time); });
		animEvent._Times = keys.ToArray();
	}

	/// <summary>
	/// Seconds as "mm:ss".
	/// </summary>
	public static string TimeFormat(float inSeconds)
	{
		int seconds = Mathf.Max(0, (int)inSeconds);
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	public static string FormatCount(int inCount)
	{
		return inCount.ToString("00");
	}
}
