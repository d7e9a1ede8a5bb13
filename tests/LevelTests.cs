/*
 * Plays level 1 from the level scene through scripted steps and checks winning, time-out, boarding
 * and walking, stars, money, unlocks, ads and the buttons and dialogs after a level. Shows splits
 * the printout at each scene marker, Shown turns a failed lookup into false, and Rule, User and
 * Data read live singletons after the run. Money assertions start from a balance of 1000.
 */
using System;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Board enters the bus stop, End reaches the finish, Skip uses the ad-backed level skip.
    /// </summary>
    const string Board = "enter:OnStop=Truck1(Clone)", End = "enter:EndPoint=Truck1(Clone)", Skip = "click:SkipLevel";

    static GDEUserDataData User => Main.Sington().GetUserData();
    static CarParkGameRule Rule => CarParkGameRule.single;

    static GDELevelDataData Data(int n) => Main.Sington().GetNowLevelData(n);

    // The level scene with the steps; what each show printed, the last one at the end.
    static string[] Shows(params string[] steps)
    {
        // Skip(1) drops the text before the first marker.
        return Run.Example(new[] { "1" }.Concat(steps).ToArray()).Split("== scene").Skip(1).ToArray();
    }

    static bool Shown(string name)
    {
        try
        {
            // Runner.Find reports a missing object with ArgumentException, caught below.
            return Runner.Find(name) != null;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    [Fact]
    public void StoryLevelIsWonAtTheEndPoint()
    {
        string shown = Shows(Board, "click:OnBus", "wait:4", "click:Start", "wait:3", End, "wait:5")[0];
        // Truncated because the reward counts whole seconds.
        int time = (int)Rule.time;

        Assert.Contains("Level text=\"Level1\"", shown);
        Assert.InRange(time, 110, 119);
        // E.g. 115 s left: 300 for three stars plus 230 plus 200 gives 730, so the money becomes
        // 1730.
        Assert.Contains("Total text=\"" + (300 + time * 2 + 200) + "\"", shown);
        Assert.Equal(1000 + 300 + time * 2 + 200, User.money);
        Assert.Equal(3, Data(1).nowStars);
        Assert.True(Data(2).isunlcok);
        Assert.True(Shown("Win/Buttons/Next"));
    }

    [Fact]
    public void TimeRunningOutFailsTheLevel()
    {
        // The level times out between 119.5 and 121 seconds.
        string[] shows = Shows("wait:119.5", "show", "wait:1.5");

        Assert.DoesNotContain("Time Out!", shows[0]);
        Assert.Contains("Info text=\"Time Out!\"", shows[1]);
        Assert.True(Shown("Fail/Retry"));
        Assert.False(Rule.isWin);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BusStopBoardsPeopleThenTheEngineGivesControlBack()
    {
        string[] shows = Shows(Board, "show", "click:OnBus", "wait:4", "show", "click:Start", "wait:1");

        // Boarding freezes time and shows the OnBus button; after four seconds Start appears.
        Assert.Contains("timeScale 0", shows[0]);
        Assert.Contains("  OnBus sprite", shows[0]);
        Assert.Contains("  Start sprite", shows[1]);
        Assert.Equal(2, Rule.busRoadInfo.totalMissionPeopleCount);
        Assert.All(Rule.getOnMissionList[0].people, p => Assert.False(p.gameObject.activeSelf));
        Assert.True(Rule.userCar.canControl);
        Assert.False(Shown("Start"));
        Assert.True(Shown("Truck1(Clone)/EngineSmoke"));
        // The timer lost only about a second, so the boarding wait does not count against it.
        Assert.InRange(Rule.time, 118.5f, 119.5f);
    }

    [Fact]
    public void WalkEndsBySkipAndOnlyBoardingCounts()
    {
        // Plain boarding offers no walk skip.
        Shows(Board, "click:OnBus", "wait:0.5");
        Assert.False(Shown("SkipWalk"));

        // Skips to level 2, lets people off, skips their walk, then boards the next group.
        string[] shows = Shows(Skip, "wait:0.2", "enter:OnOffStop=Truck1(Clone)", "click:OffBus", "show", "click:SkipWalk", "wait:1", "show",
            "click:OnBus", "wait:4.5");
        GetOnAndOffBusNode stop = Rule.getOnAndOffMissionList[0];

        Assert.Contains("  SkipWalk sprite", shows[0]);
        Assert.Contains("  OnBus sprite", shows[1]);
        Assert.DoesNotContain("  Start sprite", shows[1]);
        Assert.True(stop.offPeople[0].gameObject.activeSelf);
        // The walker is placed straight at the end of its walk.
        Assert.Equal(new Vector3(4, 0, 200), stop.offPeople[0].position);
        // Three counted people: passengers getting off are not added.
        Assert.Equal(3, Rule.busRoadInfo.totalMissionPeopleCount);
        Assert.True(Shown("Start"));
    }

    [Fact]
    public void StarsFollowTimeLeftAndTheBestIsKept()
    {
        // Waiting 45 s earns two stars, 85 s one.
        foreach ((int wait, int stars) in new[] { (45, 2), (85, 1) })
        {
            Shows("wait:" + wait, End, "wait:5");
            Assert.Equal(stars, Data(1).nowStars);
            // E.g. one star with 34 s left: 1000 + 100 + 68 = 1168.
            Assert.Equal(1000 + stars * 100 + (int)Rule.time * 2, User.money);
        }

        // A three-star win, a retry, then a slow win: the three stars are kept.
        Shows(End, "wait:5", "click:Win/Buttons/Retry", "wait:0.2", "wait:85", End, "wait:5");
        Assert.Equal(3, Data(1).nowStars);
        Assert.Equal(3, User.nowStars);
    }

    [Fact]
    public void NextLevelGoesToTheGarageWithTheNextLevel()
    {
        // Next also restores normal time.
        Shows(End, "wait:5", "click:Next", "wait:0.2");

        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(2, User.nowlevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AfterLevelButtonsLoadTheirScenes()
    {
        // Each case: expected scene, current level and the steps that reach it.
        var cases = new[]
        {
            ("SceneSelect", 2, new[] { Skip, "wait:0.2", End, "wait:6", "click:No", "wait:0.5", "click:Next" }),
            ("Cover", 3, new[] { Skip, "wait:0.2", Skip, "wait:0.2", End, "wait:6", "click:Next" }),
            ("1", 1, new[] { End, "wait:5", "click:Win/Buttons/Retry" }),
            ("Cover", 1, new[] { End, "wait:5", "click:Win/Buttons/Menu" }),
            ("Garage", 1, new[] { End, "wait:5", "click:Win/Buttons/LevelSelect" }),
        };
        foreach ((string scene, int level, string[] steps) in cases)
        {
            Shows(steps.Append("wait:0.2").ToArray());
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(level, User.nowlevel);
            // Every path wins its level with three stars first.
            Assert.Equal(3, Data(level).nowStars);
            Assert.True(User.money > 1300);
            // A retry reloads the level with the win cleared.
            Assert.False(scene == "1" && Rule.isWin);
        }
    }

    [Fact]
    public void ExtraRewardAfterAnAdIsAddedOnce()
    {
        Shows(End, "wait:5", "click:AdReward", "wait:0.5");
        // The ad doubles the time bonus once and hides its button.
        Assert.Equal(1000 + 300 + (int)Rule.time * 2 * 2, User.money);
        Assert.False(Shown("AdReward"));

        // With no ad, the reward is unchanged and a no-ad dialog opens.
        Shows(End, "wait:5", "ads:off", "click:AdReward");
        Assert.Equal(1000 + 300 + (int)Rule.time * 2, User.money);
        Assert.True(Shown("FWindow/DialogNoAd(Clone)"));
    }

    [Fact]
    public void SkipLevelByAdOnlyWithAnAd()
    {
        // A skip moves to level 2 and unlocks it.
        Shows(Skip, "wait:0.2");
        Assert.Equal("Level2", Rule.levelText.text);
        Assert.True(Data(2).isunlcok);

        Shows(Skip, "wait:0.2", Skip, "wait:0.2", Skip, "wait:0.2");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(3, User.nowlevel);

        // Two skips with no ad still open only one dialog; Ok closes it and the level stays 1.
        string[] shows = Shows("ads:off", Skip, Skip, "show", "click:Ok");
        Assert.Single(shows[0].Split('\n'), line => line.Contains("DialogNoAd(Clone)"));
        Assert.Contains("No Ad Available!", shows[0]);
        Assert.DoesNotContain("DialogNoAd", shows[1]);
        Assert.Equal(1, User.nowlevel);
    }

    [Fact]
    public void FreeModeUnlockDialogAsksOnce()
    {
        // Winning level 2 the first time opens the unlock dialog and hides the win buttons.
        string[] winLevel2 = { Skip, "wait:0.2", End, "wait:6" };
        string shown = Shows(winLevel2)[0];
        Assert.Contains("  FWindow\n    Dialog(Clone)\n", shown.Replace("\r", ""));
        Assert.Contains("NEW MODE UNLOCKED", shown);
        Assert.Equal(Vector3.zero, Runner.Find("Win/Buttons").transform.localScale);

        Shows(winLevel2.Append("click:Yes").Append("wait:0.2").ToArray());
        Assert.Equal("Cover", Application.loadedLevelName);

        // After No and a retry, a second win asks no more and shows the buttons.
        Shows(winLevel2.Concat(new[] { "click:No", "wait:0.5", "click:Win/Buttons/Retry", "wait:0.2", End, "wait:6" }).ToArray());
        Assert.False(Shown("Dialog(Clone)"));
        Assert.Equal(Vector3.one, Runner.Find("Win/Buttons").transform.localScale);

        // Quitting free mode: "No" with no message of its own only closes the dialog.
        Shows("mode:free", "load:1", "click:QuitFree", "wait:1", "click:No", "wait:1");
        Assert.False(Shown("Dialog(Clone)") || Shown("Win"));
        Assert.True(Rule.userCar.canControl);
    }
}
