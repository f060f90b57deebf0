/*
 * Opens its child Popup with UIManager's open animation.
 */
using UnityEngine;

public class UnitPopup : SingletonMono<UnitPopup>
{
	public void ShowPopup(int slot)
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
	}
}
