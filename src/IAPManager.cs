/*
 * Sets up in-app purchasing for one non-consumable remove-ads product. A completed purchase is
 * recorded as the AdFree key in PlayerPrefs, which the game checks before showing ads. Awake
 * publishes the instance and Start begins initialization. The store then calls OnInitialized,
 * which fills the static fields that every buy or restore call checks first. Purchases and
 * restores report through ProcessPurchase, which also hides the shop panels.
 */
using UnityEngine;
using UnityEngine.Purchasing;

using System;
using UnityEngine.Advertisements;

public class IAPManager : MonoBehaviour, IStoreListener
{

	/// <summary>
	/// Static, so the connection outlives this instance; Start skips a second initialization once
	/// it is set.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystem.

	public static string PRODUCT_REMOVE_ADS = "remove_ads"; 	//your product IDs

	/// <summary>
	/// Holds whichever instance ran Awake last; the IAP buttons reach the manager through it.
	/// </summary>
	public static IAPManager Instance { set; get; }

	public ShopControl shopPanel;
	public PanelControl panelControl;

	private void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (m_StoreController == null)
		{

			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Non-consumable, so the store keeps the ownership record and it can be restored.
		builder.AddProduct (PRODUCT_REMOVE_ADS, ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		// Both are assigned together in OnInitialized, so a null in either means setup has not
		// completed.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyRemoveAds()                          // <-- You will need to wire this up as a callback in your Unity UI.
	{
		
		BuyProductID(PRODUCT_REMOVE_ADS);
	}
		

	void BuyProductID(string productId)
	{

		if (IsInitialized())
		{

			// The product must be known to the store and currently purchasable; otherwise the call
			// only logs.
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}

			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}

		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases()
	{

		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restoring is attempted only on Apple player platforms; elsewhere it only logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			panelControl.HidePanel();
			shopPanel.HidePanel();
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			// Restored products arrive through ProcessPurchase, which stores the key. This
			// callback only reports whether the request itself succeeded.
			apple.RestoreTransactions((result) =>
				{
					Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");


				});
		}

		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	// --- IStoreListener

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison, so the ID must match exactly, including case.
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
		{
			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
              // The game checks only that the key exists, so its value does not matter.
              PlayerPrefs.SetInt("AdFree", 1);
              PlayerPrefs.Save();
            panelControl.HidePanel();
            shopPanel.HidePanel();
		} 
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		// Complete tells the store the purchase is handled, so it is not delivered again. This
		// holds even for an unrecognized product.
		return PurchaseProcessingResult.Complete;
    }


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{

		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));
	}
}
