using System;
using UnityEngine;
using UnityEngine.Purchasing;


// Implementation of a IStoreListener for In-App Purchasing. 
//
// Track item purchases and restore transactions.
//
// IMPORTANT -- Events are processed asynchronously and may occur after this
// object has been destroyed. Consider this and implement your event handlers
// defensively to prevent unhandled exceptions if accessing fields or methods
// in this object.
public class Purchaser : MonoBehaviour, IStoreListener
{
	/// Unity IAP objects 
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	private string characterIAPPrefix = "pl.pribeto.crumpyjump.iap.characters.";

	// Use this for initialization
	void Start()
	{
		if (m_StoreController == null)
		{
			//If never initialized then init
			this.InitializePurchasing();
		}
	}


	// Initialize Unity IAP
	public void InitializePurchasing()
	{
		if (this.IsInitialized())
		{
			return;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		var characters = GameCharacters.GetSelectableCharacters();
		for (int i = 0; i < characters.Length; i++)
		{
			if (string.Equals(characters[i].Value.Codename, SettingsManager.DefaultCharacterCodename))
			{//Skip default character
				continue;
			}
			string iapCode = this.characterIAPPrefix + characters[i].Value.Codename;
			builder.AddProduct(iapCode, ProductType.NonConsumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		bool isInit = m_StoreController != null && m_StoreExtensionProvider != null;

		Debug.Log("Is Initialized " + isInit);

		// Only say we are initialized if both the Purchasing references are set.
		return isInit;
	}



	public void BuyCharacter(string codename)
	{
		this.BuyProductID(this.characterIAPPrefix + codename);
	}

	private void BuyProductID(string productId)
	{
		if (this.IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'",
					product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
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
		if (!this.IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// ... otherwise ask the store to restore purchases.
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ||
			UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
		{
			//Only for Apple platforms
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions
				(
					(result) =>
					{
						// The first phase of restoration. If no more responses are received on ProcessPurchase then 
						// no purchases are available to be restored.
						Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
					}
				);
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " +
				UnityEngine.Application.platform);
		}
	}

	//
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		if (args.purchasedProduct.definition.id.IndexOf(this.characterIAPPrefix) > -1)
		{ // Character Bought 
			string codename = args.purchasedProduct.definition.id.Replace(this.characterIAPPrefix, string.Empty);
			Debug.Log("Character bought " + codename);
			SettingsManager.EnableCharacter(codename);
			CharacterSelector charSel = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CharacterSelector>();
			charSel.CharacterBought(codename);
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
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
