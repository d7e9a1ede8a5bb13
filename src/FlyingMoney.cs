/*
 * Plays a fly-to-wallet effect in three phases. PlayAnim clones targetText under the same parent
 * and floats it up by moveUpDistance. Anim2 then reparents the clone to the Money FinalPosition
 * and moves it there. Anim3 fades the clone out and destroys it. The phases split animTime by
 * fraction, and each tween uses SetUpdate(true), so it runs on unscaled time and continues while
 * the game is paused.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class FlyingMoney : MonoBehaviour
{
    public Transform targetText;
    private Transform _targetObj;
    public float animTime = 2f;

    public float moveUpDistance = 20;
    public float moveUpTimePecent = 0.4f;
    private float disappearTimepesent = 0.1f;

    public Ease loopType = Ease.OutExpo;

    void Start()
    {



    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if(targetText)
        {
            _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);
            // This local copy is what the callback captures, since _targetObj is a field that a
            // later PlayAnim call overwrites.
            var _moneyObj = _targetObj;
            _targetObj.gameObject.SetActive(true);
            _targetObj.parent = targetText.parent;
            _targetObj.localScale = Vector3.one;
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime* moveUpTimePecent)
                    .SetUpdate(true).OnComplete(() => Anim2(_moneyObj));
        }
    }

    public void Anim2(Transform _targetObj)
    {
        // This is the share of animTime left after the rise and the fade. With animTime 2, a 0.4
        // rise and a 0.1 fade, the move takes 2*(1-0.4-0.1) = 1 second.
        float _tmpAnimTime = animTime*(1-moveUpTimePecent-disappearTimepesent);
        if (FinalPosition.GetFinalPosition(FinalPosition.PositionType.Money) != null)
        {
            var target = FinalPosition.GetFinalPosition(FinalPosition.PositionType.Money).transform;
            _targetObj.SetParent(target);
            _targetObj.DOMove(target.position, _tmpAnimTime)
                .SetUpdate(true).OnComplete(() => Anim3(_targetObj)).SetEase(loopType);
        }
        else
        {
            Anim3(_targetObj);
        }
    }

    public void Anim3(Transform _targetObj)
    {
        if (_targetObj.GetComponent<CanvasGroup>())
        {
            _targetObj.GetComponent<CanvasGroup>().DOFade(0f, animTime*disappearTimepesent).SetUpdate(true)
                .OnComplete(() => { Destroy(_targetObj.gameObject); });
        }
        else
        {
            _targetObj.gameObject.AddComponent<CanvasGroup>().DOFade(0f, animTime*0.1f).SetUpdate(true)
                .OnComplete(() => { Destroy(_targetObj.gameObject); });
        }

    }




}
