/*
 * Opens its child Popup through UIManager's open animation.
 */
using UnityEngine;

public class GameOverPopup : MonoBehaviour
{
	public void ShowPopup()
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
	}
}
