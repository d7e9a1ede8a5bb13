/*
 * One coin pack in the shop. FillInfo shows the price in dollars with two decimals (4.99 gives
 * $4.99), and ClickBuy hands itself and key to SDKManager billing. BuySucceeded adds AddCoin to
 * the user's money.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店里的一个金币购买项
/// </summary>
public class BuyCashButton : SDKComponent
{
    public string key;

    public float price;

    public int AddCoin;

    public Image icon;

    public Image hotImage;

    public Text priceText;

    public Text coinText;

    public void FillInfo()
    {
        priceText.text = "$" + price.ToString("0.00");
        coinText.text = AddCoin.ToString();
    }

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    override public void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
    }
}
