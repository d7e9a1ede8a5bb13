/*
 * Counter label that animates toward a new value. FreashCoins compares the target with the last
 * known value. If it changed, the Text counts up or down to it over one second and the GetReward
 * sound plays through MasterAudio. OnEnable starts the virtual DoUpdate coroutine and OnDisable
 * stops it. moneyShow overrides DoUpdate to poll the user's money every half second, waiting in
 * real time when TimeManager.scale is 0. FreshFlag blocks new counts while one runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class NumberShowWithAnim : MonoBehaviour
{
    public Text text;

    int money = 232;
    bool firstEnter = true;
    bool FreshFlag = true;

    IEnumerator updateRoutine;



    // Use this for initialization
    void Start()
    {
    }




    public virtual void OnEnable()
    {
        StartUpdate();
    }

    public virtual void OnDisable()
    {
        StopUpdate();
        //隐藏时动画协程也被停止: 记下已显示的数字, 再次显示时从这里接着走
        FreshFlag = true;
        money = int.Parse(text.text);
    }




    #region do update

    void SetText(string str)
    {
        if (text != null)
        {
            text.text = str;
        }
        else
        {
            GetComponent<Text>().text = str;
        }
    }

    /// <summary>
    /// The wait loops on Time.realtimeSinceStartup, so it ignores timeScale; it has to be run
    /// through StartCoroutine, as moneyShow does.
    /// </summary>
    public static class CoroutineUtil
    {
        // 不用使用new    yield return CoroutineUtil.WaitForRealSeconds (3000.0f);
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }

    public void StartUpdate()
    {
        updateRoutine = DoUpdate();
        StartCoroutine(updateRoutine);
    }

    public void StopUpdate()
    {
        if (updateRoutine != null)
            StopCoroutine(updateRoutine);
    }

    public virtual IEnumerator DoUpdate()
    {
        yield return null;
    }

    #endregion






    public void FreashCoins(int targetNumber)
    {
        if (!FreshFlag)
            return;
        // The first call only shows the value, so the label does not count up from its initial
        // number.
        if (firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;
        }

        if (targetNumber != money)
        {
            FreshFlag = false;
            money = targetNumber;
            // Counts from what is on screen rather than from money, so a count cut short by
            // disabling resumes from the shown number.
            int _from = int.Parse(text.text);
            StartCoroutine(DoAnim(text, _from, targetNumber, 1, () => { FreshFlag = true; }));

            MasterAudio.PlaySound("GetReward");

        }
    }


    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0f;

        while (timer <= time)
        {
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }

            // Linear interpolation truncated to int: from 100 to 200 over 1 s, timer 0.25 shows
            // 125. The last loop frame can pass the target slightly, which the write after the
            // loop corrects.
            numberText.text = ((int) (from + (timer/time)*(to - from))).ToString();
            yield return null;
        }

        numberText.text = to.ToString();

        if (callback != null) callback();
    }
}

public class moneyShow : NumberShowWithAnim
{
    public enum moneyType
    {
        money
    }

    public moneyType _moneyType;

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override IEnumerator DoUpdate()
    {
        // Shows the current money at once, then polls every 0.5 s; FreashCoins ignores polls while
        // a count is running.
        FreashCoins(Main.Sington().GetUserData().money);
        while (true)
        {
            // Uses a real-time wait in this case, since WaitForSeconds is scaled by
            // Time.timeScale.
            if (TimeManager.scale == 0)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
            FreashCoins(Main.Sington().GetUserData().money);
        }
    }
}
