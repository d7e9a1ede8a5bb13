/*
 * Starts a purchase of key through SDKManager; on success adds AddCoin to the user's money and
 * hides the special panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferButton : SDKComponent {

    public string key;

    public int AddCoin;

    public bool removeAd;

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this,key);
    }

    override public void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;

        Debug.Log("BuyOK");

        UITween.HideTween("SpecialPanel");

    }    
}
