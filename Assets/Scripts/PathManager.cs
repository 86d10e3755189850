using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Node lists of the race paths: path 0 is the race spline, shortcuts are stored by their _PathID.
/// Nodes are the children of a path object, in name order.
/// </summary>
public class PathManager
{
	public bool _Log = false;

	private static PathManager mInstance = null;
	private static bool mInitialized = false;
	private Dictionary<int, NodeInfo[]> mPaths = new Dictionary<int, NodeInfo[]>();

	public static PathManager pInstance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new PathManager();
			}
			return mInstance;
		}
	}

	public static bool pInitialized
	{
		get { return mInitialized; }
		set { mInitialized = value; }
	}

	public static void Destroy()
	{
		mInstance = null;
		mInitialized = false;
	}

	/// <summary>
	/// A path object with a ShortcutPath is stored under its _PathID (nodes under _Path when set);
	/// any other object is the race path 0.
	/// </summary>
	public void PushNodeInList(GameObject inPath)
	{
		int pathID = 0;
		Transform root = inPath.transform;
		ShortcutPath shortcut = inPath.GetComponent(typeof(ShortcutPath)) as ShortcutPath;
		if (shortcut != null)
		{
			pathID = shortcut._PathID;
			if (shortcut._Path != null)
			{
				root = shortcut._Path;
			}
		}
		SplineNode[] nodes = new Spline(GetSortedChildren(root), false).mNodes;
		NodeInfo[] infos = new NodeInfo[nodes.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			infos[i].mPosition = nodes[i].mPoint;
			infos[i].mRotation = nodes[i].mQuat;
			infos[i].mDistance = nodes[i].mDistance;
		}
		mPaths[pathID] = infos;
		if (_Log)
		{
			Debug.Log("PathManager: path " + pathID + " from " + inPath.name + " has " + infos.Length + " nodes");
		}
	}

	/// <summary>
	/// The children of inParent in name order.
	/// </summary>
	public static Transform[] GetSortedChildren(Transform inParent)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in inParent)
		{
			children.Add(child);
		}
		children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
		return children.ToArray();
	}

	public static int GetNodeCount(int inPathID)
	{
		NodeInfo[] nodes = GetPath(inPathID);
		return (nodes == null) ? 0 : nodes.Length;
	}

	public static Vector3 GetNodePosition(int inPathID, int inIndex)
	{
		return GetPath(inPathID)[inIndex].mPosition;
	}

	public static Quaternion GetNodeRot(int inPathID, int inIndex)
	{
		return GetPath(inPathID)[inIndex].mRotation;
	}

	/// <summary>
	/// Path 0 is a loop, so its length includes the way from the last node back to the first.
	/// </summary>
	public static float GetSplineLength(int inPathID)
	{
		NodeInfo[] nodes = GetPath(inPathID);
		if (nodes == null || nodes.Length == 0)
		{
			return 0.0f;
		}
		float length = nodes[nodes.Length - 1].mDistance;
		if (inPathID == 0)
		{
			length += Vector3.Distance(nodes[nodes.Length - 1].mPosition, nodes[0].mPosition);
		}
		return length;
	}

	private static NodeInfo[] GetPath(int inPathID)
	{
		NodeInfo[] nodes;
		pInstance.mPaths.TryGetValue(inPathID, out nodes);
		return nodes;
	}
}
