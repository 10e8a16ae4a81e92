// Stand-in for the game's analytics service, with only the members that the game's scripts call.
// Not its code, and nothing is sent: each call logs its event and values.
using UnityEngine;

public static class GameAnalysis
{
    static void Send(string eventName, params object[] values) { Debug.Log(("Analytics " + eventName + " " + string.Join(" ", values)).TrimEnd()); }

    public static void StartLevel() { Send("start_level"); }
    public static void PayHatByCoin(int hat) { Send("pay_hat_by_coin", hat); }
    public static void PayWingByCoin(int wing) { Send("pay_wing_by_coin", wing); }
    public static void PayCoin(int coins) { Send("pay_coin", coins); }
    public static void PayHat(int hat) { Send("pay_hat", hat); }
    public static void PayWing(int wing) { Send("pay_wing", wing); }
    public static void PaySuit(int suit) { Send("pay_suit", suit); }
    public static void PurchaseStart(string item, int route) { Send("purchase_start", item, route); }
    public static void PurchaseEnd(string item, int route) { Send("purchase_end", item, route); }
    public static void SetEvent(string eventName, string value) { Send(eventName, value); }
}
