/*
 * Wraps Unity IAP for a single non-consumable ad-removal product. Start begins initialization, and
 * the store answers through OnInitialized or OnInitializeFailed. Once initialized, BuyRemoveAds
 * can start a purchase. A completed purchase, or a receipt found at startup, goes through
 * RemoveAds: it sets the "RemoveAds" PlayerPrefs flag to 1, raises the static OnRemoveAdsBought
 * event and updates the scene controller on the Canvas. Failures raise OnBuyingFailed, and
 * CheckToEnableAds reads the same flag to switch ads on or off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class InAppPurchaser : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Registered with the builder and compared ordinally in ProcessPurchase, so it must match the
	/// store's product id exactly, case included.
	/// </summary>
	public string removeAdsProductId = "com.love.story.drama.removeads";

	/// <summary>
	/// Stays empty until OnInitialized fills it from the store's localized metadata.
	/// </summary>
	private string price = string.Empty;
	private string currency = string.Empty;

	public string Price { get { return price; } set { price = value; } }

	public delegate void RemoveAdsBought();
	/// <summary>
	/// Static so listeners need no instance; the raiser checks for null because the event is null
	/// while nobody is subscribed.
	/// </summary>
	public static event RemoveAdsBought OnRemoveAdsBought;
	public static void RemoveAdsEvent(){
		if(OnRemoveAdsBought != null) OnRemoveAdsBought();
	}
	public delegate void BuyingFailed();
	public static event BuyingFailed OnBuyingFailed;
	public static void BuyingFailedEvent(){
		if(OnBuyingFailed != null) OnBuyingFailed();
	}
    private IStoreController m_StoreController; 
    private IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Set only by OnInitializeFailed, so that a later purchase attempt can retry initialization.
    /// </summary>
    private bool failedToInitialize;

	public static InAppPurchaser Instance;

	void Awake () {
		if(InAppPurchaser.Instance != null) Destroy(this);
        // The object survives scene loads and is published as Instance for other scripts.
        DontDestroyOnLoad(this.gameObject);
		InAppPurchaser.Instance = this;

	}

	void Start() {
		// Initialization is requested only while no controller has been received.
		if(this.m_StoreController == null) { 
			InitializePurchasing();
		}
	}

    public bool HasInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    public bool CheckToEnableAds()
    {
        // An unset key reads as 0, which means ads are on; the method returns true in that case.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            ZenvirixCMS.Instance.EnableAds("enable");
            return true;
        }
        else
        {
            ZenvirixCMS.Instance.EnableAds("disable");
            return false;
        }
    }

    public void InitializePurchasing() { 
        if (IsInitialized()) { 
			return;
		}

        // Cleared before each attempt so that only a fresh failure is seen by BuyProductID.
        failedToInitialize = false;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(removeAdsProductId, ProductType.NonConsumable);
        // Runs asynchronously; this object is the listener that receives the result.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both are assigned together, and only in OnInitialized.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("InApp Initialized");

        m_StoreController = controller; 
        m_StoreExtensionProvider = extensions;

        // Localized price text, later returned with a leading newline by GetRemoveAdsPrice.
        Price = m_StoreController.products.WithID(removeAdsProductId).metadata.localizedPriceString;

        Product pr = m_StoreController.products.WithID(removeAdsProductId);
        if(pr != null)
        {
            // A receipt means the item is owned, so the flag is restored if it was 0; RemoveAds,
            // and its event, run only in that case.
            if (pr.hasReceipt)
            {
                if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
                    RemoveAds();
            }
            else
            {
                // With no receipt, a locally stored flag is reset to 0, so the store's answer
                // overrides PlayerPrefs.
                PlayerPrefs.SetInt("RemoveAds", 0);
                PlayerPrefs.Save();
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error){
		failedToInitialize = true;
        Debug.Log("OnInitialize FAIL: " + error);
    }

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		if (String.Equals(e.purchasedProduct.definition.id, removeAdsProductId, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
            RemoveAds();
		}
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", e.purchasedProduct.definition.id));
        }

        // Complete is returned for both known and unknown products, so the store does not deliver
        // them again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
		// A user cancellation stays silent; every other reason raises OnBuyingFailed.
		if(p != PurchaseFailureReason.UserCancelled) {
			Debug.Log("BuyProductID FAIL: " + p);
			BuyingFailedEvent();
		}
    }

    public void BuyRemoveAds()
    {
        BuyProductID(removeAdsProductId);
    }

    private void RemoveAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        // Saved at once so the flag persists even if the app closes right after.
        PlayerPrefs.Save();
        RemoveAdsEvent();

        // Looked up by name; if there is no Canvas or it has no controller, only the flag and the
        // event apply.
        GameObject t = GameObject.Find("Canvas");
        if (t != null)
        {
            TemplateStory.ScenaControler s = t.GetComponent<TemplateStory.ScenaControler>();
            if (s != null)
            {
                s.SetRemoveAds();
            }
        }
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A missing product, or one not available to purchase, is reported through the failure
            // event.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                this.m_StoreController.InitiatePurchase(product);
            }
            else
            {
				BuyingFailedEvent();
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
			BuyingFailedEvent();
			// The failure event fires first; initialization is retried only after a reported
			// failure, not while it is still pending.
			if(failedToInitialize)
				InitializePurchasing();
        }
    }

	public string GetRemoveAdsPrice(){
		// The leading newline makes the price start on a new line when it is appended to other
		// text.
		return "\n"+this.Price;
	}
}
