// The prefabs the level scene loads through Resources: the levels, free mode, the bus and the dialogs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // The story mode loads "SchoolLevel/", the school-bus mode "Level/": the same levels here.
    static void RegisterLevelPrefabs()
    {
        // For levels 1 to 3, each is built by one Host.Asset call, and the same object is
        // registered under both the SchoolLevel/ and Level/ paths.
        for (int n = 1; n <= 3; n++)
        {
            string name = "Level" + n;
            GameObject level = Host.Asset(() => LevelPrefab(name));
            Host.RegisterResource("SchoolLevel/" + name, level);
            Host.RegisterResource("Level/" + name, level);
        }
        // Each level's EasyPrefabNode lists "LevelParts/End", the path registered here.
        Host.RegisterResource("LevelParts/End", Host.Asset(EndPart));
        // One sparkle asset is made here and handed to Bus, which stores it as the contact
        // sparkle.
        GameObject sparkle = Host.Asset(() => Ui.Thing("Sparkle", null, Vector3.zero).AddComponent<ParticleSystem>().gameObject);
        Host.RegisterResource("Bus/Truck1", Host.Asset(() => Bus(sparkle)));
        Host.RegisterResource("Level/FreeModeCheckPointManager", Host.Asset(CheckPoints));
        Host.RegisterResource("Level/Level_FreeMode", Host.Asset(() =>
        {
            var town = Ui.Thing("Town", null, Vector3.zero);
            // Free mode's town lists no asset paths.
            town.AddComponent<EasyPrefabNode>().assetPaths = new string[0];
            return town;
        }));
        Host.RegisterResource("Dialog", Host.Asset(Dialog));
        Host.RegisterResource("DialogNoAd", Host.Asset(DialogNoAd));
    }

    // The bus starts at the on-stop, then meets the off-stop, the on-and-off stop and the end point.
    static GameObject LevelPrefab(string name)
    {
        // Stops lie along z at 0, 100 and 200, with the mission point at 150. The end part adds
        // the end point at 300.
        var level = Ui.Thing(name, null, Vector3.zero);
        level.AddComponent<EasyPrefabNode>().assetPaths = new[] { "LevelParts/End" };
        Ui.Thing("CarStart", level.transform, Vector3.zero).AddComponent<SetCarPositionNode>();
        Transform stop = Stop("OnStop", level, 0);
        // The two waiting people at the on-stop are active; the one rider at the off-stop starts
        // inactive.
        stop.gameObject.AddComponent<GetOnBusNode>().people = People(stop, 2, true);
        stop = Stop("OffStop", level, 100);
        stop.gameObject.AddComponent<GetOffBusNode>().people = People(stop, 1, false);
        stop = Stop("OnOffStop", level, 200);
        var both = stop.gameObject.AddComponent<GetOnAndOffBusNode>();
        // The off list is made first (Rider1) and the on list after (Waiting1 to Waiting3), so
        // their names differ by prefix.
        both.offPeople = People(stop, 1, false);
        both.onPeople = People(stop, 3, true);
        Stop("MissionPoint", level, 150).tag = "MissionPoint";
        return level;
    }

    static GameObject EndPart()
    {
        // The end point sits at z 300 on its own road part. It is tagged MissionPoint like the
        // level's mission point and carries an EndTriger.
        var part = Ui.Thing("Road", null, Vector3.zero);
        Transform end = Stop("EndPoint", part, 300);
        end.tag = "MissionPoint";
        end.gameObject.AddComponent<EndTriger>();
        return part;
    }

    // Free mode: two spawn points and three checkpoints.
    static GameObject CheckPoints()
    {
        var root = Ui.Thing("CheckPoints", null, Vector3.zero);
        var manager = root.AddComponent<FreeModeCheckPointManager>();
        // Spawn1 is 50 behind the origin. Spawn2 is 200 along x and is turned 90 degrees about y
        // by the next line.
        manager.spawnPoints = new[] { Ui.Thing("Spawn1", root.transform, new Vector3(0, 0, -50)).transform, Ui.Thing("Spawn2", root.transform, new Vector3(200, 0, 0)).transform };
        manager.spawnPoints[1].eulerAngles = new Vector3(0, 90, 0);
        for (int i = 1; i <= 3; i++)
        {
            // CheckPoint1 to CheckPoint3 sit at z 100, 200 and 300, each a trigger stop with a
            // MessageTrigger.
            Stop("CheckPoint" + i, root, 100 * i).gameObject.AddComponent<MessageTrigger>();
        }
        return root;
    }

    static Transform Stop(string name, GameObject level, float z)
    {
        // Every stop, checkpoint and end point comes from here: a child at (0, 0, z) whose added
        // Collider is set as a trigger.
        var stop = Ui.Thing(name, level.transform, new Vector3(0, 0, z));
        stop.AddComponent<Collider>().isTrigger = true;
        return stop.transform;
    }

    // People waiting at a stop stand there; people to get off ride the bus (hidden).
    static Transform[] People(Transform stop, int count, bool waiting)
    {
        var people = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            // Person i stands at local (4, 0, i), so three people take z 0, 1 and 2 beside the
            // stop. Only waiting people stay active.
            people[i] = Ui.Thing((waiting ? "Waiting" : "Rider") + (i + 1), stop, new Vector3(4, 0, i)).transform;
            people[i].gameObject.SetActive(waiting);
        }
        return people;
    }

    static GameObject Bus(GameObject sparkle)
    {
        var bus = Ui.Thing("Truck1", null, Vector3.zero);
        // Tag Player and layer 8, the layer RegisterLevel names "Bus" and the door's DoorTrigger
        // targets.
        bus.tag = "Player";
        bus.layer = 8;
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<Collider>();
        bus.AddComponent<BusRoadInfo>();
        var smoke = Ui.Thing("EngineSmoke", bus.transform, new Vector3(0, 1, -4));
        // The engine smoke particle system is created under the bus and then deactivated.
        bus.AddComponent<CarMachineCtrl>().engineSmoke = smoke.AddComponent<ParticleSystem>();
        smoke.SetActive(false);
        // Two NOS effects sit left and right of the centre at x -0.5 and 0.5, both built inactive
        // by Effect.
        bus.AddComponent<NosControl>().nosEffects = new[] { Effect("NosLeft", bus, -0.5f), Effect("NosRight", bus, 0.5f) };
        var body = Ui.Thing("Body", bus.transform, Vector3.zero).AddComponent<MeshFilter>();
        body.sharedMesh = BodyMesh();
        var shake = bus.AddComponent<CarShakeSpark>();
        shake.isDeformable = true;
        shake.deformableMeshFilters = new[] { body };
        shake.contactSparkle = sparkle;
        shake.damageRadius = 1;
        // The bus adds its own "FristCamera" follow entry, with distance -1 and height 2. It sits
        // next to the level camera's entry of that name, which has distance 0.
        bus.AddComponent<OverrideYiliCamera>().followDatas.Add(new SmoothFollow.FollowData { name = "FristCamera", distance = -1, height = 2 });
        var driver = Ui.Thing("Driver", bus.transform, new Vector3(-0.6f, 1, 1.5f));
        driver.AddComponent<Animator>();
        driver.AddComponent<DriverMan>();
        // The minimap marker keeps to the bus's place and heading.
        var marker = Ui.Thing("MapMarker", bus.transform, new Vector3(0, 20, 0));
        // The marker sits 20 units above the bus, with the player type and the "BusIcon" sprite.
        var point = marker.AddComponent<MiniMapPoint>();
        point.type = MiniMapPoint.MiniPointType.Player;
        point.pointSptite = Ui.Sprite("BusIcon");
        marker.AddComponent<FixToTarget>().target = bus.transform;
        bus.AddComponent<PartyBus>();
        Ui.Thing("Connect", bus.transform, new Vector3(0, 0, -6));
        return bus;
    }

    static GameObject Effect(string name, GameObject bus, float x)
    {
        // A child 0.5 up and 2 behind the bus centre at the given x, returned inactive.
        var effect = Ui.Thing(name, bus.transform, new Vector3(x, 0.5f, -2));
        effect.SetActive(false);
        return effect;
    }

    // The body's front face around its centre vertex, and its back corners.
    static Mesh BodyMesh()
    {
        // Vertex 0 is the front centre (0, 0, 2). The loops then add, for each z and x, the bottom
        // corner then the top corner: 1 is (-1, -1, 2), 2 is (-1, 1, 2), 3 is (1, -1, 2) and 4 is
        // (1, 1, 2). Vertices 5 to 8 are the same corners at z -2. The four triangles 0-1-2,
        // 0-2-4, 0-4-3 and 0-3-1 fan around vertex 0, so Show prints 9 vertices, 4 triangles.
        var v = new List<Vector3> { new Vector3(0, 0, 2) };
        foreach (float z in new[] { 2f, -2f })
        {
            foreach (float x in new[] { -1f, 1f })
            {
                v.Add(new Vector3(x, -1, z));
                v.Add(new Vector3(x, 1, z));
            }
        }
        return new Mesh { vertices = v.ToArray(), triangles = new[] { 0, 1, 2, 0, 2, 4, 0, 4, 3, 0, 3, 1 } };
    }

    // Unity keeps unset inspector strings as "", which the dialog's checks expect.
    static GameObject Dialog()
    {
        var root = Ui.Node("Dialog", null);
        var d = root.AddComponent<InfoWindowsCtrl>();
        // The three strings are set together by one chained assignment.
        d.noFunction = d.watchadFunction = d.backcall = "";
        d.body = root.transform;
        // When bgImage's onShowEnd fires, PlayButton runs; the info text's tween does the same for
        // PlayButton2.
        d.bgImage = Ui.Tween(Ui.Image("Bg", root.transform).gameObject, "DialogBg", hidden: true);
        d.bgImage.onShowEnd.AddListener(d.PlayButton);
        d.info = Ui.Text("Info", root.transform);
        Ui.Tween(d.info.gameObject, "DialogInfo").onShowEnd.AddListener(d.PlayButton2);
        d.ok = DialogButton("Ok", root, d.Close);
        d.yes = DialogButton("Yes", root, d.OnYes);
        d.no = DialogButton("No", root, d.OnNo);
        d.buyOBJ = DialogButton("Buy", root, d.OnBuy);
        d.watchOBJ = DialogButton("Watch", root, d.OnWatchAd);
        // buttonimage is the Image on the Watch button, and noad and havead are the NoAd and
        // HaveAd sprites set beside it.
        d.buttonimage = d.watchOBJ.GetComponent<Image>();
        d.noad = Ui.Sprite("NoAd");
        d.havead = Ui.Sprite("HaveAd");
        d.closeButton = Ui.Button("Close", root.transform, d.Close).gameObject;
        return root;
    }

    static GameObject DialogButton(string name, GameObject dialog, UnityAction onClick)
    {
        // Each dialog button gets a tween named "Dialog" plus its name, such as "DialogOk" or
        // "DialogWatch".
        GameObject button = Ui.Button(name, dialog.transform, onClick).gameObject;
        Ui.Tween(button, "Dialog" + name);
        return button;
    }

    static GameObject DialogNoAd()
    {
        var root = Ui.Node("DialogNoAd", null);
        var d = root.AddComponent<InfoWindowsCtrl>();
        // A reduced dialog: useUpdate is off, only backcall is set to empty, and it has the
        // notAdCheckInternet text and an Ok button that closes.
        d.useUpdate = false;
        d.backcall = "";
        d.info = Ui.Text("Info", root.transform, InfoWindowsCtrl.notAdCheckInternet);
        d.ok = Ui.Button("Ok", root.transform, d.Close).gameObject;
        return root;
    }
}
