// Stand-in for the Android Native plugin's Google Play billing (the plugin and Google Play are not on this machine).
// The store's catalogue (SKU, title, price) is store data the host registers with RegisterProduct; loadStore connects
// when a catalogue is registered. No payment can be made here: a purchase is answered unpaid (a failed BillingResult
// with a message) unless a test's own call to PayNextPurchase lets the next purchase go through. Listeners get
// the result synchronously, as a CEvent whose data is the BillingResult.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public const string ON_BILLING_SETUP_FINISHED = "on_billing_setup_finished";
	public const string ON_RETRIEVE_PRODUC_FINISHED = "on_retrieve_produc_finished";
	public const string ON_PRODUCT_PURCHASED = "on_product_purchased";
	public const string ON_PRODUCT_CONSUMED = "on_product_consumed";

	static List<GoogleProductTemplate> catalogue = new List<GoogleProductTemplate>();
	static bool payNext;

	readonly Dictionary<string, List<CEventHandler>> listeners = new Dictionary<string, List<CEventHandler>>();
	bool connected;

	public AndroidInventory inventory = new AndroidInventory();

	// Host: registers a product of the store's catalogue.
	public static void RegisterProduct(string SKU, string title, string price)
	{
		catalogue.Add(new GoogleProductTemplate { SKU = SKU, title = title, price = price });
	}

	// Tests only: the next purchase is paid.
	public static void PayNextPurchase()
	{
		payNext = true;
	}

	public void addEventListener(string eventName, CEventHandler handler)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<CEventHandler>();
		listeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, CEventHandler handler)
	{
		if (listeners.ContainsKey(eventName))
			listeners[eventName].Remove(handler);
	}

	void dispatch(string eventName, BillingResult result)
	{
		if (!listeners.ContainsKey(eventName))
			return;
		CEvent e = new CEvent(result);
		foreach (CEventHandler handler in listeners[eventName].ToArray())
			handler(e);
	}

	public void loadStore()
	{
		connected = catalogue.Count > 0;
		Console.WriteLine("[Billing] store " + (connected ? "connected" : "unavailable: no products registered"));
		dispatch(ON_BILLING_SETUP_FINISHED, connected ? new BillingResult(BillingResult.OK, "Setup successful.") : Unavailable());
	}

	static BillingResult Unavailable()
	{
		return new BillingResult(BillingResult.BILLING_UNAVAILABLE, "Billing service unavailable.");
	}

	public void retrieveProducDetails()
	{
		if (!connected)
		{
			dispatch(ON_RETRIEVE_PRODUC_FINISHED, Unavailable());
			return;
		}
		inventory.products.Clear();
		inventory.products.AddRange(catalogue);
		dispatch(ON_RETRIEVE_PRODUC_FINISHED, new BillingResult(BillingResult.OK, "Inventory refresh done."));
	}

	public void purchase(string SKU)
	{
		BillingResult result;
		if (!connected)
			result = Unavailable();
		else if (inventory.GetProductDetails(SKU) == null)
			result = new BillingResult(BillingResult.ITEM_UNAVAILABLE, "Item unavailable: " + SKU);
		else if (inventory.IsProductPurchased(SKU))
			result = new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned: " + SKU);
		else if (!payNext)
			result = new BillingResult(BillingResult.USER_CANCELED, "Purchase not paid: no payment was made.");
		else
		{
			payNext = false;
			GooglePurchaseTemplate bought = new GooglePurchaseTemplate { SKU = SKU };
			inventory.purchases.Add(bought);
			result = new BillingResult(BillingResult.OK, "Purchase paid.", bought);
		}
		Console.WriteLine("[Billing] purchase " + SKU + ": " + result.message);
		dispatch(ON_PRODUCT_PURCHASED, result);
	}

	public void consume(string SKU)
	{
		GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == SKU);
		BillingResult result;
		if (owned == null)
			result = new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned: " + SKU);
		else
		{
			inventory.purchases.Remove(owned);
			result = new BillingResult(BillingResult.OK, "Consumed.", owned);
		}
		Console.WriteLine("[Billing] consume " + SKU + ": " + result.message);
		dispatch(ON_PRODUCT_CONSUMED, result);
	}
}

// The store's products and this account's unconsumed purchases.
public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU)
	{
		return purchases.Exists(p => p.SKU == SKU);
	}

	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		return products.Find(p => p.SKU == SKU);
	}
}

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string price;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

// response is Google Play billing's response code (0 is success).
public class BillingResult
{
	public const int OK = 0;
	public const int USER_CANCELED = 1;
	public const int BILLING_UNAVAILABLE = 3;
	public const int ITEM_UNAVAILABLE = 4;
	public const int ITEM_ALREADY_OWNED = 7;
	public const int ITEM_NOT_OWNED = 8;

	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == OK; } }
}
