/*
 * Swaps the sprite of the Image on the same object between an active and an inactive look, and
 * resizes the image to fit that sprite. The Image is cached in Awake, so a call made before Awake
 * has run has no image to change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickChangeSprite : MonoBehaviour
{
    Button button;
    Image _iamge;

    public bool isActivate = false;

    public Sprite ActivateSprite;
    public Sprite NoActivateSprite;

    //按钮名字
    public string ButtonName;

    public void ChangeState(bool activate)
    {
        isActivate = activate;

        if (isActivate)
        {
            _iamge.sprite = ActivateSprite;
        }
        else
        {
            _iamge.sprite = NoActivateSprite;
        }
        _iamge.SetNativeSize();
    }

    /// <summary>
    /// Unlike ChangeState, this method and NoActivateState only swap the sprite and leave
    /// isActivate as it was.
    /// </summary>
    public void ActivateState()
    {
        _iamge.sprite = ActivateSprite;
        _iamge.SetNativeSize();
    }

    public void NoActivateState()
    {
        _iamge.sprite = NoActivateSprite;
        _iamge.SetNativeSize();
    }

    void Awake()
    {
        button = this.GetComponent<Button>();
        _iamge = this.GetComponent<Image>();
    }
}
