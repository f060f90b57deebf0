/*
 * Runs UIManager's open animation on its child named Popup.
 */
using UnityEngine;

public class MenuPopup : MonoBehaviour
{
	public void ShowPopup()
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
	}
}
