// The example's "Cover" scene (the menu).
using UnityEngine;

public static partial class Scenes
{
    static void Cover()
    {
        Main.Sington();
        var canvas = Ui.Node("Canvas", null);
        var money = Ui.Text("moneyShow", canvas.transform, "0");
        money.gameObject.AddComponent<moneyShow>().text = money;
    }
}
