/*
 * Creates and removes minimap icons for MiniMapPoint objects. Each point keeps a reference to its
 * Image, so a second AddPoint does nothing and RemovePoint knows what to destroy.
 */
using UnityEngine;
using UnityEngine.UI;

// 小地图: 每个点一个图标
public class MiniMap : MonoBehaviour
{
    public static MiniMap single;

    void Awake()
    {
        single = this;
    }

    public void AddPoint(MiniMapPoint point)
    {
        if (point.inMiniMapUI != null)
        {
            return;
        }
        Image icon = new GameObject(point.name).AddComponent<Image>();
        // Passing false keeps the icon's local values, so it sits in the map's local space, sized
        // by the point's width and height.
        icon.transform.SetParent(transform, false);
        icon.sprite = point.pointSptite;
        icon.color = point.uiColor;
        icon.rectTransform.sizeDelta = new Vector2(point.width, point.height);
        point.inMiniMapUI = icon;
    }

    public void RemovePoint(MiniMapPoint point)
    {
        if (point.inMiniMapUI != null)
        {
            Destroy(point.inMiniMapUI.gameObject);
            point.inMiniMapUI = null;
        }
    }
}
