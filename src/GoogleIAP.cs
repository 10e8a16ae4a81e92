/*
 * Buys consumable items through the AndroidInAppPurchaseManager singleton and reports results to
 * this GameObject. Init registers nine SKUs and three event listeners, then loads the store. When
 * billing setup succeeds, product details are requested, and a successful reply sets isInited. A
 * successful purchase event immediately consumes the SKU, and only a successful consume sends
 * VISAPurchaseSuccessHandler with that SKU. A failure at either step sends PurchaseFailedHandler.
 */
using UnityEngine;

public class GoogleIAP : MonoBehaviour {

	public const string SKU_ITEMCOIN_ONE 	= "com.ralvinia.nofatnodie.coin300";
	public const string SKU_ITEMCOIN_TWO 	= "com.ralvinia.nofatnodie.coin1000";
	public const string SKU_ITEMCOIN_THREE 	= "com.ralvinia.nofatnodie.coin2500";
	
	public const string SKU_ITEMHAT_ONE 	= "com.ralvinia.nofatnodie.hat1";
	public const string SKU_ITEMHAT_TWO 	= "com.ralvinia.nofatnodie.hat2";
	public const string SKU_ITEMHAT_THREE 	= "com.ralvinia.nofatnodie.hat3";
	public const string SKU_ITEMHAT_FOUR 	= "com.ralvinia.nofatnodie.hat4";
	public const string SKU_ITEMHAT_FIVE 	= "com.ralvinia.nofatnodie.hat5";
	
	public const string SKU_ITEMWING_ONE 	= "com.ralvinia.nofatnodie.wing1";
	public const string SKU_ITEMWING_TWO 	= "com.ralvinia.nofatnodie.wing2";
	public const string SKU_ITEMWING_THREE 	= "com.ralvinia.nofatnodie.wing3";
	public const string SKU_ITEMWING_FOUR 	= "com.ralvinia.nofatnodie.wing4";
	public const string SKU_ITEMWING_FIVE 	= "com.ralvinia.nofatnodie.wing5";
	
	public const string SKU_ITEMSUIT_ONE 	= "com.ralvinia.nofatnodie.suit1";
	public const string SKU_ITEMSUIT_TWO 	= "com.ralvinia.nofatnodie.suit2";
	public const string SKU_ITEMSUIT_THREE 	= "com.ralvinia.nofatnodie.suit3";
	
	private const string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	
	/// <summary>
	/// Static, so one flag covers every instance. It is only ever set to true, in
	/// OnRetriveProductsFinised.
	/// </summary>
	private static bool _isInited = false;
	// Use this for initialization
	public void Init () {

		// Init needs to run before Purchase, because it registers the listeners that carry every
		// result back.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMCOIN_ONE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMCOIN_TWO);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMCOIN_THREE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMHAT_THREE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMHAT_FIVE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMWING_FIVE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMSUIT_ONE);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMSUIT_TWO);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(SKU_ITEMSUIT_THREE);
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		// The connection result comes back through the on_billing_setup_finished event, handled by
		// OnBillingConnected.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey);
	}
	
	public void Purchase(string SKU)
	{
		// The outcome arrives later through on_product_purchased, not from this call.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
		
	}
	
	private void Consume(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}
	
	public static bool isInited
	{
		get {return _isInited;}
	}
	
	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// Consuming right after the purchase lets the same product be bought again. The reward
		// message waits until the consume succeeds.
		Consume(purchase.SKU);
	}
	
	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		
		Debug.Log("Purchased success.");
		gameObject.SendMessage("VISAPurchaseSuccessHandler", purchase.SKU);
	}
	
	void OnProductPurchased (CEvent e) {
		BillingResult result = e.data as BillingResult;
		// On failure, no consume is requested.
		if (result.isSuccess) {
			Debug.Log("Product Purchased :" + result.purchase.SKU);
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			gameObject.SendMessage("PurchaseFailedHandler");
			Debug.Log("Product Purchase Failed" + result.response + " " + result.message);
		}
		Debug.Log("Purchased Responce: " + result.response + " " + result.message);
		Debug.Log(result.purchase.originalJson);
	}
	
	private void OnProductConsumed (CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
			Debug.Log("Product Consumed" + result.purchase.SKU);
			OnProcessingConsumeProduct(result.purchase);
		} else {
			gameObject.SendMessage("PurchaseFailedHandler");
			Debug.Log("Product Cousume Failed"+ result.response + " " + result.message);
		}
		Debug.Log("Cousume Responce: " + result.response + " " + result.message);
	}
	
	private void OnBillingConnected (CEvent e) {
		BillingResult result = e.data as BillingResult;
		// The listener removes itself, so each registration handles one setup reply.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		if (result.isSuccess) {
			// Product details are requested only after a successful connection. A failed
			// connection does not set isInited.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		}
		Debug.Log("Connection Responce" + result.response + " " + result.message);
	}
	
	void OnRetriveProductsFinised(CEvent e)
	{
		BillingResult result = e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		
		if (result.isSuccess) {	
			// Reached only after both the connection and the product-details request have
			// succeeded.
			_isInited = true;
			Debug.Log("Retrive products SuccessBilling init complete inventory contains: " + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count + " products");
		} else {
			//inventory list was not loaded
			Debug.Log("Connection Responce" + result.response + " " + result.message);
		}
		Debug.Log("Connection Responce: " + result.response + " " + result.message);
	}
}
