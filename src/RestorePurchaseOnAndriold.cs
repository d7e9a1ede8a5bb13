/*
 * At Start, replays grants for purchases that Unibiller reports as owned. For each configured ID
 * with a purchase count above 0 and no local PlayerPrefs mark, it sets the mark to 1 and invokes
 * that item's buySucceedEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class RestorePurchaseOnAndriold : MonoBehaviour
{
    [Serializable]
    public class RestorePurchaseItem
    {
        public string purchaseID = "gas_0.99";
        public UnityEvent buySucceedEvent = new UnityEvent();
    }

    public RestorePurchaseItem[] restorePurchaseItems;

    void Start()
    {
        RestorePurchase();
    }

    /// <summary>
    /// 恢复内购项目.
    /// </summary>
    public void RestorePurchase()
    {
        Debug.Log("RestorePurchase_" + Time.time);
        for (int i = 0; i < restorePurchaseItems.Length; i++)
        {
            if (Unibiller.GetPurchaseCount(restorePurchaseItems[i].purchaseID) > 0 && PlayerPrefs.GetInt(
                    restorePurchaseItems[i].purchaseID, 0) == 0)
            {
                Debug.Log("RestorePurchaseID:" + restorePurchaseItems[i].purchaseID + " PurchaseCount:" +
                          Unibiller.GetPurchaseCount(restorePurchaseItems[i].purchaseID));
                // The mark is written before the event runs, so later launches skip this ID.
                PlayerPrefs.SetInt(restorePurchaseItems[i].purchaseID, 1);
                if (restorePurchaseItems[i].buySucceedEvent != null)
                    restorePurchaseItems[i].buySucceedEvent.Invoke();
            }
        }
    }
}
