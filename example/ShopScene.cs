// The example's "Shop" scene: coin packs for money, free coins for ads, and Back.
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterShop()
    {
        Host.RegisterScene("Shop", Shop);
    }

    static void Shop()
    {
        var canvas = Ui.Node("Canvas", null).transform;
        var shop = Ui.Node("Shop", canvas).AddComponent<global::Shop>();
        // coins and prices are parallel arrays where index i holds pack i + 1, so the loop bound
        // of 6 must match both lengths.
        int[] coins = { 1000, 2500, 6000, 13000, 30000, 80000 };
        float[] prices = { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f };
        for (int i = 0; i < 6; i++)
        {
            // No click handler is passed here; ClickBuy is attached below, once the BuyCashButton
            // component exists.
            var button = Ui.Button("Cash" + (i + 1), shop.transform);
            var cash = button.gameObject.AddComponent<BuyCashButton>();
            cash.icon = Ui.Image("Icon", button.transform);
            cash.hotImage = Ui.Image("Hot", button.transform, "hot");
            cash.priceText = Ui.Text("Price", button.transform);
            cash.coinText = Ui.Text("Coin", button.transform);
            button.onClick.AddListener(cash.ClickBuy);
            // The four shop lists are appended in loop order, so index i in each describes button
            // Cash(i + 1); for example, i = 2 gives key coins3, price 4.99 and 6000 coins.
            shop.itemsPurchaseKey.Add("coins" + (i + 1));
            shop.itemsPurchasePrice.Add(prices[i]);
            shop.itemsAddCoinCount.Add(coins[i]);
            shop.cashButtonsIcons.Add(Ui.Sprite("coins" + (i + 1)));
        }
        Ui.Button("Back", canvas, shop.Back);

        var ad = Ui.Node("FreeCoins", canvas).AddComponent<ShopWacthAd>();
        // None of the three tweens is hidden, so each keeps its scale, and each tween name matches
        // its object's name.
        Ui.Tween(Ui.Button("WatchAd", ad.transform, ad.OnWatchVideo).gameObject, "WatchAd");
        Ui.Tween(Ui.Text("NoAdToWatch", ad.transform, "No video now").gameObject, "NoAdToWatch");
        var wait = Ui.Node("Wait", ad.transform);
        Ui.Tween(wait, "Wait");
        ad.text = Ui.Text("Minutes", wait.transform);
    }
}
