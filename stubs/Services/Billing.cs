// Stand-in for the app store's billing: answers unpaid; only a test's own call may set paid.
public static class Billing
{
	public static bool paid;

	public static void Purchase(string productID, System.Action<bool> onResult)
	{
		UnityEngine.Debug.Log("billing: " + productID + (paid ? " paid" : " not paid"));
		onResult(paid);
	}
}
