// The example's "Loading" and "Cover" (menu) scenes, and the daily bonus prefab that Cover opens.
using System.Collections.Generic;
using PromotSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds a canvas with a text cycling through three dotted strings, a tip image whose
    /// ChangeTips gets two captions and two sprites, and a root object carrying the Loading
    /// component.
    /// </summary>
    static void Loading()
    {
        var canvas = Ui.Node("Canvas", null).transform;
        var text = Ui.Text("LoadingText", canvas, "Loading...");
        text.gameObject.AddComponent<ChangeText>().strs = new[] { "Loading.", "Loading..", "Loading..." };
        var image = Ui.Image("Tip", canvas);
        var tips = image.gameObject.AddComponent<ChangeTips>();
        tips.tipsImage = image;
        tips.strs = new[] { "Park inside the lines", "Pick up every passenger" };
        tips.tipsSprite = new[] { Ui.Sprite("tip1"), Ui.Sprite("tip2") };
        new GameObject("Loading").AddComponent<global::Loading>();
    }

    /// <summary>
    /// Builds the menu in this order: money display, flying coin text, restore-purchase items, the
    /// daily bonus resource and its two buttons, the offer and settings parts, the Shop and Play
    /// entries, the more-games animation, a Dontde object and three trees. Main.Sington() is called
    /// before anything else, as the level scene also does.
    /// </summary>
    static void Cover()
    {
        Main.Sington();
        var canvas = Ui.Node("Canvas", null).transform;
        var money = Ui.Text("moneyShow", canvas, "0");
        // One Text object carries both moneyShow, which points back at the text itself, and a
        // FinalPosition marked as the Money position.
        money.gameObject.AddComponent<moneyShow>().text = money;
        money.gameObject.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.Money;
        money.transform.localPosition = new Vector3(-300, 200, 0);

        var flying = Ui.Node("FlyingMoney", canvas).AddComponent<FlyingMoney>();
        flying.targetText = Ui.Text("Coins", flying.transform, "+100").transform;
        // The "+100" text is FlyingMoney's targetText and starts inactive.
        flying.targetText.gameObject.SetActive(false);

        var restore = new GameObject("RestorePurchase");
        var events = restore.AddComponent<RestorePurchaseBuySucceedEvents>();
        // Each item pairs a purchase id with a listener on the one shared events component. The
        // lambdas fix the arguments ("Truck1", 6000) because a UnityAction takes none.
        restore.AddComponent<RestorePurchaseOnAndriold>().restorePurchaseItems = new[]
        {
            RestoreItem("gas_0.99", events.OnBuyOilSucceed),
            RestoreItem("truck1_1.99", () => events.OnBuyCarSucceed("Truck1")),
            RestoreItem("cash_4.99", () => events.OnCashBuySucceed(6000))
        };

        // The daily bonus canvas pays through this scene's events, so it is built with the scene.
        Host.RegisterResource("DailyBonusCanvas", Host.Asset(() => DailyBonusCanvas(events)));
        // One DailyBonusExample serves both buttons: DailyBonus calls OnOpen and OneDayLater calls
        // OneDayLater.
        var bonus = new GameObject("DailyBonusExample").AddComponent<DailyBonusExample>();
        bonus.d = 1;
        Ui.Button("DailyBonus", canvas, bonus.OnOpen);
        Ui.Button("OneDayLater", canvas, bonus.OneDayLater);

        Offer(canvas);
        Settings(canvas);
        // Enter's last argument becomes EnterSceneScript.isLoad: false for the shop and true for
        // play.
        Enter("ShopButton", canvas, "Shop", false);
        Enter("PlayButton", canvas, "SceneSelect", true);

        // The more-games image and the no-more-games image both sit under MoreGame. Only the first
        // gets the hidden "melteviaShake" tween and the UiAnimation that becomes yoAnimation.
        var more = Ui.Node("MoreGame", canvas).AddComponent<MoreGameAnimation>();
        more.hasObject = Ui.Image("MoreGames", more.transform, "more_games").gameObject;
        Ui.Tween(more.hasObject, "melteviaShake", hidden: true);
        more.yoAnimation = more.hasObject.AddComponent<UiAnimation>();
        more.noObject = Ui.Image("NoMoreGames", more.transform, "no_more_games").gameObject;
        more.timeDuration = 5;

        new GameObject("Dontde").AddComponent<Dontde>();
        // Three trees with no parent at z 30: i = 0, 1, 2 gives x = -10, 0 and 10.
        for (int i = 0; i < 3; i++)
        {
            Ui.Thing("Tree", null, new Vector3(10 * i - 10, 0, 30));
        }
    }

    /// <summary>
    /// Builds the special-offer icon, its countdown texts and the panel it opens. The icon's click
    /// calls OnShow, and CloseOffer calls OnClose on the same SpecialOfferTime.
    /// </summary>
    static void Offer(Transform canvas)
    {
        var icon = Ui.Button("SpecialOffer", canvas);
        var time = icon.gameObject.AddComponent<SpecialOfferTime>();
        // Short cycle for trying it out (the game's default is an hour's wait and half an hour's showing).
        time.waitTime = 3;
        time.showTime = 3;
        icon.onClick.AddListener(time.OnShow);
        time.remainTime = Ui.Text("RemainTime", icon.transform);
        time.remainShowTime = Ui.Text("NextOfferTime", canvas);

        time.special = Ui.Image("SpecialPanel", canvas, "special_panel").gameObject;
        var panel = time.special.transform;
        Ui.Tween(time.special, "SpecialPanel", hidden: true);
        time.remainTime2 = Ui.Text("RemainTime", panel);
        var buy = Ui.Button("BuyOffer", panel);
        var offer = buy.gameObject.AddComponent<SpecialOfferButton>();
        // Two purchase buttons with different component types. SpecialOfferButton gets AddCoin
        // 20000, and the SpecialOffer one gets AddCoin 5000 and removeAd. Each click calls
        // ClickBuy on its own component.
        offer.key = "special_offer_2.99";
        offer.AddCoin = 20000;
        buy.onClick.AddListener(offer.ClickBuy);
        var noAds = Ui.Button("NoAdsOffer", panel);
        var noAdsOffer = noAds.gameObject.AddComponent<global::SpecialOffer>();
        noAdsOffer.key = "no_ads_1.99";
        noAdsOffer.AddCoin = 5000;
        noAdsOffer.removeAd = true;
        noAds.onClick.AddListener(noAdsOffer.ClickBuy);
        Ui.Button("CloseOffer", panel, time.OnClose);
    }

    /// <summary>
    /// Builds the sound settings: the open button calls OnSetting, the panel holds the Sound and
    /// Music toggles made by OnOff, and the close button calls OnCloseSetting.
    /// </summary>
    static void Settings(Transform canvas)
    {
        var setting = Ui.Node("SoundSetting", canvas).AddComponent<SoundSetting>();
        var open = Ui.Button("SettingButton", canvas, setting.OnSetting);
        open.gameObject.AddComponent<ButtonSoundOnClick>().click = new AudioClip { name = "click" };
        var panel = Ui.Image("SettingPanel", canvas, "setting_panel").gameObject;
        Ui.Tween(panel, "Setting", hidden: true);
        setting.sound = OnOff("Sound", panel.transform);
        setting.music = OnOff("Music", panel.transform);
        var close = Ui.Button("CloseSetting", panel.transform, setting.OnCloseSetting);
        // The close button also gets a MasterAudioPlaySound for the "ButtonClick" group, and its
        // PlaySound is added as a further click listener.
        var sound = close.gameObject.AddComponent<MasterAudioPlaySound>();
        sound.audioGroupName = "ButtonClick";
        close.onClick.AddListener(sound.PlaySound);
    }

    /// <summary>
    /// Makes a Toggle named after the setting, with ONOFF holding its On and Off images. The Toggle
    /// is what SoundSetting.sound and music receive.
    /// </summary>
    static Toggle OnOff(string name, Transform parent)
    {
        var toggle = Ui.Node(name, parent).AddComponent<Toggle>();
        var onOff = toggle.gameObject.AddComponent<ONOFF>();
        onOff.on = Ui.Image("On", toggle.transform, "on");
        onOff.off = Ui.Image("Off", toggle.transform, "off");
        return toggle;
    }

    static RestorePurchaseOnAndriold.RestorePurchaseItem RestoreItem(string id, UnityAction succeed)
    {
        // AddListener is called on buySucceedEvent straight after construction, so the item type
        // must create that event itself or this line throws.
        var item = new RestorePurchaseOnAndriold.RestorePurchaseItem { purchaseID = id };
        item.buySucceedEvent.AddListener(succeed);
        return item;
    }

    // An event that pays a sum, as the inspector's OnCashBuySucceed(int) entry with its argument.
    static UnityEvent CashEvent(RestorePurchaseBuySucceedEvents events, int cash)
    {
        // Each call makes a new event with cash captured, so CashEvent(events, 300) pays 300
        // through OnCashBuySucceed whenever it is invoked.
        var e = new UnityEvent();
        e.AddListener(() => events.OnCashBuySucceed(cash));
        return e;
    }

    /// <summary>
    /// Builds the seven-day bonus canvas. Each day gets one CoinItem, added to control.dayList, and
    /// a matching dayData in data.datDatas at the same index; the reward and watch-ad buttons come
    /// after.
    /// </summary>
    static GameObject DailyBonusCanvas(RestorePurchaseBuySucceedEvents events)
    {
        var root = Ui.Node("DailyBonusCanvas", null);
        var control = root.AddComponent<DailyBonusControl>();
        var data = root.AddComponent<DayBonusData>();
        data.dailyBonusControl = control;
        data.datDatas = new DayBonusData.dayData[7];
        control.dayList = new List<OneDayItem>();
        // Day i pays money[i], and its ad reward pays twice that. For i = 3 the node is Day4, the
        // rewards are 500 and 1000, the sprite is "coins4" and the name is "DAY4". The table's
        // seven entries match the loop bound and the datDatas length.
        int[] money = { 100, 200, 300, 500, 800, 1200, 2000 };
        for (int i = 0; i < 7; i++)
        {
            var day = Ui.Node("Day" + (i + 1), root.transform).AddComponent<CoinItem>();
            day.icon = Ui.Image("Icon", day.transform);
            day.dayText = Ui.Text("DayText", day.transform);
            day.nomalReward = RewardText("Reward", day.transform);
            day.ADRewardShow = Ui.Node("AdReward", day.transform);
            day.ADReward = RewardText("AdRewardText", day.ADRewardShow.transform);
            day.hasGotRewardShow = Ui.Image("Got", day.transform, "got").gameObject;
            day.todayObj = Ui.Image("TodayMark", day.transform, "today").gameObject;
            day.todayReward = CashEvent(events, money[i]);
            day.watchADsReward = CashEvent(events, 2 * money[i]);
            control.dayList.Add(day);
            data.datDatas[i] = new DayBonusData.dayData { moneyicon = Ui.Sprite("coins" + (i + 1)), money = money[i], aDMoney = 2 * money[i], dayname = "DAY" + (i + 1) };
        }
        // FreshData runs only after the loop has filled all seven datDatas slots and dayList
        // entries.
        data.FreshData();
        control.getRewardButton = Ui.Button("GetReward", root.transform);
        var watch = Ui.Button("WatchAdReward", root.transform);
        control.watchAdToGetMoreReward = watch.gameObject.AddComponent<RewardWatchAdButton>();
        // The watch button's click goes to its RewardWatchAdButton; getRewardButton gets no
        // listener here.
        watch.onClick.AddListener(control.watchAdToGetMoreReward.OnClickWatchVideo);
        return root;
    }

    static Text RewardText(string name, Transform parent)
    {
        // Used for both reward texts of a day; the GetRewardAnim targets the text's own transform.
        var text = Ui.Text(name, parent);
        text.gameObject.AddComponent<GetRewardAnim>().targetText = text.transform;
        return text;
    }
}
