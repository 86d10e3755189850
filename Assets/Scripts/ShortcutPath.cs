using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shortcut's nodes (children of _Path, or of this object) for PathManager, under _PathID; the
/// NavigationPath triggers with the same id route the human karts onto it, this object's trigger at
/// its mouth the AI karts.
/// </summary>
public class ShortcutPath : MonoBehaviour
{
	public Transform _Path = null;
	public int _PathID = 1;

	private static List<ShortcutPath> mShortcuts = new List<ShortcutPath>();

	void Awake()
	{
		mShortcuts.Add(this);
	}

	void OnDestroy()
	{
		mShortcuts.Remove(this);
	}

	/// <summary>
	/// An AI kart on the race path takes the shortcut from the path 0 node nearest its mouth and
	/// comes back at the one nearest its last node.
	/// </summary>
	void OnTriggerEnter(Collider inColl)
	{
		PhysCar car = inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
		int last = PathManager.GetNodeCount(_PathID) - 1;
		if (inColl.gameObject.layer == GameUtilities.mChassisMask && car != null && car.pType == Vehicle.Type.AI && car.pCurrentPathID == 0 && last >= 0)
		{
			int start = Mathf.Max(0, LevelManager.pInstance.GetNearestNodeFor(transform.position, 0));
			int resume = Mathf.Max(0, LevelManager.pInstance.GetNearestNodeFor(PathManager.GetNodePosition(_PathID, last), 0));
			car.OnEnterShortcutPath(_PathID, start, resume);
		}
	}

	public static void GenerateShortCutNodeData()
	{
		foreach (ShortcutPath shortcut in mShortcuts)
		{
			PathManager.pInstance.PushNodeInList(shortcut.gameObject);
		}
	}
}
