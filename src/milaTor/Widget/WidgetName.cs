/*
 * Names of the UI panels, numbered 0 to 19 in declaration order, with TopBar first.
 */
namespace milaTor.Widget
{
    public enum WidgetName
    {
        TopBar = 0,
        ShopPanle = 1,
        SettingPanel = 2,
        DailyPanel = 3,
        LevelSelectPanel = 4,
        FirstPuechasePanel = 5,
        FirstPuechaseTipPanel = 6,
        StuntPanel = 7,
        SubmitPanel = 8,
        HighScorePanel = 9,
        GeneraLeaderBoardPanel = 10,
        ModesSelectPanel = 11,
        DialogPanel = 12,
        AchievementPanel = 13,
        ScenePanel = 14,
        SpinPrizeWheelPanel = 15,
        OutletsPanel = 16,
        OutletsTipPanel = 17,
        RemoveAdTipPanel = 18,
        RemveAdPanel = 19,
    }
}
