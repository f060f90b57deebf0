/*
 * Runs UIManager's open animation on the child named Popup.
 */
using UnityEngine;

public class PurchasePopup3 : MonoBehaviour
{
	public void ShowPopup()
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
	}
}
