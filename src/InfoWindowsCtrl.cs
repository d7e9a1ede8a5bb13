/*
 * Shows one modal dialog at a time for confirmations, coin purchases and reward-ad offers. The
 * static Add methods destroy the dialog the static field still holds, instantiate a prefab from
 * Resources, parent it under the floating window and store a target object plus method names.
 * Button handlers call those names on the target through SendMessage. While useUpdate is set,
 * Update keeps the ad button in step with whether a reward ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InfoWindowsCtrl : SDKComponent
{
    /// <summary>
    /// The dialog most recently created by an Add method; Unity's overloaded null check treats a
    /// destroyed dialog as null, so one already closed is not destroyed again.
    /// </summary>
    static InfoWindowsCtrl sington;
    public Text info;  
    public Text moneyInfo;  
    public  Transform body;  
    public UITween bgImage;
    /// <summary>
    /// Receives every callback; messFunction, noFunction, watchadFunction and backcall hold method
    /// names sent to it through SendMessage.
    /// </summary>
    public  GameObject messTarget;  
    public  string messFunction; 
    public  string noFunction; 
    public GameObject ok;  
    public  GameObject yes;  
    public  GameObject no;  
    public  GameObject closeButton;  
    public GameObject buyOBJ;
    public  GameObject watchOBJ;
    /// <summary>
    /// When set, PlayButton2 reveals only the ok button; otherwise it reveals buy, watch, yes and
    /// no.
    /// </summary>
    public  bool istip;

    public  Text itembuyText; 
    public  Image buttonimage;  
    public  Sprite noad;  
    public  Sprite havead;  
    public  Sprite haveoil;
    public string watchadFunction;  
    public string backcall;  
    public bool isSingleButton;
    public static string notEnoughtMoney = "Not enough coins!\nDo you want to get some coins?";
    public static string notAdCheckInternet = "No Ad Available!\n PLEASE CHECK YOUR INTERNET CONNECTION";
    public static string schoolBusModeWillComeSoon = "School Bus Mode will come soon";
    public static string comingSoon = "Coming Soon";

    public void OnYes()
    {

        messTarget.SendMessage(messFunction);
        Destroy(gameObject);
    }

    /// <summary>
    /// Unlike OnYes, the dialog stays open after the buy message is sent.
    /// </summary>
    public void OnBuy()
    {
        messTarget.SendMessage(messFunction);
    }

    public  void OnNo()
    {
        // The no callback is optional; the dialog is destroyed even when it is skipped.
        if (noFunction != string.Empty && messTarget != null)
        {
            messTarget.SendMessage(noFunction);
        }
        Destroy(gameObject);
    }

    public void PlayButton()
    {

        info.GetComponent<UITween>().Show();
    }

    public  void PlayButton2()
    {

        if (istip)
        {
            ok.GetComponent<UITween>().Show();
        }
        else
        {
            buyOBJ.GetComponent<UITween>().Show();
            watchOBJ.GetComponent<UITween>().Show();
            yes.GetComponent<UITween>().Show();
            no.GetComponent<UITween>().Show();
        }
    }
    public bool useUpdate = true;
    /// <summary>
    /// Runs every frame, so the buttons follow ad availability while the dialog is open; a
    /// single-button dialog shows watch when an ad is ready and buy otherwise, each moved onto the
    /// ok button's anchored position.
    /// </summary>
    void Update()
    {
        if (useUpdate)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                if (isSingleButton)
                {
                    watchOBJ.SetActive(true);
                    buttonimage.sprite = haveoil;
                    buyOBJ.SetActive(false);
                    watchOBJ.GetComponent<RectTransform>().anchoredPosition = ok.GetComponent<RectTransform>().anchoredPosition;
                }
                else
                {
                    buttonimage.sprite = havead;
                }
            }
            else
            {
                if (isSingleButton)
                {
                    buttonimage.sprite = noad;
                    buyOBJ.SetActive(true);
                    watchOBJ.SetActive(false);
                    buyOBJ.GetComponent<RectTransform>().anchoredPosition = ok.GetComponent<RectTransform>().anchoredPosition;
                }
                else
                {
                    buttonimage.sprite = noad;
                }
            }
        }

    }
    /// <summary>
    /// Does nothing when no watch callback is set. Without a ready ad it opens the no-ad dialog,
    /// which replaces this one as the current dialog, and Close then still sends backcall and
    /// destroys this object.
    /// </summary>
    public  void OnWatchAd()
    {
        if (watchadFunction != string.Empty)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                SDKManager.Instance().WatchRewardAd( this);
            }
            else
            {
                InfoWindowsCtrl.AddNoAd(gameObject,string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Close();
            }
        }
    }
    /// <summary>
    /// Override of the base callback: sends the reward method to the target, then Close sends
    /// backcall and removes the dialog.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        Debug.Log("看广告成功执行事件：" + watchadFunction);
        messTarget.SendMessage(watchadFunction);
        Close();
    }
    public void Close()
    {
        if (backcall != string.Empty)
        {
            messTarget.SendMessage(backcall);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Builds a plain confirmation dialog; isTip chooses the ok-only layout for PlayButton2, both
    /// reward buttons start hidden, and an empty iteminfo leaves the prefab's money text as it is.
    /// </summary>
    public  static void AddInfo(GameObject target,string info,string yesFunction = "",bool isTip = false,string nofunction = "",string iteminfo = "")
    {

        if(sington != null)
        {
            Destroy(sington.gameObject);
        }

        sington = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.ok.GetComponent<UITween>().SetShow();
        sington.yes.GetComponent<UITween>().SetShow();
        sington.no.GetComponent<UITween>().SetShow();
        sington.watchOBJ.SetActive(false);
        sington.buyOBJ.SetActive(false);
        sington.bgImage.Show();
        // Assigning parent keeps the world transform, so scale and anchored position are reset
        // afterwards relative to the new parent.
        sington.transform.parent = FinalPosition.GetFWindow();
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        sington.istip = isTip;
        sington.closeButton.gameObject.SetActive(false);
        if(iteminfo != string.Empty)
        {
            sington.moneyInfo.text = iteminfo;
        }

    }

    /// <summary>
    /// Builds the buy-or-watch offer: buyFunction becomes the message OnBuy sends, and yes, no and
    /// ok are hidden, leaving the buy and watch buttons.
    /// </summary>
    public static void AddWatchADInfo(GameObject target, string info, string itemtext = "", string buyFunction = "", string watchadFunction = "", string backcall = "")
    {

        if (sington != null)
        {
            Destroy(sington.gameObject);
        }

        sington = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.buyOBJ.GetComponent<UITween>().SetShow();
        sington.watchOBJ.GetComponent<UITween>().SetShow();
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;

        sington.itembuyText.text = itemtext;
        sington.messTarget = target;
        sington.messFunction = buyFunction;
        sington.watchadFunction = watchadFunction;
        sington.backcall = backcall;

        sington.yes.SetActive(false);
        sington.no.SetActive(false);
        sington.ok.SetActive(false);
        sington.bgImage.Show();

    }
    /// <summary>
    /// Replaces the current dialog with the DialogNoAd prefab, placed under the floating window at
    /// scale one and anchored position zero.
    /// </summary>
    public static void AddNoAd(GameObject target,string info, string itemtext = "", string buyFunction = "", string watchadFunction = "", string backcall = "")
    {

        if (sington != null)
        {
            Destroy(sington.gameObject);
        }

        sington = ((GameObject)GameObject.Instantiate(Resources.Load("DialogNoAd"))).GetComponent<InfoWindowsCtrl>();
        sington.transform.parent = FinalPosition.GetFWindow();
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

    }


    /// <summary>
    /// Picks the helpful-tip or plain remove prefab and returns the new dialog so the caller can
    /// set further fields; buyFunction becomes the message OnYes and OnBuy send.
    /// </summary>
    public static InfoWindowsCtrl AddRemovePanel(GameObject target, string buyFunction = ""
        ,bool isHelpFulTip = false
        )
    {

        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        if (isHelpFulTip)
        {
            sington = ((GameObject)GameObject.Instantiate(Resources.Load("DialogRemovehelpful"))).GetComponent<InfoWindowsCtrl>();
        }
        else
        {
            sington = ((GameObject)GameObject.Instantiate(Resources.Load("DialogRemove"))).GetComponent<InfoWindowsCtrl>();
        }
        Debug.Log("is help tip" + isHelpFulTip);
        sington.transform.parent = FinalPosition.GetFWindow();
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        sington.messTarget = target;
        sington.messFunction = buyFunction;
        return sington;

    }

}
