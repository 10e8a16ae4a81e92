/*
 * Starts purchases through MpUtils and reports each outcome back to this same GameObject with
 * SendMessage. Purchase builds a consumable PaymentRequest from a service id, app secret and
 * product name and hands it to MakePayment, which does not return the result. The result is picked
 * up later: Update polls for a broadcast message id, then asks for the matching payment response.
 * A Billed response sends SMSPurchaseSuccessHandler with the product name, and any other outcome
 * sends PurchaseFailedHandler, so a component on this GameObject needs to define both.
 */
using UnityEngine;

public class FortumoIAP : MonoBehaviour {

	public const string SID_ITEMCOIN_ONE 	= "YOUR_SERVICE_ID_COIN_ONE";
	public const string IAS_ITEMCOIN_ONE 	= "YOUR_APP_SECRET_COIN_ONE";
	public const string SPN_ITEMCOIN_ONE 	= "NOFATNODIE_COIN300";
	
	public const string SID_ITEMCOIN_TWO 	= "YOUR_SERVICE_ID_COIN_TWO";
	public const string IAS_ITEMCOIN_TWO 	= "YOUR_APP_SECRET_COIN_TWO";
	public const string SPN_ITEMCOIN_TWO 	= "NOFATNODIE_COIN1000";
	
	public const string SID_ITEMCOIN_THREE 	= "YOUR_SERVICE_ID_COIN_THREE";
	public const string IAS_ITEMCOIN_THREE 	= "YOUR_APP_SECRET_COIN_THREE";
	public const string SPN_ITEMCOIN_THREE 	= "NOFATNODIE_COIN2500";
	
	public const string SID_ITEMHAT_THREE 	= "YOUR_SERVICE_ID_HAT_THREE";
	public const string IAS_ITEMHAT_THREE 	= "YOUR_APP_SECRET_HAT_THREE";
	public const string SPN_ITEMHAT_THREE 	= "NOFATNODIE_HAT3";
	
	public const string SID_ITEMHAT_FIVE 	= "YOUR_SERVICE_ID_HAT_FIVE";
	public const string IAS_ITEMHAT_FIVE 	= "YOUR_APP_SECRET_HAT_FIVE";
	public const string SPN_ITEMHAT_FIVE 	= "NOFATNODIE_HAT5";
	
	public const string SID_ITEMWING_FIVE 	= "YOUR_SERVICE_ID_WING_FIVE";
	public const string IAS_ITEMWING_FIVE 	= "YOUR_APP_SECRET_WING_FIVE";
	public const string SPN_ITEMWING_FIVE 	= "NOFATNODIE_WING5";
	
	public const string SID_ITEMSUIT_ONE 	= "YOUR_SERVICE_ID_SUIT_ONE";
	public const string IAS_ITEMSUIT_ONE 	= "YOUR_APP_SECRET_SUIT_ONE";
	public const string SPN_ITEMSUIT_ONE 	= "NOFATNODIE_SUIT1";
	
	public const string SID_ITEMSUIT_TWO 	= "YOUR_SERVICE_ID_SUIT_TWO";
	public const string IAS_ITEMSUIT_TWO 	= "YOUR_APP_SECRET_SUIT_TWO";
	public const string SPN_ITEMSUIT_TWO 	= "NOFATNODIE_SUIT2";
	
	public const string SID_ITEMSUIT_THREE 	= "YOUR_SERVICE_ID_SUIT_THREE";
	public const string IAS_ITEMSUIT_THREE 	= "YOUR_APP_SECRET_SUIT_THREE";
	public const string SPN_ITEMSUIT_THREE 	= "NOFATNODIE_SUIT3";
	
	/// <summary>
	/// Start fills these with three rows each of {service id, app secret, product name}. Columns 0,
	/// 1 and 2 match Purchase's sid, ias and spn. Both stay null until Start has run.
	/// </summary>
	public string[,] arrayCoinInfo;
	public string[,] arraySuitInfo;
	
	// Use this for initialization
	void Start () {
		arrayCoinInfo = new string[,] {{SID_ITEMCOIN_ONE, IAS_ITEMCOIN_ONE, SPN_ITEMCOIN_ONE},
										{SID_ITEMCOIN_TWO, IAS_ITEMCOIN_TWO, SPN_ITEMCOIN_TWO},
										{SID_ITEMCOIN_THREE, IAS_ITEMCOIN_THREE, SPN_ITEMCOIN_THREE}};
		
		arraySuitInfo = new string[,] {{SID_ITEMSUIT_ONE, IAS_ITEMSUIT_ONE, SPN_ITEMSUIT_ONE},
										{SID_ITEMSUIT_TWO, IAS_ITEMSUIT_TWO, SPN_ITEMSUIT_TWO},
										{SID_ITEMSUIT_THREE, IAS_ITEMSUIT_THREE, SPN_ITEMSUIT_THREE}};
		mp.MpUtils.SetLoggingEnabled(true);
	}
	
	// Update is called once per frame
	void Update () {
		// Payment results are only picked up while Update runs, so disabling this component stops
		// purchases from being reported.
		PollBroadcastMessages();
	}

	void PollBroadcastMessages()
	{
		long messageId = mp.MpUtils.PullBroadcastMessageId();
		// A positive id means a payment message is waiting. Zero or less means there is nothing to
		// handle this frame.
		if(messageId>0){
			mp.MpUtils.QueryPaymentResponse(messageId, delegate (mp.PaymentResponse response) {
				// A null response counts as a failure, as does any status other than Billed.
				if( response != null && response.billingStatus == mp.MessageStatus.Billed )
				{
					Debug.Log ("Purchase Successed!   --FortumoIAP");
					// SendMessage calls the named method on every component of this GameObject and
					// passes it the product name.
					gameObject.SendMessage("SMSPurchaseSuccessHandler", response.productName);
				}
				else
				{
					Debug.Log ("Purchase Failed!  -- FortumoIAP");
					gameObject.SendMessage("PurchaseFailedHandler");
				}
			});
		}
	}
	
	public void Purchase(string sid, string ias, string spn)
	{
		mp.PaymentRequest r = new mp.PaymentRequest();
		
		string desc = string.Empty;
		// The first keyword that matches, checked in this order, picks the confirmation text. For
		// example, "NOFATNODIE_HAT5" has no COIN, matches HAT and gives "Purchase Hat". A name
		// with none of the four keywords gets "Purchase Commodity".
		if( spn.LastIndexOf("COIN") != -1)
			desc = "Purchase Coin";
		else if( spn.LastIndexOf("HAT") != -1)
			desc = "Purchase Hat";
		else if( spn.LastIndexOf("WING") != -1)
			desc = "Purchase Wing";
		else if( spn.LastIndexOf("SUIT") != -1)
			desc = "Purchase Suit";
		else
			desc = "Purchase Commodity";
		
		r.serviceId = sid;		// service ID
		r.appSecret = ias;		// APP secret key
		r.productName = spn;		// Product name
		r.displayString = desc;	// Confirmation page display String
		r.consumable = true;
		// This only starts the payment. The outcome arrives through PollBroadcastMessages.
		mp.MpUtils.MakePayment(r);
	}
}
