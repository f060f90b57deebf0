/*
 * Opens the gift message with the amount from userData.gift and, on OK, closes it and raises the
 * static confirmPopupEvent.
 */
using UnityEngine;

public delegate void ConfirmEventHandler(bool confirm);

public class ConfirmPopup : MonoBehaviour
{
	public static event ConfirmEventHandler confirmPopupEvent;
	public UILabel content;

	public void ShowPopup(ConfirmPopupType type)
	{
		content.text = string.Format(Locale.Text("You received a gift of {0} jewels."), Singleton<DataManager>.Instance.userData.gift);
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
	}

	public void OnClickOK()
	{
		SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Close);
		// The event is static, so handlers stay attached until removed; with none attached, OK
		// only closes the popup.
		if(confirmPopupEvent != null) confirmPopupEvent(true);
	}
}
