/*
 * Drives the Cover scene and its loading screen through Run.Example command scripts (click:,
 * wait:, sleep:, toggle:, load:, call:, show) and through direct calls, moving time forward with
 * Host.Run and Host.Step. Output is split on "== scene": piece 0 holds the log before the first
 * show, and each later piece starts with a scene dump. The PlayButton checks show that a dump is
 * also printed when a run ends, which is why two shows give pieces 1 to 3. Money, days, offers,
 * restores and sound settings are checked against that text, against PlayerPrefs and against User,
 * the user data from Main.Sington(). PaidSdk and PaidBiller replace the static billing instances
 * so a test can take the paid path.
 */
using System;
using System.Text.RegularExpressions;
using DarkTonic.MasterAudio;
using GameDataEditor;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoverTests
{
    // Billing that answers paid: test code only.
    class PaidSdk : SDKManager
    {
        /// <summary>
        /// Replaces the static SDKManager instance, and BillItem calls BuySucceeded on the
        /// component straight away.
        /// </summary>
        public static void Install() => instance = new PaidSdk();

        public override void BillItem(SDKComponent c, string key) => c.BuySucceeded();
    }

    class PaidBiller : Unibiller
    {
        public static void Install() => instance = new PaidBiller();

        /// <summary>
        /// Every product id counts as bought once, so a restore finds each item.
        /// </summary>
        protected override int PurchaseCount(string id) => 1;
    }

    static GDEUserDataData User => Main.Sington().GetUserData();

    /// <summary>
    /// Runner.Find throws ArgumentException when no object matches, and the Assert.Throws checks
    /// below use this to show an object is gone.
    /// </summary>
    static T Get<T>(string path) => Runner.Find(path).GetComponent<T>();

    static void Click(string path) => Get<Button>(path).onClick.Invoke();

    /// <summary>
    /// Reads the number on screen, which counts up over time and can lag behind User.money.
    /// </summary>
    static int MoneyText() => int.Parse(Get<Text>("moneyShow").text);

    [Fact]
    public void DailyBonusPaysTodayThenItsAdRewardThenMovesToTheNextDay()
    {
        string output = Run.Example("click:DailyBonus", "click:GetReward", "wait:1.9", "show", "wait:0.2", "click:WatchAdReward", "wait:3.5", "show",
            "click:OneDayLater", "click:DailyBonus", "wait:1", "click:GetReward", "wait:4");

        Assert.DoesNotContain("Exception", output);
        // Money starts at 1000, day one's +100 and the ad reward take the display to 1300, and day
        // two's +200 ends at 1500.
        Assert.Contains("money=1000 ", output);
        Assert.Contains("moneyShow text=\"1300\"", output);
        Assert.Matches("Day1\n(.*\n){2}    Reward text=\"\\+100\"\n    Got sprite=got", output);
        Assert.Contains("WatchAdReward sprite=WatchAdReward scale=(0.00, 0.00, 0.00)", output);
        Assert.Equal(1500, User.money);
        // DayNumber counts from 0, so 1 means the second day, and its reward is marked as taken.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("DayNumber"), PlayerPrefs.GetInt("HasGotReward")));
        Assert.Matches("Day2\n.*\n    DayText text=\"Today\"\n    Reward text=\"\\+200\"\n    AdReward\n.*\n    TodayMark", output);
        Assert.Matches("Day3\n.*\n    DayText text=\"DAY3\"", output);
    }

    [Fact]
    public void DayRulesSameDayNextDayGapAndTheLastDay()
    {
        Run.Example("click:DailyBonus");
        var control = UnityEngine.Object.FindObjectOfType<DailyBonusControl>();
        // Stores a day number, sets the last-seen day that many days back and marks the reward
        // taken, then returns the day number that CheckIsNewDay leaves.
        int Day(int stored, int daysAgo)
        {
            PlayerPrefs.SetInt("DayNumber", stored);
            PlayerPrefs.SetInt("NowDay", DateTime.Now.AddDays(-daysAgo).DayOfYear);
            PlayerPrefs.SetInt("HasGotReward", 1);
            control.CheckIsNewDay();
            return PlayerPrefs.GetInt("DayNumber");
        }

        // On the same day the number and the taken flag stay. One day later 3 becomes 4 and the
        // flag clears, and a second check on that day still gives 4.
        Assert.Equal(3, Day(3, 0));
        Assert.Equal(1, PlayerPrefs.GetInt("HasGotReward"));
        Assert.Equal(4, Day(3, 1));
        Assert.Equal(0, PlayerPrefs.GetInt("HasGotReward"));
        control.CheckIsNewDay();
        Assert.Equal(4, PlayerPrefs.GetInt("DayNumber"));
        // A two-day gap, a negative stored day, and moving past day 6 under the default loop all
        // restart at 0. continueLastDay keeps 6 on the next day but still restarts at 0 after a
        // gap.
        Assert.Equal(0, Day(3, 2));
        Assert.Equal(0, Day(-1, 5));
        Assert.Equal(0, Day(6, 1));
        control.dayLoop = DailyBonusControl.loopType.continueLastDay;
        Assert.Equal(6, Day(6, 1));
        Assert.Equal(0, Day(6, 3));
    }

    [Fact]
    public void SpecialOfferWaitsShowsThenHidesAndBuyingStaysUnpaid()
    {
        string output = Run.Example("sleep:1", "show", "sleep:2.5", "click:SpecialOffer", "wait:0.5", "click:BuyOffer", "click:NoAdsOffer", "show", "sleep:3");
        string[] shows = output.Split("== scene");

        // At one second the offer is hidden at scale zero while NextOfferTime counts down, and the
        // pattern accepts either 00:01 or 00:02.
        Assert.Matches("SpecialOffer sprite=SpecialOffer scale=\\(0.00, 0.00, 0.00\\)\n.*\n  NextOfferTime text=\"00:0[12]\"", shows[1]);
        Assert.Matches("SpecialOffer sprite=SpecialOffer\n    RemainTime text=\"00:0[12]\"", shows[2]);
        Assert.Matches("SpecialPanel sprite=special_panel\n    RemainTime text=\"00:0[12]\"", shows[2]);
        // Default billing logs each bill as not paid, so money stays at 1000. The last piece,
        // three seconds later, shows the offer hidden again and the panel at scale zero.
        Assert.Contains("SDK: bill special_offer_2.99 not paid", output);
        Assert.Contains("SDK: bill no_ads_1.99 not paid", output);
        Assert.Matches("SpecialOffer sprite=SpecialOffer scale=\\(0.00, 0.00, 0.00\\)\n.*\n  NextOfferTime text=\"00:0[12]\"", shows[3]);
        Assert.Contains("SpecialPanel sprite=special_panel scale=(0.00, 0.00, 0.00)", shows[3]);
        Assert.Equal(1000, User.money);
    }

    [Fact]
    public void OfferTimeIsMinutesUnderAnHourThenHours()
    {
        Run.Example();
        var time = UnityEngine.Object.FindObjectOfType<SpecialOfferTime>();
        var text = time.remainTime;
        string Format(float seconds)
        {
            time.SetTime(text, seconds);
            return text.text;
        }

        // The fraction is dropped, so 125.7 s gives 2*60 + 5 = 02:05 and 3599.9 s gives 59:59.
        // From 3600 on, hours appear, so 3725 = 3600 + 2*60 + 5 gives 01:02:05.
        Assert.Equal("02:05", Format(125.7f));
        Assert.Equal("59:59", Format(3599.9f));
        Assert.Equal("01:00:00", Format(3600));
        Assert.Equal("01:02:05", Format(3725));
    }

    [Fact]
    public void PaidOffersAddTheirCoinsAndGoAway()
    {
        Run.Example("sleep:3.5", "click:SpecialOffer", "wait:0.5");
        Assert.Equal(Vector3.one, Runner.Find("SpecialPanel").transform.localScale);
        // PaidSdk is installed after the panel is open, so both bills below take the paid path.
        PaidSdk.Install();
        Click("BuyOffer");
        Click("NoAdsOffer");
        Host.Run(0.5f);

        // The two offers add 25000 between them to the starting 1000. The no-ads offer is removed
        // after it is bought, and the panel is at scale zero.
        Assert.Equal(26000, User.money);
        Assert.Equal(Vector3.zero, Runner.Find("SpecialPanel").transform.localScale);
        Assert.Throws<ArgumentException>(() => Runner.Find("NoAdsOffer"));
    }

    [Fact]
    public void RestoreAtStartRestoresNothingWhileBillingIsUnpaid()
    {
        string output = Run.Example();

        // The restore prefix is logged, but with unpaid billing no product id, gas item or
        // isForEverOil flag appears, and money stays at 1000.
        Assert.Contains("RestorePurchase_", output);
        Assert.DoesNotContain("RestorePurchaseID", output);
        Assert.DoesNotContain("gas_0.99", output);
        Assert.DoesNotContain("isForEverOil", output);
        Assert.Equal(1000, User.money);
    }

    [Fact]
    public void PaidRestoreRunsEachItemsEventOnce()
    {
        Run.Example();
        GDEDataManager.DataDictionary.TryGetCustom("Truck1", out GDECarData car);
        car.isunlcok = false;
        User.gameOil = 10;
        PaidBiller.Install();
        var restore = UnityEngine.Object.FindObjectOfType<RestorePurchaseOnAndriold>();
        // After the second call, money is 7000, oil is 100, the truck is unlocked and both flags
        // are 1.
        restore.RestorePurchase();
        restore.RestorePurchase();

        Assert.Equal(7000, User.money);
        Assert.Equal(100, User.gameOil);
        GDEDataManager.DataDictionary.TryGetCustom("Truck1", out car);
        Assert.True(car.isunlcok);
        Assert.Equal(1, PlayerPrefs.GetInt("isForEverOil"));
        Assert.Equal(1, PlayerPrefs.GetInt("truck1_1.99"));
    }

    [Fact]
    public void SoundSettingsMuteAndResumeAndThePanelOpensAndShuts()
    {
        string output = Run.Example("click:SettingButton", "wait:0.5", "toggle:Sound=off", "toggle:Music=off", "show",
            "toggle:Sound=on", "toggle:Music=on", "click:CloseSetting", "wait:0.5");
        string[] shows = output.Split("== scene");

        // The pause logged when music was muted comes before the first show, so it is in shows[0].
        // The resume and the click sound come later, in shows[1].
        Assert.Contains("SettingPanel sprite=setting_panel\n    Sound toggle=off", shows[1]);
        Assert.Contains("MA_MixerMuted=1 MA_MusicMuted=1", shows[1]);
        Assert.Contains("MasterAudio: PauseAllPlaylists", shows[0]);
        Assert.Contains("MasterAudio: ResumeAllPlaylists", shows[1]);
        Assert.Contains("MasterAudio: PlaySound ButtonClick", shows[1]);
        Assert.Contains("SettingPanel sprite=setting_panel scale=(0.00, 0.00, 0.00)\n    Sound toggle=on", shows[2]);
        Assert.Contains("MA_MixerMuted=0 MA_MusicMuted=0", shows[2]);
        // The stub AudioSource keeps playing from Play until Stop, so this shows only that the
        // button's source was started at some point.
        Assert.True(Get<AudioSource>("SettingButton").isPlaying);
    }

    [Fact]
    public void MuteListsFollowTheTogglesAndThePauseRule()
    {
        Run.Example("toggle:Sound=off", "load:Cover", "wait:0.1");
        // Sound was switched off before Cover was reloaded, so the toggle comes back off with its
        // off image enabled.
        Assert.False(Get<Toggle>("Sound").isOn);
        Assert.True(Get<ONOFF>("Sound").off.enabled);
        Get<Toggle>("Sound").isOn = true;
        AudioSource New() => new GameObject("Source").AddComponent<AudioSource>();
        AudioSource plain = New(), frozen = New(), music = New();
        SoundSetting.AdditionSoundAudio(plain, false);
        SoundSetting.AdditionSoundAudio(frozen, true);
        SoundSetting.AdditionMusicAudio(music);
        // Sets the game time scale, then steps one 0.1 s frame so the mute lists update.
        void Frame(float scale)
        {
            TimeManager.scale = scale;
            Host.Step(0.1f);
        }

        // At scale 0 only the source added with true is muted; at scale 1 neither is.
        Frame(0);
        Assert.Equal((false, true), (plain.mute, frozen.mute));
        Frame(1);
        Assert.Equal((false, false), (plain.mute, frozen.mute));
        Assert.False(Get<ONOFF>("Sound").off.enabled);
        // With sound off, both sources are muted whatever the scale.
        Get<Toggle>("Sound").isOn = false;
        Frame(0);
        Frame(1);
        Assert.Equal((true, true), (plain.mute, frozen.mute));
        Frame(0);
        // Turning sound on at scale 0 unmutes the plain source at once. The frozen one stays muted
        // until a frame runs at scale 1.
        Get<Toggle>("Sound").isOn = true;
        Assert.Equal((false, true), (plain.mute, frozen.mute));
        Frame(0);
        Frame(1);
        Assert.False(frozen.mute);
        // The music toggle mutes music sources and pauses playlists at once, without a frame.
        Get<Toggle>("Music").isOn = false;
        Assert.True(music.mute && MasterAudio.PlaylistsPaused);
        Get<Toggle>("Music").isOn = true;
        Assert.False(music.mute || MasterAudio.PlaylistsPaused);
    }

    [Fact]
    public void MoneyCountsUpWithASoundAndRewardsFlyToTheMoney()
    {
        string output = Run.Example("click:DailyBonus", "click:GetReward", "wait:1.3", "show", "wait:1.5", "show", "wait:1");
        string[] shows = output.Split("== scene");
        int counting = int.Parse(Regex.Match(shows[2], "moneyShow text=\"(\\d+)\"").Groups[1].Value);

        // At 1.3 s the reward is still flying and the display reads 1000. At 2.8 s it is partway,
        // between 1001 and 1099, and it ends on 1100 with the flying clone gone.
        Assert.Contains("moneyShow text=\"1000\"\n    Reward(Clone) text=\"+100\"", shows[1]);
        Assert.InRange(counting, 1001, 1099);
        Assert.Contains("MasterAudio: PlaySound GetReward", output);
        Assert.Equal(1100, MoneyText());
        Assert.DoesNotContain("Reward(Clone)", shows[3]);

        // A second coin while the first flies; another kind of marker stands first in the scene.
        Run.Example("call:FlyingMoney.PlayAnim", "wait:0.5");
        var gold = new GameObject("Gold");
        gold.transform.SetParent(Runner.Find("Canvas").transform);
        gold.transform.SetSiblingIndex(0);
        gold.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.Gold;
        var coin = Runner.Find("FlyingMoney/Coins(Clone)").transform;
        // The first coin is still in flight, partway up.
        Assert.InRange(coin.position.y, 5, 19.9f);
        Get<FlyingMoney>("FlyingMoney").PlayAnim();
        Host.Run(1.35f);
        // The coin lands under moneyShow at (-300, 200, 0), even though the Gold marker comes
        // first under Canvas.
        Assert.Equal(new Vector3(-300, 200, 0), Runner.Find("moneyShow/Coins(Clone)").transform.position);
        Host.Run(0.3f);
        // The first coin is gone 1.65 s after the second PlayAnim, and half a second later no coin
        // clone is left.
        Assert.False(coin);
        Host.Run(0.5f);
        Assert.Throws<ArgumentException>(() => Runner.Find("Coins(Clone)"));
    }

    [Fact]
    public void CountingEndsOnTheSumAndAChangeMidwayIsShownAfter()
    {
        Run.Example();
        User.money += 100;
        Host.Run(1);
        User.money += 50;
        Host.Run(0.5f);
        // 100 was added, then 50 one second later during the count. Half a second after that the
        // display is still between 1001 and 1100, and it reaches 1150 only afterwards.
        Assert.InRange(MoneyText(), 1001, 1100);
        Host.Run(2);
        Assert.Equal(1150, MoneyText());

        // Hidden while it counts, it goes on counting when shown again.
        GameObject money = Runner.Find("moneyShow");
        User.money += 100;
        Host.Run(1);
        money.SetActive(false);
        Host.Step(0.1f);
        money.SetActive(true);
        Host.Run(2);
        // The count ends on 1150 + 100 = 1250, even though the object was hidden for one frame in
        // the middle.
        Assert.Equal(1250, MoneyText());

        var show = Get<moneyShow>("moneyShow");
        var text = new GameObject("Count").AddComponent<Text>();
        TimeManager.scale = 0;
        // Even with TimeManager.scale at 0, a 0.25 s count from 0 to 7 ends on "7" within 0.3 s.
        show.StartCoroutine(show.DoAnim(text, 0, 7, 0.25f));
        Host.Run(0.3f);
        Assert.Equal("7", text.text);
    }

    [Fact]
    public void SmallBehavioursOnCoverAndLoading()
    {
        string output = Run.Example("wait:0.5", "call:Dontde.DestroyAllTrees", "show", "click:ShopButton", "wait:2.1");
        string[] shows = output.Split("== scene");

        Assert.Contains("MoreGames sprite=more_games\n", shows[1]);
        // After DestroyAllTrees, Dontde is printed with nothing between it and the user data.
        Assert.Contains("Dontde\n== user data", shows[1]);
        Assert.Contains(" Shop (", shows[2]);
        // Dontde is still present after the switch to Shop.
        Assert.Contains("\nDontde\n", shows[2]);
        Assert.Equal("Cover", ChangeScene.lastSceneName);

        Run.Example();
        // With promotion off, one frame is enough to show NoMoreGames and remove MoreGames.
        PromotSystemManagers.Instance().enablePromot = false;
        Host.Step(0.1f);
        Runner.Find("NoMoreGames");
        Assert.Throws<ArgumentException>(() => Runner.Find("MoreGames"));
        // PlayButton shows Loading at once and SceneSelect after 0.1 s.
        Assert.Contains("== scene Loading", Run.Example("click:PlayButton"));
        Assert.Contains("== scene SceneSelect", Run.Example("click:PlayButton", "wait:0.1"));

        Host.Reset();
        Scenes.Register();
        Host.LoadScene("Loading");
        UnityEngine.Object.FindObjectOfType<Loading>().enabled = false;
        Host.Step(0.1f);
        var text = Get<ChangeText>("LoadingText");
        var tips = Get<ChangeTips>("Tip");
        int first = text.nowIndex;
        Assert.Equal(text.strs[first], text.GetComponent<Text>().text);
        Host.Run(0.6f);
        // After 0.6 s the text is fully opaque (alpha 1 to three decimals). By 2.2 s it has moved
        // to the next of three strings, wrapping with % 3, and the tip image matches the current
        // tip index.
        Assert.Equal(1, text.GetComponent<Text>().color.a, 3);
        Host.Run(1.6f);
        Assert.Equal(text.strs[(first + 1) % 3], text.GetComponent<Text>().text);
        Assert.Equal(tips.tipsSprite[tips.nowIndex], tips.tipsImage.sprite);
    }
}
