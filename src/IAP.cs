/*
 * Forwards UI button presses to the shared IAPManager for buying and restoring.
 */
using UnityEngine.Purchasing;

public class IAP : UnityEngine.MonoBehaviour {
	
	public void BuyRemoveAds()
	{
		IAPManager.Instance.BuyRemoveAds ();
	}

	public void RestorePurchase()
	{
		IAPManager.Instance.RestorePurchases ();
	}
}
