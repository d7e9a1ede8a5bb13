// The example's level scene "1": the level rule, its camera, arrow, UI and controls, and what stands by the road.
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void RegisterLevel()
    {
        // Layer 8 is named "Bus" here. It is the layer Bus puts the bus on and the name the door's
        // trigger targets. The level prefabs are registered in the same call.
        Host.RegisterScene("1", Level);
        Host.SetLayer(8, "Bus");
        RegisterLevelPrefabs();
    }

    static void Level()
    {
        // Builds the level: first the rule with its follow camera, traffic and arrow, then the
        // canvas with CarParkUICtrl. The canvas must be set before the helpers that read
        // rule.uiCtrl. The black panel and FWindow come last.
        Main.Sington();
        var rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
        rule.followCamera = Ui.Thing("Camera", null, Vector3.zero).AddComponent<SmoothFollow>();
        rule.followCamera.gameObject.AddComponent<CarBackCameraDeal>();
        // Six follow views given as (name, distance, height), such as Top at 1 away and 20 up.
        // cameraList names three of them.
        foreach ((string view, float distance, float height) in new[] { ("CarBack", 10f, 5f), ("CarBack2", 16f, 7f), ("FristCamera", 0f, 2f), ("Top", 1f, 20f), ("Side", 8f, 2f), ("GetOnBus", 12f, 4f) })
        {
            rule.followCamera.followDatas.Add(new SmoothFollow.FollowData { name = view, distance = distance, height = height });
        }
        rule.cameraList = new[] { "CarBack", "FristCamera", "Top" };
        rule.MusicList = new[] { "Road1", "Road2" };
        rule.MusicList_FreeMode = new[] { "Town1", "Town2" };
        rule.nosSoundEffect = "Nos";
        rule.trafficSystem = new GameObject("Traffic").AddComponent<EasyTrafficSystem>();
        rule.arrow = Ui.Thing("Arrow", null, Vector3.zero).AddComponent<MissionArrow>();
        // The arrow's image is a child of the MissionArrow object.
        Ui.Image("ArrowImage", rule.arrow.transform, "Arrow");
        Transform canvas = Ui.Node("Canvas", null).transform;
        rule.uiCtrl = canvas.gameObject.AddComponent<CarParkUICtrl>();
        LevelHud(rule, canvas);
        LevelButtons(rule, canvas);
        LevelControls(rule, canvas);
        LevelWorld();
        LevelPanels(rule, canvas);
        LevelWin(rule, canvas);
        rule.blackPanel = Ui.Image("Black", canvas);
        // The black panel gets a CanvasGroup, and FWindow is a FinalPosition marked as the FWindow
        // position.
        rule.blackPanel.gameObject.AddComponent<CanvasGroup>();
        Ui.Node("FWindow", canvas).AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.FWindow;
    }

    static void LevelHud(CarParkGameRule rule, Transform canvas)
    {
        CarParkUICtrl ui = rule.uiCtrl;
        // The free-mode controls (reset position, quit with confirm, a hidden tip tween) and the
        // level HUD go under separate nodes, stored as freeModeShow and proModeShow.
        rule.freeModeShow = Ui.Node("FreeHud", canvas);
        Ui.Button("ResetPosition", rule.freeModeShow.transform, rule.OnResetPosition);
        Ui.Button("QuitFree", rule.freeModeShow.transform, rule.QuitFreeModeWithConfirm);
        Ui.Tween(Ui.Text("FreeModeTip", rule.freeModeShow.transform, "Drive through the checkpoints").gameObject, "FreeModeTip", hidden: true);
        rule.proModeShow = Ui.Node("Hud", canvas);
        Transform hud = rule.proModeShow.transform;
        rule.levelText = Ui.Text("Level", hud);
        ui.timeText = Ui.Text("Time", canvas); // both modes: free mode counts up
        ui.bestTime = Ui.Text("BestTime", hud);
        rule.ingameMission = hud.gameObject.AddComponent<InGameMission>();
        // Three stars are filled at indexes 0 to 2 by i - 1 as i runs from 1 to 3. Each pass of
        // the loop also puts a tweened best star under the BestTime text.
        rule.ingameMission.stars = new Image[3];
        for (int i = 1; i <= 3; i++)
        {
            Ui.Tween(Ui.Image("BestStar" + i, ui.bestTime.transform, "Star").gameObject, "BestStar" + i);
            rule.ingameMission.stars[i - 1] = Ui.Image("MissionStar" + i, hud, "Star");
        }
        // Off hides each text and returns it, so it can be assigned in one step.
        ui.infoText = Off(Ui.Text("Info", canvas));
        ui.missionInfoText = Off(Ui.Text("MissionInfo", canvas));
        ui.rewardText = Off(Ui.Text("Reward", canvas));
    }

    // The rule hides the bus buttons at the start; the bus's BusRoadInfo wires on-bus and off-bus to the walk.
    static void LevelButtons(CarParkGameRule rule, Transform canvas)
    {
        CarParkUICtrl ui = rule.uiCtrl;
        ui.onBusButton = Ui.Button("OnBus", canvas);
        ui.offBusButton = Ui.Button("OffBus", canvas);
        // Start calls ToggleEngine(true). startOff is whatever sprite the Start button's Image has
        // when built, and startOn is the "StartOn" sprite.
        ui.startBusButton = Ui.Button("Start", canvas, () => rule.ToggleEngine(true));
        ui.startImage = ui.startBusButton.GetComponent<Image>();
        ui.startOff = ui.startImage.sprite;
        ui.startOn = Ui.Sprite("StartOn");
        ui.skipWalkingAnimationButton = Ui.Button("SkipWalk", canvas, rule.SkipWalk);
        // The engine mask is deactivated and also given a hidden "engineMask" tween.
        ui.enginMask = Off(Ui.Image("EngineMask", canvas)).gameObject;
        Ui.Tween(ui.enginMask, "engineMask", hidden: true);
        Ui.Button("PauseButton", canvas, rule.ShowPause);
        // The skip button's click and WatchADsToSkipLevel share one RewardWatchAdButton.
        Button skip = Ui.Button("SkipLevel", canvas);
        var ad = skip.gameObject.AddComponent<RewardWatchAdButton>();
        skip.onClick.AddListener(ad.OnClickWatchVideo);
        skip.gameObject.AddComponent<WatchADsToSkipLevel>().watchADToSkipLevel = ad;
    }

    // The driving controls show while the bus has control; the view buttons swap sprites when chosen.
    static void LevelControls(CarParkGameRule rule, Transform canvas)
    {
        rule.controlRoot = Ui.Node("Controls", canvas, typeof(DpadInputHelper));
        Transform pad = rule.controlRoot.transform;
        // Gas drives the Vertical axis at +1 and carries a DirCtrl whose button is that DpadAxis.
        // D calls OnDown and R calls OnUp, and each has a TwoStateButton. Left and Right drive
        // Horizontal at -1 and +1.
        var gear = Axis("Gas", pad, "Vertical", 1).gameObject.AddComponent<DirCtrl>();
        gear.button = gear.GetComponent<DpadAxis>();
        gear.dButton = Ui.Button("D", pad, gear.OnDown).gameObject.AddComponent<TwoStateButton>();
        gear.rButton = Ui.Button("R", pad, gear.OnUp).gameObject.AddComponent<TwoStateButton>();
        Axis("Left", pad, "Horizontal", -1);
        Axis("Right", pad, "Horizontal", 1);
        Ui.Button("Nitro", pad, rule.AddSpeed);
        Transform views = Ui.Node("Views", canvas).transform;
        string[] names = { "FristCamera", "Top", "Side", "CarBack" };
        rule.uiCtrl.cameraButtons = new TwoStateButton[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // b is declared inside the loop body, so each lambda captures its own button and
            // ChangeCameraByName gets that button's object.
            Button b = Ui.Button("View" + i, views);
            b.onClick.AddListener(() => rule.ChangeCameraByName(b.gameObject));
            var two = rule.uiCtrl.cameraButtons[i] = b.gameObject.AddComponent<TwoStateButton>();
            // cameraButtons[i] pairs View i with names[i], for example View1 with Top.
            // selectSprite is looked up by the button's name plus "On".
            two.buttonName = names[i];
            two.normalSprite = b.GetComponent<Image>().sprite;
            two.selectSprite = Ui.Sprite(b.name + "On");
        }
        Ui.Button("NextView", views, rule.CameraNextChange);
        Ui.Button("BackFar", views, rule.ChangeBackCameraFar);
        Ui.Button("BackNear", views, rule.ChangeBackCameraNear);
        Ui.Button("Angle45", views, rule.ChangeBackCameraAngle45);
        Ui.Button("Angle0", views, rule.ChangeBackCameraAngle0);
        Ui.Button("Music", canvas, () => rule.PlayNextMuisc());
        Ui.Tween(Ui.Text("BusInfo", canvas, "0 km/h").gameObject, "UIBusInfo");
        Ui.Node("MiniMap", canvas, typeof(MiniMap));
    }

    static DpadAxis Axis(string name, Transform parent, string axis, float multiplier)
    {
        // The image and its sprite share the control's name; the DpadAxis gets the axis name and
        // multiplier.
        var pad = Ui.Image(name, parent, name).gameObject.AddComponent<DpadAxis>();
        pad.AxisName = axis;
        pad.AxisMultiplier = multiplier;
        return pad;
    }

    // Beside the road: a depot door for the bus layer, a taxi just ahead of the bus, road points and a trailer.
    static void LevelWorld()
    {
        // A trigger door at z 50, filtered to the "Bus" layer. Opening and closing use the same
        // array of the two hidden leaf tweens.
        var door = Ui.Thing("Door", null, new Vector3(0, 0, 50));
        door.AddComponent<Collider>().isTrigger = true;
        var trigger = door.AddComponent<DoorTrigger>();
        trigger.targetLayerName = "Bus";
        trigger.openDoorTweens = trigger.closeDoorTweens = new[]
        {
            Ui.Tween(Ui.Thing("LeftLeaf", door.transform, new Vector3(-2, 0, 0)), "Door", hidden: true),
            Ui.Tween(Ui.Thing("RightLeaf", door.transform, new Vector3(2, 0, 0)), "Door", hidden: true)
        };
        // The taxi has a Rigidbody and Collider at (0, 3, 2.5): 3 above and 2.5 ahead of the
        // origin, where CarStart sits in each level.
        var taxi = Ui.Thing("Taxi", null, new Vector3(0, 3, 2.5f));
        taxi.AddComponent<Rigidbody>();
        taxi.AddComponent<Collider>();
        // Road points are editor marks: an enabled one removes itself; disabled ones stay and join chains on contact.
        Transform road = Ui.Thing("RoadPoints", null, Vector3.zero).transform;
        RoadPoint next = null;
        // Counting down lets each point link to the one built just before it. Point4.next is null,
        // Point3.next is Point4, Point2.next is null by the i == 2 case, and Point1.next is
        // Point2. That gives two chains, 1 to 2 and 3 to 4, and only Point1 is enabled.
        for (int i = 4; i >= 1; i--)
        {
            var point = Ui.Thing("Point" + i, road, new Vector3(0, 0, 100 * i)).AddComponent<RoadPoint>();
            point.gameObject.AddComponent<Collider>().isTrigger = true;
            point.next = i == 2 ? null : next;
            point.enabled = i == 1;
            next = point;
        }
        var trailer = Ui.Thing("Trailer", null, new Vector3(0, 0, -20));
        // The trailer body is kinematic with a CharacterJoint, and ConnectBodyToTruck's body is
        // the trailer itself.
        trailer.AddComponent<Rigidbody>().isKinematic = true;
        trailer.AddComponent<CharacterJoint>();
        trailer.AddComponent<ConnectBodyToTruck>().body = trailer;
    }

    static void LevelPanels(CarParkGameRule rule, Transform canvas)
    {
        CarParkUICtrl ui = rule.uiCtrl;
        // Pause and Fail start hidden. Both have Retry and Menu buttons, so a step must name them
        // by path, such as Pause/Retry.
        ui.pause = Off(Ui.Node("Pause", canvas).transform).gameObject;
        Ui.Button("Resume", ui.pause.transform, rule.HidePause);
        Ui.Button("Retry", ui.pause.transform, rule.OnReset);
        Ui.Button("Menu", ui.pause.transform, rule.OnMenu);
        ui.fail = Off(Ui.Node("Fail", canvas).transform).gameObject;
        Ui.Button("Retry", ui.fail.transform, rule.OnReset);
        Ui.Button("Menu", ui.fail.transform, rule.OnMenu);
        Ui.Button("LevelSelect", ui.fail.transform, rule.OnLevelSelect);
    }

    static void LevelWin(CarParkGameRule rule, Transform canvas)
    {
        CarParkUICtrl ui = rule.uiCtrl;
        ui.win = Off(Ui.Node("Win", canvas).transform).gameObject;
        // The win panel starts hidden. Its Result node, with three tweened stars and the money and
        // info texts, and its Buttons node each get their own tween.
        Transform result = Ui.Tween(Ui.Node("Result", ui.win.transform), "winOver").transform;
        for (int i = 1; i <= 3; i++)
        {
            Ui.Tween(Ui.Image("Star" + i, result, "Star").gameObject, "Star" + i);
        }
        ui.starMoney = Ui.Text("StarMoney", result);
        ui.starInfo = Ui.Text("StarInfo", result);
        ui.timeMoney = Ui.Text("TimeMoney", result);
        ui.timeInfo = Ui.Text("TimeInfo", result);
        ui.goodMoney = Ui.Text("PeopleMoney", result);
        ui.goodInfo = Ui.Text("PeopleInfo", result);
        ui.totalMoney = Ui.Text("Total", result);
        // ExtraReward is hidden, stored as RewordText, and then given the RewardTextAnimation
        // tween.
        rule.RewordText = Off(Ui.Text("ExtraReward", result));
        Ui.Tween(Ui.Text("FreeResult", result, "Checkpoints").gameObject, "FreeModeResultPositionAdjust");
        Ui.Tween(rule.RewordText.gameObject, "RewardTextAnimation");
        Transform buttons = Ui.Tween(Ui.Node("Buttons", ui.win.transform), "winOverButton").transform;
        Ui.Button("Next", buttons, rule.OnNextLevel);
        Ui.Button("Retry", buttons, rule.OnReset);
        // The NewMode image is made a child of the Menu button and kept as freeModeUnLockTip.
        rule.freeModeUnLockTip = Ui.Image("NewMode", Ui.Button("Menu", buttons, rule.OnMenu).transform, "NewMode").gameObject;
        Ui.Button("LevelSelect", buttons, rule.OnLevelSelect);
        // The reward ad's callbacks are code, as WatchADsToSkipLevel sets them for the skip button.
        Button extra = Ui.Button("AdReward", buttons);
        var ad = extra.gameObject.AddComponent<RewardWatchAdButton>();
        extra.onClick.AddListener(ad.OnClickWatchVideo);
        // availableActionButton passes its callback b on to SDKManager.Instance().WatchRewardAd. A
        // finished ad calls SuccessGetAdditionRewoard with the AdReward button's object.
        ad.availableActionButton = b => SDKManager.Instance().WatchRewardAd(b);
        ad.finishWatchAdAction = () => rule.SuccessGetAdditionRewoard(extra.gameObject);
    }

    static T Off<T>(T c) where T : Component
    {
        // Deactivates the component's object and returns the same component, typed as given, for
        // inline assignment.
        c.gameObject.SetActive(false);
        return c;
    }
}
