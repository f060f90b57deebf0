// Stand-in for NGUI's UICamera (NGUI is a paid Unity asset): the layers that take clicks.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public int eventReceiverMask = -1;
}
