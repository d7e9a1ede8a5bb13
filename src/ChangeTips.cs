/*
 * Cycles an Image through a sprite array, swapping to the next sprite every changetime seconds and
 * fading it in from transparent over half a second.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class ChangeTips : MonoBehaviour
{
    public string[] strs;

    public int nowIndex = 0;

    public Image tipsImage;

    public Sprite[] tipsSprite;

    public float changetime = 2f;

    // Use this for initialization
    void Start()
    {
        nowIndex = Random.Range(0, strs.Length);
        Change();
    }

    void Change()
    {
        nowIndex++;
        if (nowIndex >= tipsSprite.Length)
        {
            nowIndex = 0;
        }

        tipsImage.sprite = tipsSprite[nowIndex];
        // Change reschedules itself on each call, so the single call from Start keeps the rotation
        // going.
        Invoke("Change", changetime);
        tipsImage.color = new Color(tipsImage.color.r, tipsImage.color.g, tipsImage.color.b, 0);
        tipsImage.DOFade(1, 0.5f);
    }
}
