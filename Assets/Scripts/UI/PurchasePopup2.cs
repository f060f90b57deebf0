/*
 * Opens its child Popup through UIManager's open animation.
 */
using UnityEngine;

public class PurchasePopup2 : MonoBehaviour
{
	public void ShowPopup(Object caller)
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
	}
}
