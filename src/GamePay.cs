/*
 * Payment-choice popup. The close button just destroys it, while the SMS and Visa buttons first
 * dispatch a "click" event carrying "SMS" or "VISA", then destroy the popup.
 */
using UnityEngine;

public class GamePay : EventDispatcher
{
    public GameObject objClose;
    public GameObject objSMSPay;
    public GameObject objVisaPay;

    void Start()
    {
        UIEventListener.Get(objClose).onClick = CloseBtnHandler;
        UIEventListener.Get(objSMSPay).onClick = SMSBtnHandler;
        UIEventListener.Get(objVisaPay).onClick = VisaBtnHandler;
    }

    void CloseBtnHandler(GameObject go) { Destroy(gameObject); }
    void SMSBtnHandler(GameObject go)
    {
        dispatch("click", "SMS");
        Destroy(gameObject);
    }

    void VisaBtnHandler(GameObject go)
    {
        dispatch("click", "VISA");
        Destroy(gameObject);
    }
}
