using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shortcut's nodes (children of _Path, or of this object) for PathManager, under _PathID; the
/// NavigationPath triggers with the same id route the karts onto it.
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

	public static void GenerateShortCutNodeData()
	{
		foreach (ShortcutPath shortcut in mShortcuts)
		{
			PathManager.pInstance.PushNodeInList(shortcut.gameObject);
		}
	}
}
