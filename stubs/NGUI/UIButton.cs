// Stand-in for NGUI's UIButton (NGUI is a paid Unity asset).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public bool isEnabled = true;
	public GameObject target;
	public string functionName;

	// The click: sends functionName to the target with the button's GameObject.
	public void OnClick()
	{
		// Clicks still go through when isEnabled is false, unlike NGUI's UIButton.
		if(target != null && functionName != null) target.SendMessage(functionName, gameObject);
	}
}
