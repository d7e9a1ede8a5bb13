// The example's scenes, built in code as Unity would load them from scene files.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("Cover", Cover);
    }

    static void Loading()
    {
        var canvas = Ui.Node("Canvas", null);
        Ui.Text("LoadingText", canvas.transform, "Loading...");
        new GameObject("Loading").AddComponent<global::Loading>();
    }
}
