/*
 * Marker settings for one object on the minimap; the component adds itself to MiniMap.single when
 * started or enabled and removes itself when disabled, doing nothing if no minimap exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType
    {
        Player,Other
    }
    public Sprite pointSptite;
    public Image inMiniMapUI;
    public MiniPointType type = MiniPointType.Other;
    public Color uiColor = Color.white;
    public bool alwaysShow = true;
    public float width = 32;
    public float height = 32;
    void Start()
    {
        if(MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }
    void OnEnable()
    {

        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }
    private void OnDisable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.RemovePoint(this);
        }
    }
}
