/*
 * Cycles a timed special offer between a hidden waiting phase and a visible showing phase, keeping
 * both deadlines and the current phase in PlayerPrefs so the cycle carries over between launches.
 * Each frame Update reads SpecialOfferShowFlag: while it is 0 it counts down to the stored opening
 * time and then sets it to 1; while it is 1 it shows the offer, counts down to the stored closing
 * time, then resets it to 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferTime : MonoBehaviour
{
    public Text remainTime;

    public Text remainTime2;

    public Text remainShowTime;

    public GameObject special;

    private string lastRemainTime = "lastRemainTime";

    private double _lastRemainTime;

    private string futureTime_30min = "futureTime_30min";

    private double futureTime_24Hour;

    public float waitTime = 3600f;

    public float showTime = 1800f;

    private string SpecialOfferShowFlag = "SpecialOfferShowFlag";

    void Start()
    {
        special.GetComponent<UITween>().SetHide();
        hideSpecialOffer();

        if (PlayerPrefs.GetInt("fristStart_SpecialOffer",0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_SpecialOffer",1);
            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
            // Times are seconds counted from DateTime.MinValue, so they run on across a new year.
            // With waitTime 3600 the offer opens an hour after the first launch.
            PlayerPrefs.SetString(lastRemainTime,((DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min,((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
        }

        // Cached copy of the next opening time; Update rewrites the stored value and this cache
        // together.
        _lastRemainTime = Double.Parse(PlayerPrefs.GetString(lastRemainTime));
    }

    void Update()
    {
        if (CanUpdateTime())
        {
            hideSpecialOffer();

            // Seconds left until the offer opens, negative once that moment has passed.
            float lasttime = (float) (_lastRemainTime - (DateTime.Now - DateTime.MinValue).TotalSeconds);
            if (remainShowTime != null)
            {
                 SetTime(remainShowTime, lasttime);
                }

            // The next opening is set a full show plus wait from now, so with the defaults it lies
            // 5400 s ahead and the offer stays hidden for 3600 s after its 1800 s window ends.
            if (lasttime <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);
                PlayerPrefs.SetString(lastRemainTime,((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = Double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min,((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
            }
         
        }
        else
        {
            // show special offer and count down its remaining show time
            showSpecialOffer();
            // Read back from PlayerPrefs every frame; the hidden branch stored this deadline when
            // it set the flag.
            float remainSeconds = (float)(Double.Parse(PlayerPrefs.GetString(futureTime_30min)) - (DateTime.Now - DateTime.MinValue).TotalSeconds);

            SetTime(remainTime, remainSeconds);
            SetTime(remainTime2, remainSeconds);

            // Clearing the flag sends Update back to the hidden branch, which waits out the rest
            // of the period already held in _lastRemainTime.
            if (remainSeconds <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }
        }
    }

    public void OnShow()
    {
        special.GetComponent<UITween>().ShowAllThisName();
    }

    public void OnClose()
    {
        special.GetComponent<UITween>().HideAllThisName();
    }

    /// <summary>
    /// True during the hidden phase; a flag that was never stored reads as 0.
    /// </summary>
    public bool CanUpdateTime()
    {
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1)
        {
            return false;
        }
        return true;
    }

    public void showSpecialOffer()
    {
        // Visibility is switched by scale rather than by deactivating the object, so Update keeps
        // running while the offer is hidden.
        if (this.transform.localScale != Vector3.one)
        {
            this.transform.localScale = Vector3.one;
        }
    }

    public void hideSpecialOffer()
    {
        // The scale check makes OnClose run once on the change to hidden, not on every hidden
        // frame.
        if (this.transform.localScale != Vector3.zero)
        {
            this.transform.localScale = Vector3.zero;
            this.OnClose();
        }
    }

    public void SetTime(Text text, float time)
    {
        // Under an hour shows mm:ss, e.g. 125.7 s gives 02:05.
        if (time < 3600)
        {
            int minutes = (int) (time / 60);

            int seconds = (int) (time - minutes * 60);
            text.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
        
            // TimeSpan.Hours drops whole days, so 90000 s shows 01:00:00.
            TimeSpan t = TimeSpan.FromSeconds(time);

            string answer = string.Format("{0:D2}:{1:D2}:{2:D2}", 
                    t.Hours, 
                    t.Minutes, 
                    t.Seconds);

            text.text = answer;

        }
    }
}
