// The example's "Loading" and "Cover" (menu) scenes.
using UnityEngine;

public static partial class Scenes
{
    static void Loading()
    {
        var canvas = Ui.Node("Canvas", null);
        Ui.Text("LoadingText", canvas.transform, "Loading...");
        new GameObject("Loading").AddComponent<global::Loading>();
    }

    static void Cover()
    {
        Main.Sington();
        var canvas = Ui.Node("Canvas", null);
        var money = Ui.Text("moneyShow", canvas.transform, "0");
        money.gameObject.AddComponent<moneyShow>().text = money;
    }
}
