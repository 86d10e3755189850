using UnityEngine;

public static class UtUtilities
{
	/// <summary>
	/// Turns a row of items like a carousel: RIGHT_TO_LEFT moves each item to the place, scale and
	/// priority of the one before it (the first goes to the last), LEFT_TO_RIGHT to those of the one
	/// after it. Moves take inMoveTime seconds and scales inScaleTime.
	/// </summary>
	public static void AnimateItemsLR(ItemMoveDirection inDirection, UiItem[] inItems, float inMoveTime, float inScaleTime)
	{
		int count = inItems.Length;
		Vector2[] positions = new Vector2[count];
		Vector2[] scales = new Vector2[count];
		int[] priorities = new int[count];
		for (int i = 0; i < count; i++)
		{
			positions[i] = inItems[i].GetPosition();
			scales[i] = inItems[i].GetScale();
			priorities[i] = inItems[i].GetPriority();
		}
		int step = (inDirection == ItemMoveDirection.RIGHT_TO_LEFT) ? count - 1 : 1;
		for (int i = 0; i < count; i++)
		{
			int target = (i + step) % count;
			inItems[i].MoveTo(positions[target], inMoveTime);
			inItems[i].ScaleTo(scales[i], scales[target], inScaleTime);
			inItems[i].SetPriority(priorities[target]);
		}
	}

	/// <summary>
	/// The same, keeping ioIndex on the item that comes to the place of the item it named.
	/// </summary>
	public static void AnimateItemsLR(ItemMoveDirection inDirection, UiItem[] inItems, float inMoveTime, float inScaleTime, ref int ioIndex)
	{
		AnimateItemsLR(inDirection, inItems, inMoveTime, inScaleTime);
		int count = inItems.Length;
		ioIndex = (inDirection == ItemMoveDirection.RIGHT_TO_LEFT) ? (ioIndex + 1) % count : (ioIndex + count - 1) % count;
	}

	/// <summary>
	/// Casts down from inPos for inDistance against the ground layer. outHeight is the ground's
	/// height, or inPos.y when no ground is found.
	/// </summary>
	public static bool GetGroundHeight(Vector3 inPos, float inDistance, out float outHeight)
	{
		RaycastHit hit;
		outHeight = inPos.y;
		if (Physics.Raycast(inPos, -Vector3.up, out hit, inDistance, 1 << GameUtilities.mGroundMask))
		{
			outHeight = hit.point.y;
			return true;
		}
		return false;
	}
}
