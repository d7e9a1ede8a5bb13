/*
 * Shop panel that pays coinCount coins for each watched reward ad and limits how often ads can be
 * watched. Start and Update pick one of three named UITween panels, WatchAd, NoAdToWatch or Wait,
 * from ad readiness and a wait deadline kept in PlayerPrefs. After every completed ad the deadline
 * is set 600 seconds ahead, and the third ad starts the wait. Update counts down the remaining
 * minutes and restores the panels when the deadline passes.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 商店用觀看廣告
/// </summary>
public class ShopWacthAd : SDKComponent
{
    public int coinCount = 1000;
    public bool nowAdState = false;
    public bool wait;
    /// <summary>
    /// Deadline in seconds since DateTime.MinValue, read from the LastReTime preference.
    /// </summary>
    public double lastTime;
    public Text text;
    // Use this for initialization
    void Start()
    {

        nowAdState = SDKManager.Instance().IsRewardAdReady();
        // CanWatch defaults to 1, so a first run starts without waiting.
        if (PlayerPrefs.GetInt("CanWatch", 1) == 1)//可觀看
        {
            if (nowAdState)//有廣告
            {
                UITween.SetTweenTarget("WatchAd");
                UITween.SetTweenHide("NoAdToWatch");
                UITween.SetTweenHide("Wait");

            }
            else//沒廣告
            {
                UITween.SetTweenHide("WatchAd");
                UITween.SetTweenTarget("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
        }
        else//等待10分鐘
        {
            lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
            wait = true;
            UITween.SetTweenHide("WatchAd");
            UITween.SetTweenHide("NoAdToWatch");
            UITween.SetTweenTarget("Wait");
        }


    }

    void Update()
    {
        // Polled only while no ad is known to be ready; once true, it stays true until
        // OnRewardAdCompleted clears it.
        if (nowAdState == false)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                nowAdState = true;
                if (!wait)
                {
                    UITween.SetTweenTarget("WatchAd");
                    UITween.SetTweenHide("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
            }

        }
        if (wait)//若在等待
        {
            // Seconds counted from DateTime.MinValue, so the count runs on across a new year.
            double nowTime = (System.DateTime.Now - System.DateTime.MinValue).TotalSeconds;
            float totalSeconds = (float)(lastTime - nowTime);
            // Rounds up: with 125 seconds left, Ceil(2.08) shows 3 minutes.
            int remainMinutes = (int)Mathf.Ceil(totalSeconds / 60);
            text.text = string.Empty + remainMinutes;
            if (totalSeconds <= 0)
            {
                wait = false;
                PlayerPrefs.SetInt("CanWatch", 1);
                if (nowAdState)//有廣告
                {
                    UITween.SetTweenTarget("WatchAd");
                    UITween.SetTweenHide("NoAdToWatch");
                    UITween.SetTweenHide("Wait");

                }
                else//沒廣告
                {
                    UITween.SetTweenHide("WatchAd");
                    UITween.SetTweenTarget("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
            }
        }
    }
    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    /// <summary>
    /// SDKManager中隨機廣告觸發事件
    /// 將事件繼續轉發 
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        GoogleAnalyticsV4.instance.LogEvent(
                 "Watch Free Coin Ad",
                 "Coin Count :" + coinCount.ToString() + " --> Time : " + Time.time,
                 "money",
                 0);

        Debug.Log(gameObject.name + "OnAdCompleted -> Add Coin Count :" + coinCount);

        ChangeCoin(coinCount);

        // The deadline is now plus 600 seconds; it is stored as text and parsed back into lastTime
        // below.
        PlayerPrefs.SetString("LastReTime",(System.DateTime.Now - System.DateTime.MinValue).TotalSeconds+600+"");
        PlayerPrefs.SetInt("CanWatchTimes", PlayerPrefs.GetInt("CanWatchTimes",0)+1);
        // On the third completed ad the counter resets and CanWatch is cleared, so Start on a
        // later visit also enters the wait.
        if (PlayerPrefs.GetInt("CanWatchTimes", 0) >= 3)
        {
            PlayerPrefs.SetInt("CanWatch",0);
            PlayerPrefs.SetInt("CanWatchTimes", 0);
            wait = true;
        }
        else
        {
            wait = false;
        }
        nowAdState = false;


        lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
        // Wait is shown even when wait is false; Update then switches back to WatchAd once an ad
        // becomes ready.
        UITween.SetTweenHide("WatchAd");
        UITween.SetTweenHide("NoAdToWatch");
        UITween.SetTweenTarget("Wait");
    }
    public void ChangeCoin(int count)
    {
        Main.Sington().GetUserData().money += count;
    }
}
