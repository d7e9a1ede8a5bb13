/*
 * Drives the Garage and SceneSelect scenes with Run.Example step scripts (clicks, presses, drags,
 * waits and direct calls) and checks both the returned printout and the live objects left behind,
 * found through Runner.Find and static fields such as Garage.single and ChangeScene.lastSceneName.
 * Assertions that follow a run read the objects that run left, so within a test the order of runs
 * and checks matters.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Looks the list up again on every call, so it always reflects the scene of the latest run.
    /// </summary>
    static SelectType1 List()
    {
        return Runner.Find("List").GetComponent<SelectType1>();
    }

    [Fact]
    public void GarageTipsInTurnThenGo()
    {
        // Each half-second wait lets the next tip appear before it is clicked; "show" prints the
        // tree before GoTip switches scenes, which is why the paint state can still be read from
        // the printout.
        string o = Run.Example("Garage", "click:CarTip", "wait:0.5", "click:CarTip2", "wait:0.5", "click:CarTip3", "wait:0.5",
            "click:PaintTip2", "wait:0.5", "click:PaintTip3", "wait:0.5", "show", "click:GoTip", "wait:0.2");

        Assert.Contains("CarInfo text=\"Bus 1\"", o);
        // Clicking PaintTip3 leaves only the third paint lit.
        Assert.Contains("Paint2 sprite=paint_off\n    Paint3 sprite=paint_on", o);
        Assert.Contains("GoTip sprite=GoTip", o);
        Assert.Contains("Truck1_nowpaint=Paint3 Truck1_temppaint=Paint3", o);
        // GoTip loads the level scene "1" and records Garage as the scene it came from.
        Assert.Equal("1", Application.loadedLevelName);
        Assert.Equal("Garage", ChangeScene.lastSceneName);
    }

    [Fact]
    public void NextTipComesHalfASecondLaterAndOnlyByItsExactName()
    {
        // 0.4 s is short of the half-second delay, so the second tip must not have appeared yet.
        Assert.DoesNotContain("CarTip2", Run.Example("Garage", "click:CarTip", "wait:0.4"));

        Run.Example("Garage");
        var tip = Runner.Find("CarTip").GetComponent<tipSHow>();
        var g = Garage.single;
        // tips and names are parallel: sending names[i] must switch on tips[i] and nothing else.
        var tips = new[] { g.carTip2, g.carTip3, g.paintTip2, g.paintTip3, g.paintTip4 };
        string[] names = { "ShowGarege_CarTip2", "ShowGarege_CarTip3", "ShowGarege_PaintTip2", "ShowGarege_PaintTip3", "ShowGarege_PaintTip4" };
        for (int i = 0; i < tips.Length; i++)
        {
            tip.nextTip = names[i];
            tip.SendMessage("NextTip");
            Assert.True(tips[i].activeSelf);
            // Switched off again so the next pass only sees its own tip.
            tips[i].SetActive(false);
        }
        // Differs from a valid name only in the case of its first letter, so no tip may switch on.
        tip.nextTip = "showGarege_CarTip2";
        tip.SendMessage("NextTip");
        Assert.DoesNotContain(tips, t => t.activeSelf);
    }

    [Fact]
    public void TwelveLevelsTurnToTheNextPageAndStopAtTheLast()
    {
        // The drag turns to page 1; the later PageStep=1 tries to go past the last page and must
        // leave it there.
        string o = Run.Example("SceneSelect", "wait:1", "tap", "press:List", "drag:List=-100,0", "release:List", "wait:2", "call:List.PageStep=1");

        Assert.Contains("Level_11", o);
        Assert.Contains("PageBg_1", o);
        Assert.Equal(1, List().nowPage);
        // Page 1 times the page width of 1280, moved left: -1280.
        Assert.Equal(-1280, List().rectTransfrom.anchoredPosition.x, 0);
        // On the last page the up button shows its off sprite.
        Assert.Contains("Up sprite=level select_up_off", o);
    }

    [Fact]
    public void LevelsAndPageBackgroundsArePlacedByTileAndPage()
    {
        Run.Example("SceneSelect");
        var maker = List().GetComponent<LevelListMaker>();
        for (int k = 0; k < 12; k++)
        {
            var at = Runner.Find("Level_" + k).GetComponent<RectTransform>().anchoredPosition;
            // Six levels per page in three columns by two rows; e.g. k=7: page 1 gives 1280,
            // column 7%3=1 gives 0, row 7%6/3=0 gives y=125, so (1280, 125).
            Assert.Equal(new Vector2(1280 * (k / 6) + 300 * (k % 3) - 300, -250 * (k % 6 / 3) + 125), at);
        }
        Assert.Equal(new Vector2(0, 0), Runner.Find("PageBg_0").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(1280, 0), Runner.Find("PageBg_1").GetComponent<RectTransform>().anchoredPosition);
        // The page background is moved to the first sibling, behind the level tiles.
        Assert.Equal(0, Runner.Find("PageBg_1").transform.GetSiblingIndex());
        // No leftover "Level" template stays under List, and twelve levels need only two
        // backgrounds.
        Assert.Throws<System.ArgumentException>(() => Runner.Find("List/Level"));
        Assert.Throws<System.ArgumentException>(() => Runner.Find("PageBg_2"));
        // GetLevelPage takes level numbers from 1: levels 1 to 6 are on page 0, 7 to 12 on page 1.
        Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { maker.GetLevelPage(1), maker.GetLevelPage(6), maker.GetLevelPage(7), maker.GetLevelPage(12) });
    }

    [Fact]
    public void PagesClampAndOnlyAFastDragTurnsOne()
    {
        // A 40-unit drag is too short to turn, while the 100-unit drag above does turn.
        Run.Example("SceneSelect", "wait:1", "tap", "drag:List=-40,0");
        Assert.Equal(0, List().nowPage);
        // Dragging right on page 0 is clamped at the first page.
        Run.Example("SceneSelect", "wait:1", "tap", "drag:List=100,0");
        Assert.Equal(0, List().nowPage);
        // Two long drags still stop at page 1, the last one.
        Run.Example("SceneSelect", "wait:1", "tap", "drag:List=-700,0", "drag:List=-700,0");
        Assert.Equal(1, List().nowPage);
        Run.Example("SceneSelect", "wait:1", "tap", "drag:List=-700,0", "wait:2", "press:List", "drag:List=100,0", "release:List");
        Assert.Equal(0, List().nowPage);

        // Stepping back from page 0 keeps the page and leaves the up button lit.
        string o = Run.Example("SceneSelect", "wait:1", "tap", "call:List.PageStep=-1");
        Assert.Contains("Up sprite=level select_up\n", o);
        Assert.Equal(0, List().nowPage);
    }

    [Fact]
    public void TipWaitsASecondBeforeATapClosesIt()
    {
        // At 0.5 s the tap is ignored, so time stays frozen.
        Assert.Contains("timeScale 0)\n", Run.Example("SceneSelect", "wait:0.5", "tap"));
        Assert.Contains("Tip text=", Run.Example("SceneSelect", "wait:1"));
        string o = Run.Example("SceneSelect", "wait:1", "tap");
        Assert.DoesNotContain("Tip text=", o);
        Assert.Contains("timeScale 1)", o);
    }

    [Fact]
    public void SmallBehaviours()
    {
        // A held button grows to 1.1; Paint2's ChangeState(true) switches it to the on sprite.
        string o = Run.Example("Garage", "press:ShopButton", "wait:0.5", "call:Paint2.ChangeState=true");
        Assert.Contains("ShopButton sprite=ShopButton scale=(1.10, 1.10, 1.10)", o);
        Assert.Contains("Paint2 sprite=paint_on", o);
        Assert.Contains("GarageButton sprite=GarageButton scale=(0.00, 0.00, 0.00)", o);

        // Releasing before the click returns the button to its normal scale; the click loads Shop
        // and keeps Garage as the last scene.
        o = Run.Example("Garage", "press:ShopButton", "release:ShopButton", "wait:0.5", "show", "click:ShopButton", "wait:0.1");
        Assert.Contains("== scene Shop", o);
        Assert.Contains("ShopButton sprite=ShopButton\n", o);
        Assert.Equal("Garage", ChangeScene.lastSceneName);

        // The home button's scene change lands between 1.9 and 2 seconds after the click.
        Assert.Contains("== scene SceneSelect", Run.Example("SceneSelect", "wait:1", "tap", "click:HomeButton", "wait:1.9"));
        Assert.Contains("== scene Cover", Run.Example("SceneSelect", "wait:1", "tap", "click:HomeButton", "wait:2"));
        Assert.Equal("SceneSelect", ChangeScene.lastSceneName);

        // Initialising the first level tile loads the level scene "1".
        Run.Example("SceneSelect", "call:Level_0.Init", "wait:0.1");
        Assert.Equal("1", Application.loadedLevelName);
    }
}
