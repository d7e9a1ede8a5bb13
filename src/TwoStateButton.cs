/*
 * Swaps the Image sprite on this same GameObject between the normal and selected sprites.
 */
using UnityEngine;
using UnityEngine.UI;

// 两种状态的按钮: 普通 / 选中换图
public class TwoStateButton : MonoBehaviour
{
    public string buttonName;
    public Sprite normalSprite, selectSprite;

    public void ChangeToSelect()
    {
        GetComponent<Image>().sprite = selectSprite;
    }

    public void ChangeToNormal()
    {
        GetComponent<Image>().sprite = normalSprite;
    }
}
