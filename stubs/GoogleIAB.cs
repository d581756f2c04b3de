// Stand-in for the Google Play billing plug-in, which can't be had here: every purchase request
// answers unpaid, and nothing is granted.
using UnityEngine;

public static class GoogleIAB
{
	public static void purchaseProduct(string sku)
	{
		Debug.Log("Billing: purchase of " + sku + " requested; unpaid, nothing granted");
	}
}
