/*
 * Plays the level scene "1" through Run.Example scripts and checks the in-level controls: pause,
 * camera views, music, nitro, gears, free mode, oil, collision dents, the door and the trailer.
 * Level puts the scene name in front of the steps, Driving first runs Drive so the bus has
 * control, and Free switches to free mode and loads level 1. The static properties read live
 * singletons, so they report the state of the most recent run. Some tests act on the host directly
 * with Host.Step, Host.Run and Host.Trigger instead of script steps.
 */
using System;
using System.Linq;
using CnControls;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class LevelControlTests
{
    /// <summary>
    /// Bus is the spawned bus clone; Hard is a collision step from a Taxi with the value 0,0,-100,
    /// the largest hit used here.
    /// </summary>
    const string Bus = "Truck1(Clone)", Hard = "hit:Truck1(Clone)=Taxi@0,0,-100";
    /// <summary>
    /// Boards at the stop, lets the four-second boarding finish, then presses Start so the bus can
    /// be driven.
    /// </summary>
    static readonly string[] Drive = { "enter:OnStop=" + Bus, "click:OnBus", "wait:4", "click:Start", "wait:1" };

    static CarParkGameRule Rule => CarParkGameRule.single;
    static GDEUserDataData User => Main.Sington().GetUserData();
    static Rigidbody Body => Rule.userCar.GetComponent<Rigidbody>();
    static SmoothFollow.FollowData View => Rule.followCamera.nowFollowData;
    static Vector3 Scale(string name) => Runner.Find(name).transform.localScale;

    static string Level(params string[] steps) => Run.Example(new[] { "1" }.Concat(steps).ToArray());
    static string Driving(params string[] steps) => Level(Drive.Concat(steps).ToArray());
    static string Free(params string[] steps) => Level(new[] { "mode:free", "load:1", "wait:1" }.Concat(steps).ToArray());

    /// <summary>
    /// Reads the Truck1 record from the game data, where nitro changes the speed (100 normally, 110
    /// during nitro).
    /// </summary>
    static float CarSpeed()
    {
        GDEDataManager.DataDictionary.TryGetCustom("Truck1", out GDECarData car);
        return car.speed;
    }

    /// <summary>
    /// Checks only the base layer's current state.
    /// </summary>
    static bool Driver(string state) => Runner.Find("Driver").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    // The front centre vertex of the bus body, and how far each vertex moved from the data.
    static float[] Dents()
    {
        // Compared index by index with the unmodified prefab mesh, so both must have the same
        // vertex order.
        Vector3[] now = Runner.Find(Bus + "/Body").GetComponent<MeshFilter>().sharedMesh.vertices;
        Vector3[] was = Resources.Load<GameObject>("Bus/Truck1").transform.Find("Body").GetComponent<MeshFilter>().sharedMesh.vertices;
        return now.Select((v, i) => (v - was[i]).magnitude).ToArray();
    }

    [Fact]
    public void InLevelControlsWorkWhileDriving()
    {
        string o = Driving("click:PauseButton", "wait:1", "click:Resume", "click:View3", "click:Angle45", "click:Music", "click:Nitro",
            "click:D", "press:Gas", "press:Right", "wait:0.5");

        // The timer runs while playing but has only lost a couple of seconds here.
        Assert.InRange(Rule.time, 117, 118.5f);
        Assert.Contains("View3 sprite=View3On", o);
        // With the near back view, Angle45 turns the camera to -45.
        Assert.Equal(("CarBack", -45f), (View.name, View.angleOffset.y));
        Assert.Equal("Road2", MasterAudio.ClipPlaying);
        Assert.Equal(110, CarSpeed());
        // Nitro triples the bus's velocity to 10 along z.
        Assert.Equal(10, Body.velocity.z, 3);
        // Line endings are normalised so the indented hierarchy line matches.
        Assert.Contains("  NosLeft\n", o.Replace("\r", ""));
        // Gear D flips the held gas to -1.
        Assert.Equal(-1, CnInputManager.GetAxis("Vertical"));
        Assert.True(Driver("DriveTurnRight"));
    }

    [Fact]
    public void PauseStopsTimeAndInputOnlyWhileTheBusHasControl()
    {
        // Before the engine gives control, the pause button does nothing.
        Level("click:PauseButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Rule.uiCtrl.pause.activeSelf);

        // Pausing freezes time and zeroes both input axes, even with keys held.
        Driving("press:Gas", "click:PauseButton", "press:Left", "wait:1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((0f, 0f), (CnInputManager.GetAxis("Vertical"), CnInputManager.GetAxis("Horizontal")));

        // Resume restores the gas that is still held.
        Driving("press:Gas", "click:PauseButton", "click:Resume");
        Assert.Equal(1, CnInputManager.GetAxis("Vertical"));
    }

    [Fact]
    public void ViewsCycleWithAFadeIntoAndOutOfTheFirstPersonView()
    {
        // Each case: how many NextView clicks, the view reached and, for the back view only, the
        // camera position.
        var cases = new[] { (1, "FristCamera", new Vector3(0, 5, 1)), (2, "Top", new Vector3(0, 23, -1)), (3, "CarBack", new Vector3(0, 8, -10)) };
        foreach ((int n, string name, Vector3 pose) in cases)
        {
            // Each click waits 0.6 s for the previous fade; the final 0.4 s lets the last change
            // settle.
            Driving(Enumerable.Repeat(new[] { "wait:0.6", "click:NextView" }, n).SelectMany(s => s).Append("wait:0.4").ToArray());
            Assert.Equal(name, View.name);
            // Distance -1 marks the first-person view, 1 the top view, 10 the back view.
            Assert.Equal(n == 1 ? -1 : n == 2 ? 1 : 10, View.distance);
            // Only the back view must sit at its pose; the other views must not.
            Assert.Equal(n == 3, (Rule.followCamera.transform.position - pose).magnitude < 0.01f);
            // The bus info panel is hidden only in first person.
            Assert.Equal(n == 1 ? Vector3.zero : Vector3.one, Scale("BusInfo"));
            // Stored as n mod 3, so the third click returns to camera 0.
            Assert.Equal(n % 3, PlayerPrefs.GetInt("NowCamera"));
        }
    }

    [Fact]
    public void BackViewButtonsSwitchFarNearAndTurnOnlyTheNearView()
    {
        // The far back view ignores the angle buttons.
        Driving("click:View3", "click:BackFar", "click:Angle45", "wait:0.1");
        Assert.Equal(("CarBack2", 0f), (View.name, View.angleOffset.y));

        // Switching back to near re-enables turning, and Angle0 returns it to 0.
        string o = Driving("click:View1", "click:BackFar", "click:View3", "click:BackNear", "click:Angle45", "wait:0.1", "click:Angle0", "wait:0.1");
        Assert.Equal(("CarBack", 0f), (View.name, View.angleOffset.y));
        Assert.Contains("View1 sprite=View1\n", o.Replace("\r", ""));
        Assert.Contains("View3 sprite=View3On", o);
    }

    [Fact]
    public void NextMusicStopsPastTheEndAndStartsOverInEachMode()
    {
        // Each case: the runner for the mode, its playlist and its first clip.
        foreach ((Func<string[], string> run, string list, string first) in new (Func<string[], string>, string, string)[]
            { (s => Level(s), "game1", "Road1"), (s => Free(s), "Freemode", "Town1") })
        {
            // Two clicks run past the end and stop the music with index -1; a third starts the
            // list again from its first clip.
            run(new[] { "wait:1", "click:Music", "click:Music" });
            Assert.Null(MasterAudio.PlaylistPlaying);
            Assert.Equal(-1, Rule.nowMuiscIndex);

            run(new[] { "wait:1", "click:Music", "click:Music", "click:Music" });
            Assert.Equal((list, first), (MasterAudio.PlaylistPlaying, MasterAudio.ClipPlaying));
        }
    }

    [Fact]
    public void NitroRaisesCarSpeedForFiveSecondsAndTriplesAMovingBus()
    {
        Driving("click:Nitro", "wait:1");
        // The bus started at 10/3, so nitro triples it to 10.
        Assert.Equal(new Vector3(0, 0, 10), Body.velocity);
        Assert.Equal(110, CarSpeed());
        Assert.Contains("Nos", MasterAudio.SoundsPlaying);

        // A second nitro after the first ends raises speed to 110 again, with the velocity back at
        // 10.
        Driving("click:Nitro", "wait:5.1", "click:Nitro", "wait:1");
        Assert.Equal(110, CarSpeed());
        Assert.Equal(10, Body.velocity.z, 3);

        // Pausing does not hold back the five-second end: speed returns to 100, velocity to a
        // third, and the sound and flames stop.
        Driving("click:Nitro", "click:PauseButton", "wait:5.1");
        Assert.Equal(100, CarSpeed());
        Assert.Equal(10f / 3, Body.velocity.z, 3);
        Assert.DoesNotContain("Nos", MasterAudio.SoundsPlaying);
        Assert.False(Rule.userCar.transform.Find("NosLeft").gameObject.activeSelf);
    }

    [Fact]
    public void GearFlipsTheGasAxisAndTheDriverFollowsSteering()
    {
        // D flips the gas axis, steering left plays the left-turn state, and the D button hides
        // itself.
        Driving("press:Gas", "click:D", "press:Left", "wait:0.1");
        Assert.Equal(-1, CnInputManager.GetAxis("Vertical"));
        Assert.True(Driver("DriveTurnLeft"));
        Assert.Throws<ArgumentException>(() => Runner.Find("D"));

        // R flips the axis back; releasing the steering returns the driver to idle.
        Driving("press:Gas", "click:D", "click:R", "press:Right", "wait:0.1", "release:Right", "wait:0.1");
        Assert.Equal(1, CnInputManager.GetAxis("Vertical"));
        Assert.True(Driver("IdleDrive"));
    }

    [Fact]
    public void FreeModePaysCheckpointsAndQuitsWithCountTimesReward()
    {
        // Only the bus's two checkpoints count; the Taxi's does not. Two times a reward of 500
        // gives 1000, added to the starting 1000 for 2000.
        string o = Free("wait:1", "enter:CheckPoint1=" + Bus, "enter:CheckPoint3=Taxi", "enter:CheckPoint2=" + Bus, "click:Nitro",
            "click:ResetPosition", "click:QuitFree", "wait:1", "click:Yes", "wait:2");

        // ResetPosition puts the bus at its start and stops it, even during nitro.
        Assert.Equal(new Vector3(0, 6, -50), Rule.userCar.transform.position);
        Assert.Equal(Vector3.zero, Body.velocity);
        Assert.InRange(Rule.time, 4, 4.6f);
        Assert.Equal(2000, User.money);
        Assert.Contains("TimeMoney text=\"1000\"", o);
        Assert.Contains("TimeInfo text=\"x2,x500\"", o);
        // Free mode shows its own result and hides the stars.
        Assert.Equal(Vector3.one, Scale("Win/Result/FreeResult"));
        Assert.Equal(Vector3.zero, Scale("Win/Result/Star1"));
    }

    [Fact]
    public void EmptyOilStopsTheBusInFreeModeOnly()
    {
        foreach (bool free in new[] { true, false })
        {
            if (free)
            {
                Free();
            }
            else
            {
                Driving();
            }
            // With no oil and one 0.1 s step, only free mode zeroes the velocity; story mode keeps
            // it.
            User.gameOil = 0;
            Body.velocity = Vector3.forward;
            Host.Step(0.1f);
            Assert.Equal(free ? Vector3.zero : Vector3.forward, Body.velocity);
        }
    }

    [Fact]
    public void HardHitSparksAndDentsCarDeadFails()
    {
        // Two hard hits, then CarDead called directly.
        string o = Level("wait:0.1", Hard, "wait:0.1", Hard, "wait:0.1", "call:GameRule.CarDead", "wait:1.1", "show", "wait:2");

        Assert.Contains("MasterAudio: PlaySound DefaultCarImpact", o);
        // Each hit plays one free sparkle at the contact point.
        var sparks = Runner.Find(Bus).GetComponentsInChildren<ParticleSystem>().Where(p => p.name == "Sparkle(Clone)" && p.isPlaying).ToList();
        Assert.Equal(2, sparks.Count);
        // Both sparks sit at the same contact point, (0, 3, 2.5).
        Assert.All(sparks, p => Assert.Equal(new Vector3(0, 3, 2.5f), p.transform.position));
        Assert.True(Dents()[0] > 0.4f);
        Assert.Contains("Info text=\"Accident!\"", o);
        // Death slows time to 0.5 before the fail screen freezes it at 0.
        Assert.Contains("timeScale 0.5", o);
        Assert.True(Rule.uiCtrl.fail.activeSelf && Rule.isFail);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DamageStaysWithinRadiusAndCapAndNeedsAHardEnoughHit()
    {
        // The expected front dent is a hundredth of the hit: 10 gives 0.1 and 5 gives 0.05, 100 is
        // capped at 0.5, 4.9 is too weak and a sideways 30 misses the vertex.
        var cases = new (string hit, float min, float max)[]
        {
            (Hard, 0.499f, 0.501f),
            ("0,0,-10", 0.098f, 0.102f),
            ("0,0,-5", 0.048f, 0.052f),
            ("0,0,-4.9", 0, 0),
            ("30,0,0", 0, 0)
        };
        foreach ((string hit, float min, float max) in cases)
        {
            // Plain vectors are wrapped into a Taxi hit on the bus.
            Level("wait:0.1", hit.StartsWith("hit") ? hit : "hit:" + Bus + "=Taxi@" + hit, "wait:0.1");
            float[] dents = Dents();
            Assert.InRange(dents[0], min, max);
            // All other vertices must stay as in the prefab.
            Assert.All(dents.Skip(1), d => Assert.Equal(0, d));
        }
    }

    [Fact]
    public void DoorOpensForTheBusCapsItsSpeedAndClosesWhenItLeaves()
    {
        // A Taxi does not open the door; scale zero is the closed leaf.
        Driving("click:Nitro", "enter:Door=Taxi", "wait:0.5");
        Assert.Equal(Vector3.zero, Scale("LeftLeaf"));

        Driving("click:Nitro", "enter:Door=" + Bus, "wait:0.5");
        Assert.Equal(Vector3.one, Scale("RightLeaf"));
        // Inside the open door the bus is capped at 2 along z, even with nitro.
        Assert.Equal(new Vector3(0, 0, 2), Body.velocity);

        // A Taxi leaving does not close the door for the bus.
        Driving("enter:Door=" + Bus, "wait:0.5", "exit:Door=Taxi", "wait:0.5");
        Assert.Equal(Vector3.one, Scale("LeftLeaf"));
        Assert.Equal(Vector3.zero, Body.velocity);

        Driving("enter:Door=" + Bus, "wait:0.5", "exit:Door=" + Bus, "wait:0.5");
        Assert.Equal(Vector3.zero, Scale("LeftLeaf"));

        // A second part of the bus comes in while the door is open: the door stays open until it leaves too.
        Driving("enter:Door=" + Bus, "wait:0.5");
        GameObject door = Runner.Find("Door"), body = Runner.Find(Bus + "/Body");
        // Gives the body a collider so it can act as a second trigger occupant.
        body.AddComponent<Collider>();
        Host.Trigger(door, body, true);
        // The root leaving alone does not close the door while the body is still inside.
        Host.Trigger(door, Runner.Find(Bus), false);
        Host.Run(0.5f);
        Assert.Equal(Vector3.one, Scale("LeftLeaf"));
        Host.Trigger(door, body, false);
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, Scale("LeftLeaf"));
    }

    [Fact]
    public void SmallBehavioursInTheLevel()
    {
        // Point3 enters Point2, and the trailer is parked onto the bus.
        string o = Level("enter:Point2=Point3", "call:Trailer.ParkOK=" + Bus);
        GameObject bus = Runner.Find(Bus), trailer = Runner.Find("Trailer");

        // The minimap marker follows the bus.
        Assert.Equal(bus.transform.position, Runner.Find(Bus + "/MapMarker").transform.position);
        Assert.Contains("  MiniMap\n    MapMarker sprite=BusIcon", o.Replace("\r", ""));
        // Hiding the marker leaves the minimap with no children.
        Runner.Find(Bus + "/MapMarker").SetActive(false);
        Assert.Equal(0, Runner.Find("MiniMap").transform.childCount);

        Assert.DoesNotContain("Point1", o);
        // Point3 arriving removes it, linking Point2 straight to Point4.
        Assert.Equal("Point4", Runner.Find("Point2").GetComponent<RoadPoint>().next.name);
        Assert.Throws<ArgumentException>(() => Runner.Find("Point3"));

        // The parked trailer sits at (0, 3, -6), jointed to the bus body and under physics.
        Assert.Equal(new Vector3(0, 3, -6), trailer.transform.position);
        Assert.Same(Body, trailer.GetComponent<CharacterJoint>().connectedBody);
        Assert.Same(trailer, bus.GetComponent<PartyBus>().nowConnetBody);
        Assert.False(trailer.GetComponent<Rigidbody>().isKinematic);
    }
}
