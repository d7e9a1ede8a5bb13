/*
 * Tests the Shop scene: cash buttons, purchases through a swapped-in SDK, the rewarded-ad cooldown
 * kept in PlayerPrefs, and going back to the entering scene. PaidSdk replaces SDKManager.instance
 * so billing succeeds at once. Store, Now and Reload set up a cooldown time and reopen the scene
 * so it is read again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    class PaidSdk : SDKManager
    {
        public static void Install()
        {
            // Later billing in the same test goes through this object.
            instance = new PaidSdk();
        }

        public override void BillItem(SDKComponent c, string key)
        {
            c.BuySucceeded();
        }
    }

    static float Scale(string name)
    {
        return Runner.Find(name).transform.localScale.x;
    }

    static void Store(string key, double value)
    {
        PlayerPrefs.SetString(key, value + "");
    }

    /// <summary>
    /// Seconds since DateTime.MinValue, the scale of the LastReTime values the tests store.
    /// </summary>
    static double Now()
    {
        return (DateTime.Now - DateTime.MinValue).TotalSeconds;
    }

    static void Reload()
    {
        Host.LoadScene("Shop");
        // One frame after loading lets the scene's components start before assertions.
        Host.Step(1f / 30);
    }

    [Fact]
    public void CashButtonsShowPriceAndCoinsAndBuyingStaysUnpaid()
    {
        string output = Run.Example("Shop", "call:Shop.GetCashButtons", "call:Shop.FillInfos", "click:Cash6");

        Assert.Contains("Icon sprite=coins6", output);
        Assert.Contains("Price text=\"$49.99\"", output);
        Assert.Contains("Coin text=\"80000\"", output);
        Assert.Contains("SDK: bill coins6 not paid", output);
        // An unpaid bill leaves the starting 1000 coins.
        Assert.Equal(1000, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void TheLastHotCountButtonsAreHotAndAPaidBuyAddsItsCoins()
    {
        Run.Example("Shop", "call:Shop.GetCashButtons", "call:Shop.FillInfos");
        var shop = Runner.Find("Shop").GetComponent<Shop>();
        // By default the last three of six buttons are hot.
        Assert.Equal(new[] { false, false, false, true, true, true }, shop.cashButtons.ConvertAll(b => b.hotImage.gameObject.activeSelf));

        shop.hotCount = 5;
        shop.FillInfos();
        Assert.Equal(new[] { false, true, true, true, true, true }, shop.cashButtons.ConvertAll(b => b.hotImage.gameObject.activeSelf));

        PaidSdk.Install();
        Runner.Find("Cash2").GetComponent<Button>().onClick.Invoke();
        // The paid Cash2 buy adds 2500 to the 1000 start.
        Assert.Equal(3500, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void BackReturnsToTheSceneTheShopWasEnteredFrom()
    {
        Assert.Contains("== scene Cover", Run.Example("Cover", "click:ShopButton", "wait:3", "click:Back", "wait:3"));
        Assert.Contains("== scene Garage", Run.Example("Garage", "click:ShopButton", "wait:1", "click:Back", "wait:1"));
    }

    [Fact]
    public void EachAdAddsCoinsAndTheThirdStartsTheCooldown()
    {
        string output = Run.Example("Shop", "click:WatchAd", "wait:1", "click:WatchAd", "wait:1", "click:WatchAd", "wait:1", "click:WatchAd", "wait:1");

        Assert.Contains("Minutes text=\"10\"", output);
        // Three ads add 1000 each; the fourth click, during the cooldown, adds nothing.
        Assert.Equal(4000, Main.Sington().GetUserData().money);
        Assert.Equal(0, PlayerPrefs.GetInt("CanWatch"));
        // A scale of 0 hides WatchAd and 1 shows Wait.
        Assert.Equal((0f, 1f), (Scale("WatchAd"), Scale("Wait")));
    }

    [Fact]
    public void WaitShowsAfterEachViewAndTheCooldownOutlivesTheSceneUntilItsTime()
    {
        Run.Example("Shop", "click:WatchAd");
        var ad = Runner.Find("FreeCoins").GetComponent<ShopWacthAd>();
        ad.OnWatchVideo();
        Assert.Equal((0f, 1f), (Scale("WatchAd"), Scale("Wait")));
        Host.Step(1f / 30);
        // After two views the next frame brings WatchAd back.
        Assert.Equal((1f, 0f), (Scale("WatchAd"), Scale("Wait")));
        ad.OnWatchVideo();
        Host.Step(1f / 30);
        Assert.Equal((0f, 1f), (Scale("WatchAd"), Scale("Wait")));

        Store("LastReTime", Now() + 61);
        Reload();
        // A cooldown 61 seconds away shows as 2 minutes.
        Assert.Equal("2", Runner.Find("Minutes").GetComponent<Text>().text);
        Assert.Equal((0f, 1f), (Scale("WatchAd"), Scale("Wait")));

        Store("LastReTime", Now() - 1);
        Reload();
        Assert.Equal((1f, 0f), (Scale("WatchAd"), Scale("Wait")));
        // A cooldown time already past frees watching again and sets CanWatch back to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("CanWatch"));
    }

    [Fact]
    public void WithoutAdsTheShopSaysSoUntilOneIsReady()
    {
        Run.Example("Shop", "ads:off", "load:Shop", "wait:0.1");
        Assert.Equal((0f, 1f), (Scale("WatchAd"), Scale("NoAdToWatch")));

        SDKManager.rewardAdReady = true;
        // The swap needs one frame after the ad becomes ready.
        Host.Step(1f / 30);
        Assert.Equal((1f, 0f), (Scale("WatchAd"), Scale("NoAdToWatch")));
    }
}
