using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
/// <summary>
/// Tweener button scale.
/// </summary>
public class ButtonScaleTween : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerExitHandler
{

    /// <summary>The scale target.</summary>
    public Vector3 scaleTarget = new Vector3(1.1f,1.1f,1.1f);
    /// <summary>The tween time.</summary>
    public float tweenTime = 0.3f;

    public Ease ease = Ease.OutExpo;
    public Vector3 oldScale = Vector3.one;
    // Start is called before the first frame update
    void Start()
    {
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        transform.DOScale(scaleTarget, tweenTime).SetEase(ease).SetUpdate(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.DOScale(oldScale, tweenTime).SetEase(ease).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(oldScale, tweenTime).SetEase(ease).SetUpdate(true);
    }
}
