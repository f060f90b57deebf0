/*
 * Hides the tooltip by deactivating its whole GameObject.
 */
using UnityEngine;

public class ItemTooltip : SingletonMono<ItemTooltip>
{
	public void DisapearTooltip()
	{
		gameObject.SetActive(false);
	}
}
