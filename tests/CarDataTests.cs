/*
 * Checks how the GDECarData values of the "Truck1" entry are kept. A setter writes to Host.Prefs
 * only a value that differs from the data file, a new lookup reads saved values back, and the
 * Reset_ methods and ResetAll drop saved values so the data file's values return. Each test runs
 * the Garage scene with Run.Example, changes values by clicking through the scene or by setting
 * properties, and then compares the changed object with a new lookup.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class CarDataTests
{
    /// <summary>
    /// Looks the entry up again on each call, so asserts made through it read what is stored, not
    /// just the fields of the object a test changed.
    /// </summary>
    static GDECarData Truck()
    {
        GDECarData data;
        GDEDataManager.DataDictionary.TryGetCustom("Truck1", out data);
        return data;
    }

    [Fact]
    public void GaragePaintIsKeptAcrossLoadsUntilReset()
    {
        string o = Run.Example("Garage", "click:CarTip", "wait:0.5", "click:CarTip2", "wait:0.5", "click:CarTip3", "load:Garage", "click:CarTip");

        Assert.Contains("CarInfo text=\"Bus 1\"", o);
        // After Garage is reloaded, the truck still has Paint2 as nowpaint, so the paint picked by
        // the clicks was saved. ResetAll then brings back Paint1 and removes every Prefs key that
        // starts with Truck1_.
        Assert.Equal("Paint2", Truck().nowpaint.Key);
        Assert.Equal(100, Truck().speed);

        Truck().ResetAll();
        Assert.Equal("Paint1", Truck().nowpaint.Key);
        Assert.DoesNotContain(Host.Prefs.Keys, k => k.StartsWith("Truck1_"));
    }

    [Fact]
    public void SettersKeepOnlyChangedValues()
    {
        Run.Example("Garage");
        var car = Truck();
        car.speed = 100;
        car.toshow = "Bus 1";
        // Both values equal those in the data file, so nothing is saved and Prefs stays empty.
        Assert.Empty(Host.Prefs);

        // speed goes from 100 to 110 by a get and then a set, and each change below is read back
        // through a new lookup.
        car.speed += 10;
        car.isunlcok = false;
        car.temppaint = car.paint_list[2];
        Assert.Equal(110, Truck().speed);
        Assert.False(Truck().isunlcok);
        Assert.Equal("Paint3", Truck().temppaint.Key);
    }

    [Fact]
    public void ResetsGoBackToTheDataFile()
    {
        Run.Example("Garage");
        var car = Truck();
        car.speed = 50;
        car.nowpaint = car.paint_list[1];
        car.money = 9;
        car.toshow = "Red bus";
        // The paint list is edited in place and then stored with Set_paint_list.
        car.paint_list.RemoveAt(0);
        car.Set_paint_list();

        car.Reset_speed();
        car.Reset_nowpaint();
        Assert.Equal(100, car.speed);
        Assert.Equal("Paint1", car.nowpaint.Key);
        Assert.Equal(100, Truck().speed);
        Assert.Equal("Paint1", Truck().nowpaint.Key);
        // Reset_speed and Reset_nowpaint leave the other saved values alone, so money is still 9.
        // Only ResetAll brings back 0, Bus 1 and all three paints, and leaves Prefs empty.
        Assert.Equal(9, Truck().money);

        car.ResetAll();
        Assert.Equal(0, car.money);
        Assert.Equal("Bus 1", car.toshow);
        Assert.Equal(new[] { "Paint1", "Paint2", "Paint3" }, car.paint_list.Select(p => p.Key));
        Assert.Equal(new[] { "Paint1", "Paint2", "Paint3" }, Truck().paint_list.Select(p => p.Key));
        Assert.Empty(Host.Prefs);
    }
}
