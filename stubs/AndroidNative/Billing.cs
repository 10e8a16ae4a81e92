// Stand-in for the Android native plug-in's Google Play billing, with only the members that the
// game's scripts call. Not the plug-in's code, and no store is reached: it answers on a later frame,
// never inside the call; the store connects and products are retrieved, but purchases answer
// unpaid unless a test's own call sets paid.
using System;
using System.Collections.Generic;

public class GooglePurchaseTemplate
{
    public string SKU;
    public string originalJson;
}

public class BillingResult
{
    public int response;
    public string message;
    public bool isSuccess;
    public GooglePurchaseTemplate purchase;

    public BillingResult(bool isSuccess, string message, GooglePurchaseTemplate purchase)
    {
        this.isSuccess = isSuccess;
        response = isSuccess ? 0 : 1;
        this.message = message;
        this.purchase = purchase;
    }
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

public class AndroidInAppPurchaseManager : EventDispatcher
{
    // Set only by a test's own call; the game and the example never set it.
    public static bool paid;

    public AndroidInventory inventory = new AndroidInventory();
    readonly List<string> products = new List<string>();
    readonly List<Action> answers = new List<Action>();

    public void addProduct(string SKU)
    {
        if (!products.Contains(SKU))
            products.Add(SKU);
    }

    public void loadStore(string base64EncodedPublicKey) { Answer("on_billing_setup_finished", true, "connected", null); }

    public void retrieveProducDetails() { Answer("on_retrieve_produc_finished", true, products.Count + " products", null); }

    public void purchase(string SKU)
    {
        GooglePurchaseTemplate bought = new GooglePurchaseTemplate { SKU = SKU, originalJson = "{\"productId\":\"" + SKU + "\"}" };
        if (paid)
            inventory.purchases.Add(bought);
        Answer("on_product_purchased", paid, paid ? "paid" : "unpaid", bought);
    }

    public void consume(string SKU)
    {
        inventory.purchases.RemoveAll(p => p.SKU == SKU);
        Answer("on_product_consumed", true, "consumed", new GooglePurchaseTemplate { SKU = SKU });
    }

    void Answer(string eventName, bool isSuccess, string message, GooglePurchaseTemplate purchase)
    {
        answers.Add(() => dispatch(eventName, new BillingResult(isSuccess, message, purchase)));
    }

    void Update()
    {
        Action[] due = answers.ToArray();
        answers.Clear();
        foreach (Action answer in due)
            answer();
    }
}
