/*
 * Runs one driving session for the player's bus: it sets up either a story level or the open free
 * mode, spawns the car, and drives the clock, win, fail and reward screens. Awake picks the mode
 * and the level number. Start then loads the level prefab, fills the mission lists, spawns the bus
 * and aims the camera. Update moves the shared clock field `time`, counting down in story levels
 * and up in free mode, and raises time-out failure. Notifications and UI button handlers take away
 * or hand back control through the `CarControl` property. Most of them also freeze or slow the
 * game through `TimeManager.scale`, and they end in ShowFail or ShowWinUI, which pay out money and
 * open the result screens.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DarkTonic.MasterAudio;
using GameDataEditor;
using System;
using System.Collections;
using System.Collections.Generic;
using CnControls;
using LPHintInfo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// 游戏总规则
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    /// <summary>
    /// Money per counted passenger, multiplied by the bus's total mission people count when a story
    /// level is won; with 8 people and the default 100 that adds 800.
    /// </summary>
    public int peopleRewardOnePeople = 100;
    public TruckUi truckUI;
    public SmoothFollow followCamera;
    public InGameMission ingameMission;
    public MissionArrow arrow;
    public bool arrowLookOther;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    /// <summary>
    /// Session clock in seconds: story levels count it down from the level data's Time, and
    /// reaching 0 fails the level; free mode starts it at 1 and counts it up.
    /// </summary>
    public float time = 100;
    public float hp = 3;
    public int level = 1;
    public bool enableCloseByRadioButton = true;
    public string firstCameraViewName = "FristCamera";
    public string nosSoundEffect = "";
    /// <summary>
    /// Only the story-level branch of Update and the editor-level branch read this flag; SetMode
    /// and Start decide its value.
    /// </summary>
    public bool decreaseTime = true;

    /// <summary>
    /// Filled in Start from the loaded level prefab's children; any values set in the Inspector are
    /// cleared first.
    /// </summary>
    public List<GetOnBusNode> getOnMissionList = new List<GetOnBusNode>();
    public List<GetOffBusNode> getOffMissionList = new List<GetOffBusNode>();
    public List<GetOnAndOffBusNode> getOnAndOffMissionList = new List<GetOnAndOffBusNode>();
    public BusRoadInfo busRoadInfo;

    /// <summary>
    /// Cached on first use in Update when free mode's empty-oil rule has to stop the car.
    /// </summary>
    public Rigidbody userCarRigidbody;

    /// <summary>
    /// True only when the follow camera exists and its current view is named like
    /// firstCameraViewName.
    /// </summary>
    public bool IsInFirstView
    {
        get
        {
            if (followCamera != null && firstCameraViewName == followCamera.nowFollowData.name)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Height added to every spawn position so the car is placed above the ground rather than
    /// inside it.
    /// </summary>
    public float carInitUpOffset = 3;
    /// <summary>
    /// When set, free mode pins the car's velocity to zero every frame while the user's oil is 0 or
    /// below.
    /// </summary>
    public bool forceToZeroSpeedWithEmptyOil = true;

    public int freeModeMissionReward = 1000;
    public int checkPointReward = 1000;
    /// <summary>
    /// Name of the camera last picked through a camera button in ChangeCameraByName.
    /// </summary>
    [HideInInspector]public string nowCameraName;

    public CarParkUICtrl uiCtrl;

    /// <summary>
    /// Index into cameraList for the view used by the cycle button; it is also stored under the
    /// "NowCamera" preference key so ResetCamera can return to it.
    /// </summary>
    public int nowCameraIndex;

    public bool loadExcelData;

    public bool isFail;
    public bool isWin;

    /// <summary>
    /// Number of objects tagged "MissionPoint" found when Start runs.
    /// </summary>
    public int missionCount;

    public UnityEngine.GameObject finalPoint;

    public bool EditorLevel = false;

    public string[] MusicList;

    public string[] MusicList_FreeMode;

    /// <summary>
    /// Position in the current music list; -1 means the playlist was stopped after running past
    /// either end.
    /// </summary>
    public int nowMuiscIndex;

    int nowGoods;

    /// <summary>
    /// Star thresholds copied from the level data by DetactTime; the remaining time must stay above
    /// them to keep each star.
    /// </summary>
    float s1Time;
    float s2Time;
    float s3Time;

    /// <summary>
    /// Names of the views the cycle button steps through; Start always opens the first entry.
    /// </summary>
    public string[] cameraList;

    /// <summary>
    /// Reward recomputed at the end of a story win: remaining whole seconds times exmoney, plus the
    /// passenger reward; SuccessGetAdditionRewoard pays it a second time.
    /// </summary>
    int bonusReward = 1000;

    /// <summary>
    /// Static reference set in Awake, so it points to whichever instance woke last.
    /// </summary>
    public static CarParkGameRule single;

    /// <summary>
    /// Optional start node found in the level prefab; when present it overrides the bus prefab's
    /// own spawn pose.
    /// </summary>
    public SetCarPositionNode carStartPosition;

    /// <summary>
    /// Full-screen cover that Awake fades out over 5 seconds when the scene opens.
    /// </summary>
    public Image blackPanel;

    public Text levelText;

    #region 自由模式添加属性

    public GameObject freeModeShow;
    public GameObject proModeShow;

    /// <summary>
    /// Set by SetMode in Awake from ModeInfo and read throughout Start, Update and the result flow.
    /// </summary>
    public bool isFreeMode;

    public EasyTrafficSystem trafficSystem;

    public GameObject freeModeUnLockTip;

    /// <summary>
    /// Shows the free-mode unlock hint only while free mode is unlocked but has not been entered
    /// yet.
    /// </summary>
    public void FreshTip()
    {
        if (ModeInfo.GetSington().UnlockFreeMode() && !ModeInfo.GetSington().HasEnterFreeMode())
        {
            freeModeUnLockTip.SetActive(true);
        }
        else
        {
            freeModeUnLockTip.SetActive(false);
        }
    }

    #endregion

    #region 校园模式关卡
    /// <summary>
    /// 关卡数据
    /// </summary>
    public EasyPrefabNode levelCreator;
    
    /// <summary>
    /// 自由模式下的checkpoint
    /// </summary>
    private FreeModeCheckPointManager checkPointManager;

    #endregion
   
    // Use this for initialization
    void Awake()
    {
        // The level number shown here and copied into `level` is the user's current level, so
        // later code that reads `level` refers to the same entry as nowlevel.
        levelText.text = "Level" + Main.Sington().GetUserData().nowlevel;
        Debug.Log("levelText" + levelText);
        level = Main.Sington().GetUserData().nowlevel;
        // Set before Start so other objects can reach this rule through the static field from
        // their own Start.
        single = this;
        
        // 进入游戏关卡场景就展示一个广告
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
        }

        // Must run before Start, because Start branches on isFreeMode.
        SetMode();

        // 弹出黑屏瞬间消失的动画
        blackPanel.gameObject.SetActive(true);
        // The fade takes 5 seconds; its completion callback deactivates the panel so it stops
        // covering the UI.
        blackPanel.GetComponent<CanvasGroup>().DOFade(0,5.0f).OnComplete(BlackPanelChangeOver);
    }

    /// <summary>
    /// 黑框消失动画播放完毕
    /// </summary>
    public void BlackPanelChangeOver()
    {
        blackPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows an interstitial in free mode, and in story mode only from level 4 on: level 3 shows
    /// nothing, level 4 or 9 shows one.
    /// </summary>
    void ShowAD()
    {
        if (level == 4)
        {
            if (!ModeInfo.GetSington().IsInFreeMode())
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
        }

        if (level >= 5)
        {
            if (!ModeInfo.GetSington().IsInFreeMode())
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
        }

        if (ModeInfo.GetSington().IsInFreeMode())
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
    }
   

    /// <summary>
    /// Switches the mode-specific UI roots and sets the clock direction; the level label is only
    /// visible outside free mode.
    /// </summary>
    public void SetMode()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            isFreeMode = true;
            freeModeShow.SetActive(true);
            proModeShow.SetActive(false);
            decreaseTime = false;
        }
        else
        {
            isFreeMode = false;
            freeModeShow.SetActive(false);
            proModeShow.SetActive(true);
            decreaseTime = true;
        }
        levelText.gameObject.SetActive(!isFreeMode);
    }
    
    // Use this for initialization
    void Start()
    {
        // All action buttons start hidden; the notification handlers and the bus-stop flow show
        // them later.
        ToggleSkipButton(false);
        TogglOnBusButton(false);
        TogglOffBusButton(false);
        TogglStartBusButton(false);
        ToggleSkipAnimationButton(false);
        // The observer is registered by name; this class has methods named MissionComplete,
        // TriggerCheckPoint, OnBusUIShow and OffBusUIShow that match these names.
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBusUIShow");
        NotificationCenter.DefaultCenter.AddObserver(this, "OffBusUIShow");

        // Story path: copy mission data, load the level prefab and spawn the bus at the designer's
        // start node.
        if (isFreeMode == false)
        {
            // 拷贝关卡数据
            ingameMission.InitData(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel));

            // EditorLevel marks a scene that already contains its level, so nothing is loaded and
            // the clock starts at 1.
            if (EditorLevel == false)
            {
                //表格配置加载 如果在场景中配置 这里无效
                Debug.Log(Main.Sington().GetUserData().nowlevel);

                // The prefab comes from "SchoolLevel/" outside school bus mode and from "Level/"
                // inside it, followed by the level number, for example "Level/Level3".
                if (!ModeInfo.GetSington().IsInSchoolBusMode())
                {
                    levelCreator = ((GameObject) Instantiate(Resources.Load("SchoolLevel/Level" + Main.Sington()
                               .GetUserData()
                               .nowlevel))).GetComponent<EasyPrefabNode>();
                }
                else
                {
                    levelCreator = ((GameObject) Instantiate(Resources.Load("Level/Level" + Main.Sington()
                               .GetUserData()
                               .nowlevel))).GetComponent<EasyPrefabNode>();
                }

                // AutoCreat is turned off before the explicit LoadAsset call so that the level
                // content is created only through this call.
                levelCreator.AutoCreat = false;
                levelCreator.LoadAsset();
                // The countdown starts at the level's configured Time.
                time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).Time;
            }
            else //编辑器模式
            {
                time = 1;
            }

            // Every list is cleared before refilling, so running this again does not duplicate
            // nodes.
            if (levelCreator != null)
            {
                getOnMissionList.Clear();
                getOnMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnBusNode>());

                getOffMissionList.Clear();
                getOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOffBusNode>());

                getOnAndOffMissionList.Clear();
                getOnAndOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnAndOffBusNode>());

                carStartPosition = levelCreator.GetComponentInChildren<SetCarPositionNode>();
            }

            #region 加载玩家的车

            // The bus prefab is chosen by the user's current car name under "Bus/".
            GameObject bus =
                Resources.Load<GameObject>("Bus/" + Main.Sington().GetUserData().nowcar);

            // Default spawn is the prefab's own stored pose, raised by carInitUpOffset.
            Vector3 position = bus.transform.position + Vector3.up * carInitUpOffset;

            Quaternion rotation = bus.transform.rotation;


            if (carStartPosition != null)
            {
                position = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
                rotation = carStartPosition.transform.rotation;
            }

            // Only this instance's controller and BusRoadInfo are kept; later win rewards read
            // busRoadInfo.totalMissionPeopleCount.
            GameObject userbus = Instantiate(bus, position, rotation);


            userCar = userbus.GetComponent<RCCCarControllerV2>();

            busRoadInfo = userCar.GetComponentInChildren<BusRoadInfo>();

            #endregion
        }
        else
        {
            // Free mode path: the clock counts up from 1 and never causes a time-out.
            time = 1;
            decreaseTime = false;
            //添加 自由模式下 CheckPointManager
            checkPointManager = ((GameObject) Instantiate(Resources.Load("Level/FreeModeCheckPointManager")))
                .GetComponent<FreeModeCheckPointManager>();

            // The checkpoint manager decides the default spawn point before the level prefab
            // exists.
            Transform spwanPoint = checkPointManager.GetTargetSpawnPoint();

            GameObject bus =
                Resources.Load<GameObject>("Bus/" + Main.Sington().GetUserData().nowcar);

            Vector3 position = spwanPoint.position + Vector3.up * carInitUpOffset;

            Quaternion rotation = spwanPoint.rotation;

            // Free mode always loads the same shared level prefab, whatever the current level
            // number is.
            levelCreator = ((GameObject) Instantiate(Resources.Load("Level/Level_FreeMode"))).GetComponent<EasyPrefabNode>();
            levelCreator.AutoCreat = false;
            levelCreator.LoadAsset();

            if (levelCreator != null)
            {
                getOnMissionList.Clear();
                getOnMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnBusNode>());

                getOffMissionList.Clear();
                getOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOffBusNode>());

                getOnAndOffMissionList.Clear();
                getOnAndOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnAndOffBusNode>());

                carStartPosition = levelCreator.GetComponentInChildren<SetCarPositionNode>();
            }


            //能否当前状态保存 一样的方案
            if (PlayerPrefs.GetInt("FristTimeFreeModeEnterGame", 0) == 0 ||
                ModeInfo.GetSington().oldCarPosition() == Vector3.zero)
            {
                // On the first free-mode entry, or when no car position was stored, the designer's
                // start node replaces the checkpoint spawn and is saved through ModeInfo.
                PlayerPrefs.SetInt("FristTimeFreeModeEnterGame", 1);

                // 如果关卡设计师配置了某个位置 设置汽车出生点
                if (carStartPosition != null)
                {
                    position = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
                    rotation = carStartPosition.transform.rotation;
                    //设置汽车出生点 存储
                    ModeInfo.GetSington().StoreCarPosition(position, rotation.eulerAngles);
                }
            }


            // Spawned with whatever pose the branches above settled on.
            GameObject userbus = Instantiate(bus, position, rotation);


            userCar = userbus.GetComponent<RCCCarControllerV2>();

            busRoadInfo = userCar.GetComponentInChildren<BusRoadInfo>();


            //需要等待物理刷新
            userbus.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            // Clears any motion the prefab's Rigidbody starts with, so the car does not drift at
            // spawn.
            userbus.GetComponent<Rigidbody>().velocity = Vector3.zero;

            // The car controller is re-enabled after 0.5 seconds of unscaled time.
            ToggleUserCarEnable(true, 0.5f);

            // The free-mode hint appears 2 seconds in and hides itself 4 seconds later.
            Invoke("ShowFreeModeTip", 2);
        }

        // Both modes join here; camera override components on the bus adjust the follow data
        // before the first view is chosen.
        followCamera.target = userCar.transform;
        var overrides = userCar.GetComponents<OverrideYiliCamera>();
        foreach (var overrideYiliCamera in overrides)
        {
            overrideYiliCamera.OverrideTargetData(followCamera);
        }

        // The guide arrow starts in main-target mode, shown green.
        ChangeToLookMain();

        nowCameraIndex = 0;

        // Saves the starting view index so ResetCamera can go back to it.
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);

        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);

        // Music starts half a second after scene start through Invoke, which depends on the game's
        // time scale.
        Invoke("PlayMusic", 0.5f);

        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;

        // Runs the star countdown on the HUD while the game is running.
        StartCoroutine(DetactTime());

        // The arrow target is refreshed once per second, starting 0.1 seconds in, and only outside
        // free mode.
        if (!ModeInfo.GetSington().IsInFreeMode())
            InvokeRepeating("FreashLookTarget", 0.1f, 1.0f);
        
        
        // Outside school bus and free mode the driver begins without control; ToggleEngine's start
        // sequence hands control back later.
        if (!ModeInfo.GetSington().IsInSchoolBusMode()&&!ModeInfo.GetSington().IsInFreeMode())
        {
            CarControl = false;
        }
    }

    /// <summary>
    /// Does nothing unless the bus has an engine smoke object; turning the engine off only hides
    /// the smoke.
    /// </summary>
    public void ToggleEngine(bool flag)
    {
        if (userCar.gameObject.GetComponent<CarMachineCtrl>().engineSmoke != null)
        {
            userCar.gameObject.GetComponent<CarMachineCtrl>().engineSmoke.gameObject.SetActive(flag);
            // Starting the engine runs a timed sequence on unscaled time: the ON sprite shows,
            // after 0.2 s the mask tween plays and the time scale returns to 1, and after a
            // further 0.5 s the mask hides, the button is removed and control is handed back.
            if (flag)
            {
                uiCtrl.startImage.sprite = uiCtrl.startOn;
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    uiCtrl.enginMask.gameObject.SetActive(true);
                    UITween.ShowTween("engineMask");
                    TimeManager.scale = 1;
                    DOVirtual.DelayedCall(0.5f, () =>
                    {
                        uiCtrl.enginMask.gameObject.SetActive(false);
                        uiCtrl.startImage.sprite = uiCtrl.startOff;
                        TogglStartBusButton(false);
                        CarControl = true;
                    }, true);
                }, true);
            }
        }
    }

    /// <summary>
    /// Hides itself 4 seconds later through Invoke.
    /// </summary>
    public void ShowFreeModeTip()
    {
        UITween.ShowTween("FreeModeTip");
        Invoke("HideFreeModeTip", 4f);
    }
    public void HideFreeModeTip()
    {
        UITween.HideTween("FreeModeTip");
    }

    public void StartTime()
    {

    }

    /// <summary>
    /// A positive delay applies the change on unscaled time through DOTween; zero or a negative
    /// delay applies it at once.
    /// </summary>
    public void ToggleUserCarEnable(bool flag, float delayTime = 0f)
    {
        if (delayTime > 0)
        {
            DOVirtual.DelayedCall(delayTime, () => { userCar.enabled = flag; }, true);
        }
        else
            userCar.enabled = flag;
    }

    void OnDestroy()
    {
    }


    #region UI Button's Event

    /// <summary>
    /// Moves the car back to the traffic system's stored position, raised by 3 units, and clears
    /// its speed and velocity so it does not keep moving.
    /// </summary>
    public void OnResetPosition()
    {
        var oldPosition = trafficSystem.oldCarPosition;
        // For a stored point (10, 0, 5) the car is placed at (10, 3, 5).
        Vector3 position = new Vector3(oldPosition.x, oldPosition.y + 3, oldPosition.z);
        userCar.transform.position = position;
        userCar.transform.eulerAngles = trafficSystem.oldCarAngle;
        userCar.speed = 0;
        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    /// <summary>
    /// Points the arrow at the nearest target, which GetNearestTarget chooses from the car's
    /// position and the arrowLookOther flag.
    /// </summary>
    void FreashLookTarget()
    {
        arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, arrowLookOther);

        // When the other-target search finds nothing, the arrow falls back to main mode, so the
        // next refresh looks for main targets again.
        if (arrowLookOther && arrow.lookTarget == null)
        {
            ChangeToLookMain();
        }
    }

    /// <summary>
    /// Red marks the arrow as pointing at other targets and green as pointing at main targets; the
    /// color is set together with the flag.
    /// </summary>
    public void ChangeToLookOther()
    {
        arrow.ChangeColor(Color.red);
        arrowLookOther = true;
    }

    public void ChangeToLookMain()
    {
        arrow.ChangeColor(Color.green);
        arrowLookOther = false;
    }

    /// <summary>
    /// Waits one second of scaled time before freezing the camera and starting the failure
    /// sequence.
    /// </summary>
    public void CarDead()
    {
        Invoke("DeadAndSetCameraFix", 1f);
    }

    void DeadAndSetCameraFix()
    {
        // An empty object placed at the car's pose becomes the camera target, so the camera stays
        // at the crash spot instead of following the car.
        GameObject lookTarget = new GameObject();
        lookTarget.transform.position = userCar.transform.position;
        lookTarget.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = lookTarget.transform;
        followCamera.ChangeCameraByName("CarBack");
        followCamera.nowFollowData.useShake = false;
        ShowOutSideOver();
    }

    /// <summary>
    /// Walks the HUD through the star thresholds in order, 3, then 2, then 1: each time the clock
    /// drops to a threshold, that star's tween hides and the next target time is shown.
    /// </summary>
    IEnumerator DetactTime()
    {
        // All three thresholds come from the current level's data.
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;

        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);

        // Each loop waits one frame at a time, so the coroutine only moves on once `time` has
        // fallen to the threshold; while the clock stays above it, the coroutine keeps waiting.
        while (time>s3Time)
        {
            yield return null;
        }

        UITween.HideTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);

        while (time > s1Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    /// <summary>
    /// Moves the music index by `step` and plays that entry from the mode's list. With
    /// enableCloseByRadioButton off, the index wraps; for example, with 3 tracks, index 2 plus 1
    /// becomes 0 and index 0 minus 1 becomes 2. With it on, running past either end stops the
    /// playlist and returns an empty string.
    /// </summary>
    public string PlayNextMuisc(int step = 1)
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            nowMuiscIndex = nowMuiscIndex + step;
            // The wrap adds the list length once before taking the remainder, so a step of -1 from
            // 0 still lands at the last index.
            if (enableCloseByRadioButton == false)
            {
                nowMuiscIndex =
                    (nowMuiscIndex + MusicList_FreeMode.Length) %
                    MusicList_FreeMode.Length; //make MusicPlayIndex in the range [0, size)
            }

            //还存在下一个
            if (nowMuiscIndex >= 0 && nowMuiscIndex < MusicList_FreeMode.Length)
            {
                // Index 0 restarts the playlist first, so a stopped radio (index -1) plays again
                // on the next forward step.
                if (nowMuiscIndex == 0)
                {
                    MasterAudio.StartPlaylist("PlaylistController", "Freemode");
                }

                MasterAudio.TriggerPlaylistClip("PlaylistController", MusicList_FreeMode[nowMuiscIndex]);
                return MusicList_FreeMode[nowMuiscIndex];
            }
            else
            {
                // Marks the radio as off; the next call with step 1 starts again from entry 0.
                MasterAudio.StopPlaylist("PlaylistController");
                nowMuiscIndex = -1;
                return string.Empty;
            }
        }
        else
        {
            // Story mode uses MusicList and the "game1" playlist in the same way as the free-mode
            // branch above.
            nowMuiscIndex = nowMuiscIndex + step;
            if (enableCloseByRadioButton == false)
            {
                nowMuiscIndex = (nowMuiscIndex + MusicList.Length) % MusicList.Length; //make MusicPlayIndex in the range [0, size)
            }

            //还存在下一个
            if (nowMuiscIndex >= 0 && nowMuiscIndex < MusicList.Length)
            {
                if (nowMuiscIndex == 0)
                {
                    MasterAudio.StartPlaylist("PlaylistController", "game1");
                }

                MasterAudio.TriggerPlaylistClip("PlaylistController", MusicList[nowMuiscIndex]);
                return MusicList[nowMuiscIndex];
            }
            else
            {
                MasterAudio.StopPlaylist("PlaylistController");
                nowMuiscIndex = -1;
                return string.Empty;
            }
        }

    }


    /// <summary>
    /// Chooses the background playlist by mode, checking free mode first, then school bus mode,
    /// then everything else.
    /// </summary>
    void PlayMusic()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            MasterAudio.StartPlaylist("PlaylistController", "Freemode");
        }
        else if (ModeInfo.GetSington().IsInSchoolBusMode())
        {
            MasterAudio.StartPlaylist("PlaylistController", "schoolbg");
        }
        else
        {
            MasterAudio.StartPlaylist("PlaylistController", "game1");
        }
    }

    public void randomPlayMusic()
    {
        String[] playlists = new String[3] {"game1", "game2", "game3"};
        // The integer overload's upper bound is exclusive, so index is 0, 1 or 2.
        int index = Random.Range(0, 3);
        Debug.Log("gamelist:" + playlists[index]);
        MasterAudio.StartPlaylist("PlaylistController", playlists[index]);
    }

    /// <summary>
    /// Pausing only stops Update from running; it does not change the time scale.
    /// </summary>
    public void StopTime()
    {
        isPasue = true;
    }

    public void ResetTime()
    {
        isPasue = false;
    }
    /// <summary>
    /// While true, Update returns at once, so the clock, the time-out check, the first-view timer
    /// and the oil rule are all skipped.
    /// </summary>
    public bool isPasue;
    /// <summary>
    /// Star bonus money from the last story win; it keeps its value when no new stars are earned,
    /// and SuccessGetAdditionRewoard reads it to refill the result panel.
    /// </summary>
    int bonue = 0;
    /// <summary>
    /// Number of stars newly earned in the last story win, used in the reward labels.
    /// </summary>
    int getnewstart = 0;
    /// <summary>
    /// Advances the clock, fails the level when it runs out, times first-person driving and applies
    /// the empty-oil rule.
    /// </summary>
    void Update()
    {

        if(isPasue)
        {
            return;
        }

        // Story levels count down only while time remains, no result is decided and decreaseTime
        // is on; free mode always counts up.
        if (EditorLevel == false)
        {
            if (isFreeMode == false)
            {
                if (time > 0 && !isWin && !isFail && decreaseTime)
                {
                    time -= Time.deltaTime;
                }
            }
            else
            {
                time += Time.deltaTime;
            }
        }
        else
        {
            // Editor levels count up, but only while decreaseTime is set.
            if (decreaseTime)
            {
                time += Time.deltaTime;
            }
        }

        // Setting isFail here makes this fire once; the failure screen follows after one second of
        // unscaled time.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail, true);
            MasterAudio.PlaySound("TimeOut");
        }

        // Adds this frame's time to the mission's first-camera timer while the first-person view
        // is active.
        if (followCamera.nowFollowData.name == firstCameraViewName)
        {
            ingameMission.firstCameraKeepTime += Time.deltaTime;
        }

        // Zeroing the velocity every frame keeps the car still for as long as the oil is empty in
        // free mode.
        if (isFreeMode && forceToZeroSpeedWithEmptyOil && Main.Sington().GetUserData().gameOil <= 0)
        {
            if (userCarRigidbody == null)
            {
                userCarRigidbody = userCar.GetComponent<Rigidbody>();
            }

            userCarRigidbody.velocity = Vector3.zero;
        }

        if (busRoadInfo != null)
        {
        }
    }

    #endregion

    /// <summary>
    /// Story levels freeze the game and open the fail panel; free mode instead goes through
    /// QuitFreeMode to the win screen, which pays the checkpoint reward.
    /// </summary>
    void ShowFail()
    {
        StorePosition();
        if (isFreeMode == false)
        {
            isFail = true;
            ShowAD();
            TimeManager.scale = 0;
            uiCtrl.OpenFail();
        }
        else
        {
            QuitFreeMode();
        }
    }

    /// <summary>
    /// Slows the game to half speed, shows the accident text and opens the fail flow 2 seconds
    /// later on unscaled time.
    /// </summary>
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Accident!");
        DOVirtual.DelayedCall(2, ShowFail, true);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Marks the win before the result screen opens; once isWin is set, the CarControl setter
    /// refuses to give control back.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        isWin = true;
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI, true);

    }

    /// <summary>
    /// Restores the view index last saved under "NowCamera".
    /// </summary>
    public void ResetCamera()
    {
        followCamera.ChangeCameraByName(cameraList[PlayerPrefs.GetInt("NowCamera")]);
    }

    /// <summary>
    /// Entering the boarding view from first person uses a fade; any other view switches straight
    /// away.
    /// </summary>
    public void ChangeGetOnBusCamera()
    {
        if (cameraList[nowCameraIndex] == firstCameraViewName)
        {
            followCamera.ChangeCameraByNameWithFade("GetOnBus",0.5f,0f);
        }
        else
        {
            followCamera.ChangeCameraByName("GetOnBus");
        }
        
    }

    /// <summary>
    /// Cycles to the next view in cameraList, but only while the player can drive.
    /// </summary>
    public void CameraNextChange()
    {
        if (userCar.canControl == false)
        {
            return;
        }

        // Wraps past the end; with 3 views, index 2 becomes 0.
        nowCameraIndex = nowCameraIndex + 1;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }

        // The bus info panel is hidden in first person and shown in every other view.
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);

        //之前的相机第一视角，需要显示指标
        if (cameraList[nowCameraIndex] == firstCameraViewName)
        {
            UITween.HideTween("UIBusInfo");
        }
        else
        {
            UITween.ShowTween("UIBusInfo");
        }

        // The previous index is computed with wrap-around, so for index 0 with 3 views it is 2; a
        // fade is used whenever first person is entered or left.
        if (cameraList[(nowCameraIndex-1+cameraList.Length) % cameraList.Length] == firstCameraViewName
            || cameraList[nowCameraIndex] == firstCameraViewName)
        {
            followCamera.ChangeCameraByNameWithFade(cameraList[nowCameraIndex], 0.5f, 0f);
        }
        else
        {
            followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        }
    }

    /// <summary>
    /// Resets every camera button to normal, selects the clicked one and switches to the view named
    /// on it.
    /// </summary>
    public void ChangeCameraByName(GameObject buttontarget)
    {
        for (int i = 0; i < uiCtrl.cameraButtons.Length; i++)
        {
            uiCtrl.cameraButtons[i].ChangeToNormal();
        }
        nowCameraName = buttontarget.GetComponent<TwoStateButton>().buttonName;
        buttontarget.GetComponent<TwoStateButton>().ChangeToSelect();

        followCamera.ChangeCameraByName(nowCameraName);
    }

    /// <summary>
    /// Button 3 is retargeted to the far back view; if the near back view is active, the switch
    /// happens at once.
    /// </summary>
    public void ChangeBackCameraFar()
    {
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack2";
        if (followCamera.nowFollowData.name == "CarBack")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }
    /// <summary>
    /// Mirrors ChangeBackCameraFar, moving button 3 back to the near view.
    /// </summary>
    public void ChangeBackCameraNear()
    {
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack";
        if (followCamera.nowFollowData.name == "CarBack2")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraAngle45()
    {
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
    }
    public void ChangeBackCameraAngle0()
    {
        if (followCamera != null)
        {
            followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
        }
    }

    /// <summary>
    /// Shows a confirm dialog that names QuitFreeMode as the method to call.
    /// </summary>
    public void QuitFreeModeWithConfirm()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject,"Are you sure you want to exit this mode?","QuitFreeMode",false);
    }

    /// <summary>
    /// Ends a free-mode run by opening the win screen; the delay grows from 0.5 to 1.0 seconds when
    /// the pause panel has to close first.
    /// </summary>
    public void QuitFreeMode()
    {
        float delay = 0.5f;
        if (uiCtrl.pause.gameObject.activeSelf)
        {
            uiCtrl.ClosePause();
            delay += 0.5f;
        }
        TimeManager.scale = 0.5f;
        CarControl = false;

        MasterAudio.StopAllPlaylists();
        DOVirtual.DelayedCall(delay, ShowWinUI, true);
    }

    /// <summary>
    /// The game is frozen only after the result panel has been built.
    /// </summary>
    void ShowWinUI()
    {
        ShowWinUIRatemeCallBack();
        TimeManager.scale = 0;
    }
    /// <summary>
    /// Saves the spawn point, shows an ad and opens the win panel with every star and button tween
    /// hidden; the rest depends on the mode.
    /// </summary>
    void ShowWinUIRatemeCallBack()
    {
        StorePosition();
        ShowAD();
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        int starCount = 0;

        float completeTime;

        // Free mode pays checkpoint count times the per-checkpoint ratio; 4 checkpoints at 250
        // display as 1000 with the label "x4,x250".
        if (isFreeMode)
        {
            // Read from the checkpoint manager's static instance, not from the local
            // checkPointManager field.
            var count = FreeModeCheckPointManager.single.triggerInCount;
            int ratio = Main.Sington().GetUserData().freeModeCheckPointReward;
            DOVirtual.DelayedCall(0.5f, () =>
            {
                uiCtrl.SetWinInfo(0, count*ratio, "x" + count + ",x" + ratio,
                    "x" + count + ",x" + ratio, 0);
            }, true);
            UITween.SetTweenTarget("FreeModeResultPositionAdjust");
            ShowWinInfoMenu();
        }
        else //如果是剧情模式
        {
            // Story mode: the three star checks are independent comparisons of the remaining time
            // and each one adds 0.3 s to completeTime.
            UITween.SetTweenHide("FreeModeResultPositionAdjust");
            starCount = 0;
            GDELevelDataData data = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
            // completeTime only sets when the result info and the menu appear; with two stars it
            // is 1.6, so the info shows at 1.1 s and the menu at 1.6 s.
            completeTime = 1.0f;
            // Any time left earns star 1; star 2 needs time above g2st and star 3 above g3st, and
            // each earned star marks its mission as completed in the level data.
            if (time > 0)
            {
                completeTime += 0.3f;
                UITween.ShowTween("Star1");
                starCount++;
                data.mission1Completed = true;
            }

            if (time > data.g2st)
            {
                UITween.ShowTween("Star2");
                completeTime += 0.3f;
                starCount++;
                data.mission2Completed = true;
            }

            if (time > data.g3st)
            {
                UITween.ShowTween("Star3");
                completeTime += 0.3f;
                starCount++;
                data.mission3Completed = true;
            }


            GDELevelDataData datamission =
                Main.Sington()
                    .GetNowLevelData(Main.Sington().GetUserData().nowlevel);


            // Only stars beyond the level's stored best pay out: earning 3 with a best of 1 and
            // money 200 gives getnewstart 2 and bonue 400.
            if (starCount > datamission.nowStars)
            {
                getnewstart = (starCount - datamission.nowStars);

                bonue = (starCount - datamission.nowStars) * datamission.money;
                datamission.nowStars = starCount;
                if (!ModeInfo.GetSington().IsInSchoolBusMode())
                {
                    Main.Sington().GetUserData().nowStars += getnewstart;
                }
            }

            // Unlocks the next level; the null-conditional skips this when there is no next level
            // entry.
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1)?.isunlcok = true;

            // The displayed figures are captured at call time, but this lambda reads the bonue,
            // getnewstart and time fields only when it fires on unscaled time.
            DOVirtual.DelayedCall(completeTime - 0.5f, () =>
            {
                uiCtrl.SetWinInfo(bonue, (int) time * datamission.exmoney, "x" + getnewstart + ",x" + datamission.money,
                    "x" + (int) time + ",x" + datamission.exmoney, busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople);
            }, true);
            // Money is credited at once: star bonus + whole seconds × exmoney + passengers ×
            // peopleRewardOnePeople; for example 400 + 50×10 + 8×100 = 1700.
            Main.Sington().GetUserData().money += bonue + (int) time * datamission.exmoney + busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople;

            DOVirtual.DelayedCall(completeTime, () =>
            {
                ShowWinInfoMenu();
            }, true);

            uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople, "x" +
                 busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople);

            // Stored for the extra-reward button, which pays this same time-plus-passenger sum a
            // second time.
            bonusReward = (int) time * datamission.exmoney +
                          busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople;

        }

        FreshTip();
    }

    [ContextMenu("ShowWinInfoMenu")]
    public void ShowWinInfoMenu()
    {
        Debug.Log("ShowWinInfoMenu");
        UITween.ShowTween("winOver");


        // Story mode reports the completed level to the rating handler after 0.5 s and continues
        // to CheckFreemodeUnlock through its callback; free mode continues at once.
        if (isFreeMode == false)
        {
            DOVirtual.DelayedCall(0.5f, () =>
            {
                RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), CheckFreemodeUnlock);
            }, true);
        }
        else
        {
            CheckFreemodeUnlock();
        }
    }

    /// <summary>
    /// Offers the free-mode unlock dialog at most once; in every other case, including free mode,
    /// it goes straight to showing the result buttons.
    /// </summary>
    public void CheckFreemodeUnlock()
    {
        if (isFreeMode == false && ModeInfo.GetSington().HasShowFreeModeUnlockDialog == false &&
            ModeInfo.GetSington().CanAutoMaticUnlockFreeMode() && ModeInfo.GetSington().HasEnterFreeMode() == false)
        {
            // The flag is set before the dialog opens, so the offer is not repeated.
            ModeInfo.GetSington().HasShowFreeModeUnlockDialog = true;
            InfoWindowsCtrl.AddInfo(this.gameObject, "NEW MODE UNLOCKED\nDo you want to have a try?", "OnMenu", false,
                "ShowWinInfoMenuButton", string.Empty);
        }
        else
        {
            ShowWinInfoMenuButton();
        }
    }

    public void ShowWinInfoMenuButton()
    {
        UITween.ShowTween("winOverButton");
    }

    /// <summary>
    /// Label that shows the extra passenger reward after a rewarded video.
    /// </summary>
    public Text RewordText;


    /// <summary>
    /// Hides the reward button, pays bonusReward again and refills the result panel with the
    /// passenger figures shown at double value.
    /// </summary>
    public void SuccessGetAdditionRewoard(GameObject rewardButton)
    {
        if (rewardButton != null)
        {
            rewardButton.gameObject.SetActive(false);
        }

        GetVideoRew(bonusReward);
        uiCtrl.SetWinInfo(bonue, (int) time * Main.Sington().GetNowLevelData(level).exmoney * 1, "x" + getnewstart + ",x" + Main.Sington().GetNowLevelData(level).money,
            "x" + (int) time + ",x" + Main.Sington().GetNowLevelData(level).exmoney * 1, busRoadInfo.totalMissionPeopleCount*peopleRewardOnePeople*2);
        uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople, "x" +
             busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople * 2);
        RewordText.text = (busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople).ToString();
        RewordText.gameObject.SetActive(true);

        UITween.SetTweenShow("RewardTextAnimation");
        UITween.ShowTween("RewardTextAnimation");
        MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Adds the given amount to the user's money and plays the purchase sound.
    /// </summary>
    public void GetVideoRew(int count)
    {
        Main.Sington().GetUserData().money += count;
        MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Cached on first use; when the scene has none, the search runs again on each call.
    /// </summary>
    List<DpadInputHelper> controlInputHelper = new List<DpadInputHelper>();

    List<DpadAxis> dpadAxis = new List<DpadAxis>();

    /// <summary>
    /// 当游戏结束了就不要继续操作了
    /// </summary>
    /// <param name="flag"></param>
    public void CheckControlInputHelpers(bool flag)
    {
        // Finds all DpadInputHelper objects the first time, then turns every cached helper on or
        // off.
        if (controlInputHelper.Count == 0)
        {
            controlInputHelper.AddRange(FindObjectsOfType<DpadInputHelper>());
        }

        for (int i = 0; i < controlInputHelper.Count; i++)
        {
            controlInputHelper[i].enabled = flag;
        }
    }

    /// <summary>
    /// Ignored while the player has no control. Otherwise shows an ad, freezes the game and
    /// disables the d-pad helpers.
    /// </summary>
    public void ShowPause()
    {
        if (userCar.canControl == false)
        {
            return;
        }

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
        CheckControlInputHelpers(false);
    }

    /// <summary>
    /// Undoes ShowPause: restores the scale to 1, closes the panel and re-enables input helpers.
    /// </summary>
    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
        CheckControlInputHelpers(true);
    }

    /// <summary>
    /// Root of the on-screen driving controls; the CarControl setter shows or hides it.
    /// </summary>
    public GameObject controlRoot;

    /// <summary>
    /// Updates the mission star and message, then refreshes the star display.
    /// </summary>
    public void CompleteInGameMission(int index)
    {
        ingameMission.OpenStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(index), true);
        ingameMission.FreashStars();
    }

    public void FailInGameMission(int index)
    {
        ingameMission.CloseStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.FailInfo(index), true);
        ingameMission.FreashStars();
    }

    /// <summary>
    /// Like the other scene exits, this resets the scale to 1 first, since the result and pause
    /// screens leave it at 0.
    /// </summary>
    public void OnMenu()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Cover");
        Debug.Log("Onmenu");
    }

    public void OnLevelSelect()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Garage");
        Debug.Log("OnLevelSelect");

    }

    /// <summary>
    /// Reloads the currently loaded scene by name.
    /// </summary>
    public void OnReset()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName);
        Debug.Log("OnReset");
    }

    /// <summary>
    /// Without a next level entry the game returns to the cover. A next level in another scene goes
    /// to scene select without moving nowlevel. Otherwise nowlevel advances and the garage opens.
    /// </summary>
    public void OnNextLevel()
    {
        StorePosition();
        TimeManager.scale = 1;
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Debug.Log("通关");
            Loading.LoadScene("Cover");
            return;
        }

        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene !=
            Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("SceneSelect");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel += 1;

            Loading.LoadScene("Garage");
        }
    }

    /// <summary>
    /// 如果能保存 一定是自由模式了
    /// </summary>
    public void StorePosition()
    {

        // Called on every exit, result and reset path in both modes.
        FreeModeCheckPointManager.SaveCarSpwanPointIndex();
    }


    /// <summary>
    /// Toggle 跳过按钮
    /// </summary>
    /// <param name="flag"></param>
    public void ToggleSkipButton(bool flag)
    {
        // Kills tweens with the id "ToggleSkipButton" first. Hiding then always works, while
        // showing needs the level to be above the user's forbiddenSkipLevelCount; with a count of
        // 2, level 3 and up can skip.
        DOTween.Kill("ToggleSkipButton");

        if (uiCtrl.skipWalkingAnimationButton != null)
        {
            Debug.Log("ToggleSkipButton " + flag + " --> Time " + Time.time);

            if (flag == false)
            {
                uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
            }
            else
            {
                if (level > Main.Sington().GetUserData().forbiddenSkipLevelCount)
                {
                    uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
                }
            }
        }
    }

    /// <summary>
    /// Toggle 跳过按钮
    /// </summary>
    /// <param name="flag"></param>
    public void ToggleSkipAnimationButton(bool flag,Action skipAction = null)
    {
        // Uses the same tween id and level gate as ToggleSkipButton, but for the school animation
        // button.
        DOTween.Kill("ToggleSkipButton");

        if (uiCtrl.skipSchoolAnimationButton != null)
        {
            Debug.Log("skipSchoolAnimationButton " + flag + " --> Time " + Time.time);

            if (flag == false)
            {
                uiCtrl.skipSchoolAnimationButton.gameObject.SetActive(flag);
            }
            else
            {
                if (level > Main.Sington().GetUserData().forbiddenSkipLevelCount)
                {
                    uiCtrl.skipSchoolAnimationButton.gameObject.SetActive(flag);
                    // The action is stored only when the button is shown and stays until replaced;
                    // hiding the button does not clear it.
                    if (skipAction != null)
                    {
                        skipAniaction = skipAction;
                        Debug.Log("skip action have ");
                    }
                }
            }
        }
    }

    /// <summary>
    /// The bus-stop buttons are optional in the UI; a missing reference is silently skipped.
    /// </summary>
    public void TogglOnBusButton(bool flag)
    {
        if (uiCtrl.onBusButton != null)
        {
            uiCtrl.onBusButton.gameObject.SetActive(flag);
        }
    }

    public void TogglOffBusButton(bool flag)
    {
        if (uiCtrl.offBusButton != null)
        {
            uiCtrl.offBusButton.gameObject.SetActive(flag);
        }
    }

    public void TogglStartBusButton(bool flag)
    {
        if (uiCtrl.startBusButton != null)
        {
            uiCtrl.startBusButton.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// Reached through the "OnBusUIShow" notification: shows the boarding button, takes control
    /// away and freezes the game until the player answers.
    /// </summary>
    public void OnBusUIShow()
    {
        TogglOnBusButton(true);
        CarControl = false;
        TimeManager.scale = 0;
    }

    public void OffBusUIShow()
    {
        TogglOffBusButton(true);
        CarControl = false;
        TimeManager.scale = 0;
    }

    /// <summary>
    /// Takes control at once; after one second of unscaled time it shows the start button, turns
    /// the engine off and freezes the game, and ToggleEngine(true) then reverses this.
    /// </summary>
    public void StartBusUIShow()
    {
        Debug.Log("show");
        CarControl = false;
        DOVirtual.DelayedCall(1f, () =>
        {
            TogglStartBusButton(true);
            ToggleEngine(false);
            Debug.Log("engine close");
            TimeManager.scale = 0;
        }, true);
    }

    /// <summary>
    /// Hides the skip button and hands busRoadInfo.SkipWalk to the black-screen effect.
    /// </summary>
    public void SkipWalk()
    {
        ToggleSkipButton(false);
        if (busRoadInfo != null)
        {
            HintInfoManage.PlayBlackEffect(busRoadInfo.SkipWalk, false);
        }
    }

    /// <summary>
    /// Hides the button and runs the action stored by ToggleSkipAnimationButton, if one exists.
    /// </summary>
    public void SkipAnimation()
    {
        ToggleSkipAnimationButton(false);
        if (skipAniaction != null)
        {
            skipAniaction();
        }
    }

    /// <summary>
    /// Single entry point for driver control. It updates the controller flag and the visible
    /// controls together and clears stuck d-pad touches.
    /// </summary>
    public bool CarControl
    {
        get { return userCar.canControl; }
        set
        {
            // Once the level is won or failed, enabling is refused; disabling still goes through.
            if (isFail || isWin)
            {
                if (value == true)
                {
                    return;
                }
            }
            userCar.canControl = value;
            if (controlRoot != null)
            {
                controlRoot.gameObject.SetActive(value);

                // The d-pad axes, including inactive ones, are gathered once on the first use.
                if (dpadAxis.Count == 0)
                {
                    dpadAxis.AddRange(controlRoot.GetComponentsInChildren<DpadAxis>(true));
                }

                // Any axis still holding a finger (LastFingerId is not -1) is released, so a touch
                // held during a switch does not keep steering.
                for (int i = 0; i < dpadAxis.Count; i++)
                {
                    if (dpadAxis[i].LastFingerId != -1)
                        dpadAxis[i].TryRelease(dpadAxis[i].LastFingerId);
                }
            }
        }
    }

    /// <summary>
    /// Callback stored by ToggleSkipAnimationButton and run by SkipAnimation.
    /// </summary>
    Action skipAniaction;


    /// <summary>
    /// Reached through the "TriggerCheckPoint" notification.
    /// </summary>
    public void TriggerCheckPoint(NotificationCenter.Notification note)
    {
        MessageTrigger trigger = note.sender as MessageTrigger;

        // The item index is -1 when the sender is not a MessageTrigger or has no random object.
        int itemIndex = trigger != null && trigger.randomObject != null ? trigger.randomObject.itemIndex : -1;

        OnFreeModeCheckPointEnter(itemIndex);
    }

    /// <summary>
    /// Story mode shows the fixed normal-mode checkpoint reward; free mode shows a gift of 1 with
    /// the triggering item's index.
    /// </summary>
    public void OnFreeModeCheckPointEnter(int itemType = -1)
    {
        if (!isFreeMode)
        {
            uiCtrl.ShowReward(Main.Sington().GetUserData().normalModeCheckPointReward);
            return;
        }

        uiCtrl.ShowGitfReward(1, itemType);
    }

    /// <summary>
    /// Nitro boost. It turns the nos effect on, launches a stopped car or triples a moving car's
    /// velocity, and raises the car data speed by 10 for 5 seconds.
    /// </summary>
    public void AddSpeed()
    {
        userCar.gameObject.GetComponent<NosControl>().NosToogle(true);
        Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity);
        var velocity = userCar.gameObject.GetComponent<Rigidbody>().velocity;
        Debug.Log(velocity.magnitude);

        // Below 0.1 velocity magnitude the car is treated as stopped and gets a push toward a
        // point 10 local units ahead.
        if (userCar.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.1F)
        {
            Vector3 carPosition = userCar.gameObject.transform.position;
            Vector3 aheadPosition = userCar.gameObject.transform.TransformPoint(Vector3.forward * 10);
            Vector3 startVelocity = aheadPosition - carPosition;
            Debug.Log(startVelocity);
            userCar.gameObject.GetComponent<Rigidbody>().velocity = startVelocity;
            Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity);
        }
        else
        {
            // A moving car keeps its direction; 8 units/s becomes 24.
            userCar.gameObject.GetComponent<Rigidbody>().velocity = userCar.gameObject.GetComponent<Rigidbody>().velocity * 3;
        }

        Debug.Log(userCar.gameObject.GetComponent<Rigidbody>().velocity);

        // The speed bonus is written into the shared car data entry named by the user's current
        // car.
        GDECarData data;
        GDEDataManager.DataDictionary.TryGetCustom(Main.Sington().GetUserData().nowcar, out data);
        data.speed += 10;

        if (!String.IsNullOrEmpty(nosSoundEffect))
        {
            MasterAudio.PlaySound(nosSoundEffect);
        }

        // After 5 seconds of unscaled time, the bonus is removed, nitro is switched off and the
        // current velocity is divided by 3, whatever it has become by then.
        DOVirtual.DelayedCall(5, () =>
        {
            userCar.gameObject.GetComponent<NosControl>().NosToogle(true);
            data.speed -= 10;
            userCar.gameObject.GetComponent<NosControl>().NosToogle(false);
            userCar.gameObject.GetComponent<Rigidbody>().velocity =
                userCar.gameObject.GetComponent<Rigidbody>().velocity / 3;

            if (!String.IsNullOrEmpty(nosSoundEffect))
            {
                MasterAudio.StopAllOfSound(nosSoundEffect);
            }
        }, true);



    }

}
