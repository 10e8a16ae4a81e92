/*
 * Provides a lazily created shared instance whose Billing call only raises the static WinBilling
 * event with the pay code and goods count, logging instead when no handler is subscribed.
 */
using System;
using UnityEngine;

public class YDMM : MonoBehaviour
{
    private string myParameter;
    private string result;
    private static YDMM _instance;

    private YDMM ()
    {
    }


    public static event Action<string, int> WinBilling;

    public static YDMM Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new YDMM ();
            }
            return _instance;
        }
    }

    public void Init (string APPID, string APPKEY)
    {

    }

    public void Billing (string paycode, int goodsnum)
    {
        if (WinBilling != null) {
            Debug.Log ("Win store Billing");
            WinBilling (paycode, goodsnum);
        } else {
            Debug.Log ("WinBilling is null!");
        }
    }
}
