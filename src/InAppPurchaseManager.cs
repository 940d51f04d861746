/*
 * Static wrapper around the Android billing plugin. init registers purchase, consume and setup
 * listeners once and loads the store. A successful setup requests product details. A successful
 * retrieval consumes any owned consumable SKU, re-applies the remove-ads unlock and marks the
 * manager initialised. A purchase travels from purchase through the purchased event, where
 * consumables are consumed and remove_ads is saved, to the consumed event, where the item is
 * granted by notification.
 */
using UnityEngine;
using UnionAssets.FLE;

//AndroidInAppPurchaseManager mainly works with C#.
//Typical app flow.
//1) init – loads the store, OnBillingConnected follows
//2) Getting Products Detilas and Product Purchase info on start from Android Marker servers


public class InAppPurchaseManager : MonoBehaviour {

	/// <summary>
	/// These strings are passed unchanged to the plugin as product identifiers and matched against
	/// purchase.SKU in both switches.
	/// </summary>
	public const string BUY_HELMET = "buy_new_helmet";
	public const string BUY_TORSO = "buy_new_torso";
	public const string BUY_LEGS = "buy_new_legs";
	public const string BUY_SWORD_AND_SHIELD = "buy_new_sword_and_shield";
	public const string REPAIR_ARMOR = "repair_all_current_armor";
	public const string BUY_REMOVE_ADS = "remove_ads";
	public const string BUY_NEXT_COLISEUM_WEAPON = "next_coliseum_weapon";
	public const string BUY_DONATION_1 = "donation_1";
	public const string BUY_DONATION_2 = "donation_2";
	public const string BUY_DONATION_3 = "donation_3";


	/// <summary>
	/// Static, so the listeners are added and the store loaded at most once per run, however many
	/// times init is called.
	/// </summary>
	static bool ListnersAdded = false;
	/// <summary>
	/// Becomes true only after product details load successfully; isInited exposes it read-only.
	/// </summary>
	private static bool _isInited = false;

	
	public static void init() {
		
		if(ListnersAdded) {
			return;
		}

		//Listen for purchase event
		AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
        AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);

        //Listen INAPP SERVICE Connection
        AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		
			//init Google Play connection
			AndroidInAppPurchaseManager.instance.loadStore();
		ListnersAdded = true;
	}
	
	public static void purchase(string SKU) {
		AndroidInAppPurchaseManager.instance.purchase(SKU);
	}

	public static void consume(string SKU) {
		AndroidInAppPurchaseManager.instance.consume(SKU);
	}

    public static bool isInited { get { return _isInited; } }

    #region Handling Purchase/Cosume Actions

    /// <summary>
    /// Nothing is granted here. Consumable SKUs are only consumed, and the reward comes from
    /// OnProcessingConsumeProduct when the consume succeeds. remove_ads is never consumed: it is
    /// applied at once and saved as 1 in PlayerPrefs. Unlisted SKUs are ignored.
    /// </summary>
    static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case BUY_HELMET:
                consume(BUY_HELMET);
                break;
            case BUY_TORSO:
                consume(BUY_TORSO);
                break;
            case BUY_LEGS:
                consume(BUY_LEGS);
                break;
            case BUY_SWORD_AND_SHIELD:
                consume(BUY_SWORD_AND_SHIELD);
                break;
            case REPAIR_ARMOR:
                consume(REPAIR_ARMOR);
                break;
            case BUY_REMOVE_ADS:
                GameManager.IsRemoveAdsUnlocked = true;
                PlayerPrefs.SetInt("IsRemoveAdsUnlocked", (GameManager.IsRemoveAdsUnlocked) ? (1) : (0));
                break;
            case BUY_NEXT_COLISEUM_WEAPON:
                consume(BUY_NEXT_COLISEUM_WEAPON);
                break;

            case BUY_DONATION_1:
                consume(BUY_DONATION_1);
                break;
            case BUY_DONATION_2:
                consume(BUY_DONATION_2);
                break;
            case BUY_DONATION_3:
                consume(BUY_DONATION_3);
                break;
        }
    }

    /// <summary>
    /// Runs only after a successful consume, and each SKU maps to one grant. The coliseum weapon is
    /// granted by incrementing currentColiseumWeapon before the refresh is posted. All three
    /// donations post the same ShowThankYouPanel.
    /// </summary>
    static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case BUY_HELMET:
                // Giving helmet
                GameManager.Notifications.PostNotification(null, "ProcessPurchaseHelmet");
                break;
            case BUY_TORSO:
                // Giving torso
                GameManager.Notifications.PostNotification(null, "ProcessPurchaseTorso");
                break;
            case BUY_LEGS:
                // Giving legs
                GameManager.Notifications.PostNotification(null, "ProcessPurchaseLegs");
                break;
            case BUY_SWORD_AND_SHIELD:
                // Giving sword and shield
                GameManager.Notifications.PostNotification(null, "ProcessPurchaseSwordAndShield");
                break;
            case REPAIR_ARMOR:
                // Repairing armor
                GameManager.Notifications.PostNotification(null, "ProcessPurchaseRepairAll");
                break;
            case BUY_NEXT_COLISEUM_WEAPON:
                // Giving next coliseum weapon
                GameManager.currentColiseumWeapon += 1;
                GameManager.Notifications.PostNotification(null, "RefreshColiseumWeapons");
                break;
            case BUY_DONATION_1:
                // Thank you panel
                GameManager.Notifications.PostNotification(null, "ShowThankYouPanel");
                break;
            case BUY_DONATION_2:
                // Thank you panel
                GameManager.Notifications.PostNotification(null, "ShowThankYouPanel");
                break;
            case BUY_DONATION_3:
                // Thank you panel
                GameManager.Notifications.PostNotification(null, "ShowThankYouPanel");
                break;
        } 
    }
    #endregion

    #region INAPP Subscripitons


    static void OnProductPurchased(CEvent e)
    {
        BillingResult result = e.data as BillingResult;
        
        if (result.isSuccess)
        {
            OnProcessingPurchasedProduct(result.purchase);
        }
        else
        {
            // On failure a native dialog shows the plugin's message. The Debug.Log below runs in
            // both cases.
            AndroidMessage.Create("Product Not Purchased", result.message);
        }
        
        Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
    }

    static void OnProductConsumed(CEvent e)
    {
        BillingResult result = e.data as BillingResult;

        if (result.isSuccess)
        {
            OnProcessingConsumeProduct(result.purchase);
        }
        else
        {
            AndroidMessage.Create("Product Cousume Failed", result.response.ToString() + " " + result.message);
        }

        Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
    }

    static void OnBillingConnected(CEvent e) {
		//featured for android only. Check prepare setup tutorial for more info
		BillingResult result = e.data as BillingResult;
		
		// The listener removes itself before checking the result, so it handles one setup event
		// only. On failure no product details are requested and isInited stays false.
		AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess) {
			//Store connection is Successful. Next we loading product and customer purchasing details
            AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinised);
			
			// The retrieval listener is registered just above, before this request, and removes
			// itself once it has handled the result.
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();

		} 

		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}

	static void OnRetrieveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		
		AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinised);
		//Lets try to restore all purchased products


		if(result.isSuccess) {
			UpdateStoreData();
            _isInited = true;
		}
    }

	/// <summary>
	/// Any consumable still owned when the store loads is consumed here. That goes through
	/// OnProductConsumed, which grants the item. remove_ads ownership is re-read on each load and
	/// written back to PlayerPrefs.
	/// </summary>
	private static void UpdateStoreData() {
		foreach (GoogleProductTemplate tpl in AndroidInAppPurchaseManager.instance.inventory.products) {
			Debug.Log("Loaded product: " + tpl.title);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_HELMET)) {			
			consume(BUY_HELMET);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_TORSO)) {
			consume(BUY_TORSO);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_LEGS)) {
			consume(BUY_LEGS);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_SWORD_AND_SHIELD)) {
			consume(BUY_SWORD_AND_SHIELD);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(REPAIR_ARMOR)) {
			consume(REPAIR_ARMOR);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_REMOVE_ADS)) {
			GameManager.IsRemoveAdsUnlocked = true;
            PlayerPrefs.SetInt("IsRemoveAdsUnlocked", (GameManager.IsRemoveAdsUnlocked)?(1):(0));
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_NEXT_COLISEUM_WEAPON)) {
			consume(BUY_NEXT_COLISEUM_WEAPON);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_DONATION_1)) {
			consume(BUY_DONATION_1);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_DONATION_2)) {
			consume(BUY_DONATION_2);
		}

		if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BUY_DONATION_3)) {
			consume(BUY_DONATION_3);
		}
	}

    #endregion



}
