/*
 * Counts the upgrade popup as open while its own GameObject is active.
 */
using UnityEngine;

public class PopupUpgrade : SingletonMono<PopupUpgrade>
{
	public bool IsOpen()
	{
		return gameObject.activeSelf;
	}
}
