/*
 * Lays out the inventory slot grid and turns every slot button on, inactive ones included.
 */
using UnityEngine;

public class Inventory : SingletonMono<Inventory>
{
	public UIGrid slotGrid;

	public void Init()
	{
		slotGrid.Reposition();
	}

	// Turns its slot buttons on.
	public void SetEnable()
	{
		foreach(UIButton button in slotGrid.GetComponentsInChildren<UIButton>(true)) button.isEnabled = true;
	}
}
