using UnityEngine;

/// <summary>
/// The store's product ids; index 5 unlocks all characters and 6 all levels.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour {
	public static string[] allSkus = { "product0", "product1", "product2", "product3", "product4", "allcharacters", "alllevels" };
}
