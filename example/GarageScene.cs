// The example's "Garage" (car, paint and the tutorial tips) and "SceneSelect" (the level list) scenes.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void RegisterGarage()
    {
        // Registers the two scene builders by name and the "level select_up" sprite as a resource.
        Host.RegisterScene("Garage", Garage);
        Host.RegisterScene("SceneSelect", SceneSelect);
        Host.RegisterResource("level select_up", Ui.Sprite("level select_up"));
    }

    static SelectType1 Pages(string name, Transform parent, int pages, float distance)
    {
        // The cast throws if the node's transform is not a RectTransform. The pager gets that
        // rect, its page count and the distance between pages, such as 2 pages 1280 apart for the
        // level list.
        var rect = (RectTransform)Ui.Node(name, parent).transform;
        var pager = rect.gameObject.AddComponent<SelectType1>();
        pager.rectTransfrom = rect;
        pager.maxPage = pages;
        pager.pageDistance = distance;
        return pager;
    }

    static Button Enter(string name, Transform parent, string scene, bool isLoad)
    {
        // Returns the button so callers can add more to it, as Garage adds a ButtonScaleTween to
        // its shop button.
        var button = Ui.Button(name, parent);
        var enter = button.gameObject.AddComponent<EnterSceneScript>();
        enter.sceneName = scene;
        enter.isLoad = isLoad;
        button.onClick.AddListener(enter.OnClick);
        return button;
    }

    static void Garage()
    {
        var canvas = Ui.Node("Canvas", null).transform;
        var garage = Ui.Node("Garage", canvas).AddComponent<global::Garage>();
        garage.CarControl = Pages("Cars", canvas, 1, 400);
        Ui.Image("Truck1", garage.CarControl.transform, "Truck1");
        garage.paintItemControl = Pages("Paints", canvas, 3, 200);
        // Paint1 to Paint3 go under the paint pager. Each ClickChangeSprite is added to
        // garage.paintScroller.items, which must already exist once the Garage component is added.
        for (int i = 1; i <= 3; i++)
        {
            var item = Ui.Button("Paint" + i, garage.paintItemControl.transform).gameObject.AddComponent<ClickChangeSprite>();
            item.ActivateSprite = Ui.Sprite("paint_on");
            item.NoActivateSprite = Ui.Sprite("paint_off");
            garage.paintScroller.items.Add(item);
        }
        garage.carInfo = Ui.Text("CarInfo", canvas);

        // The tutorial: pick the bus, try a paint and take it, another one, then Go.
        GameObject Tip(string name, string next, Action<tipSHow> click, bool shown = false)
        {
            // Hides every tip button but the first. A click passes that button's own tipSHow to
            // the given action, and nextTip names the next tip in the chain, empty for the last.
            var button = Ui.Button(name, canvas);
            var tip = button.gameObject.AddComponent<tipSHow>();
            tip.nextTip = next;
            button.onClick.AddListener(() => click(tip));
            button.gameObject.SetActive(shown);
            return button.gameObject;
        }
        // CarTip is the only tip shown at the start and the only one not stored on garage.
        Tip("CarTip", "ShowGarege_CarTip2", t => t.OnClick(0), true);
        garage.carTip2 = Tip("CarTip2", "ShowGarege_CarTip3", t => t.OnPaintClick(1));
        garage.carTip3 = Tip("CarTip3", "ShowGarege_PaintTip2", t => t.OnPaintIconClick());
        garage.paintTip2 = Tip("PaintTip2", "ShowGarege_PaintTip3", t => t.OnPaintClick(2));
        garage.paintTip3 = Tip("PaintTip3", "ShowGarege_PaintTip4", t => t.OnPaintIconClick());
        garage.paintTip4 = Tip("GoTip", "", t => t.OnGoClick());

        Enter("ShopButton", canvas, "Shop", true).gameObject.AddComponent<ButtonScaleTween>();
        Enter("GarageButton", canvas, "Garage", true);
    }

    static void SceneSelect()
    {
        var canvas = Ui.Node("Canvas", null).transform;
        var list = Pages("List", canvas, 2, 1280);
        list.upImage = Ui.Image("Up", canvas, "level select_up_off");
        var maker = list.gameObject.AddComponent<LevelListMaker>();
        maker.pagebg = Ui.Image("PageBg", list.transform, "page").gameObject;
        var level = Ui.Image("Level", list.transform, "level");
        level.rectTransform.anchoredPosition = new Vector2(-300, 125);
        level.gameObject.AddComponent<setrssss>();
        maker.copyLevel = level.gameObject;
        // Twelve copies of the Level image is twice the 3 by 2 tile grid, and the pager has two
        // pages. The y distance is negative.
        maker.tileX = 3;
        maker.tileY = 2;
        maker.tileXDistance = 300;
        maker.tileYDistance = -250;
        maker.makeNumber = 12;
        maker.autoMaker = true;

        Enter("HomeButton", canvas, "Cover", false);
        Ui.Text("Tip", canvas, "Drag the list to turn the page").gameObject.AddComponent<Tip>();
    }
}
