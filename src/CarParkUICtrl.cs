/*
 * Drives the level's HUD and result panels. Whenever a CarParkGameRule exists, Update rewrites the
 * timer text every frame from its time. The win panel is filled through SetWinInfo and
 * SetGoodInfo, the Open methods switch panels on, and ClosePause is the only method that switches
 * a panel off.
 */
using UnityEngine;
using UnityEngine.UI;

// 关卡界面
public class CarParkUICtrl : MonoBehaviour
{
    public Text bestTime, timeText, infoText, missionInfoText, rewardText;
    // 胜利面板: 星星奖励, 时间奖励, 乘客奖励, 总数
    public Text starMoney, starInfo, timeMoney, timeInfo, goodMoney, goodInfo, totalMoney;
    public TwoStateButton[] cameraButtons;
    public GameObject enginMask, pause, win, fail;
    public Image startImage;
    public Sprite startOn, startOff;
    public Button onBusButton, offBusButton, startBusButton, skipWalkingAnimationButton, skipSchoolAnimationButton;

    void Update()
    {
        if (CarParkGameRule.single != null)
        {
            timeText.text = GetTimeString(CarParkGameRule.single.time);
        }
    }

    public string GetTimeString(float time)
    {
        // Negative time clamps to 0 and fractions are dropped, so 125.7 gives 02:05; minutes are
        // not capped, so 6000 gives 100:00.
        int s = (int)Mathf.Max(0, time);
        return (s / 60).ToString("00") + ":" + (s % 60).ToString("00");
    }

    public void SetWinInfo(int starBonus, int timeBonus, string starText, string timeText, int peopleBonus)
    {
        starMoney.text = starBonus.ToString();
        starInfo.text = starText;
        timeMoney.text = timeBonus.ToString();
        timeInfo.text = timeText;
        // peopleBonus counts only in the total; goodMoney is written separately by SetGoodInfo.
        totalMoney.text = (starBonus + timeBonus + peopleBonus).ToString();
    }

    public void SetGoodInfo(int money, string info)
    {
        goodMoney.text = money.ToString();
        goodInfo.text = info;
    }

    public void OpenPause()
    {
        pause.SetActive(true);
    }

    public void ClosePause()
    {
        pause.SetActive(false);
    }

    public void OpenWin()
    {
        win.SetActive(true);
    }

    public void OpenFail()
    {
        fail.SetActive(true);
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        infoText.gameObject.SetActive(true);
    }

    public void ShowMissionInfo(string info, bool show)
    {
        missionInfoText.text = info;
        missionInfoText.gameObject.SetActive(show);
    }

    public void ShowReward(int money)
    {
        // Money is added on every call, so showing the same reward twice pays twice.
        Main.Sington().GetUserData().money += money;
        rewardText.text = "+" + money;
        rewardText.gameObject.SetActive(true);
    }

    // 自由模式检查点礼物
    public void ShowGitfReward(int count, int itemType)
    {
        // The reward is count times freeModeCheckPointReward, so 3 × 50 pays 150.
        ShowReward(count * Main.Sington().GetUserData().freeModeCheckPointReward);
    }
}
