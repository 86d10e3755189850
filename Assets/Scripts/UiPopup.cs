using UnityEngine;

// Shown by its parent interface when mOpenItem is clicked.
public class UiPopup : UiInterface
{
	public UiItem mOpenItem = null;
}
