/*
 * Runs the same rise, fly and fade sequence as FlyingMoney, but aims at a configurable
 * FinalPosition type. The cloned text rises for animTime*moveUpTimePecent, flies to the marker,
 * then fades over animTime*disappearTimepesent and is destroyed. With playAnim2 off or no matching
 * marker enabled, the clone fades where it rose.
 */
using UnityEngine;
using DG.Tweening;

public class GetRewardAnim : MonoBehaviour
{
    public FinalPosition.PositionType finalPositionType;

    public Transform targetText;
    public float animTime = 2f;
    public float moveUpDistance = 40;
    public float moveUpTimePecent = 0.5f;
    private float disappearTimepesent = 0.1f;
    public Ease loopType = Ease.OutExpo;

    public bool playAnim2 = true;

    void Start()
    {



    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if(targetText)
        {
            var _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);
            _targetObj.gameObject.SetActive(true);
            _targetObj.SetParent(targetText.parent);
            _targetObj.localScale = Vector3.one;
            // With the defaults (animTime 2, moveUpTimePecent 0.5) the rise takes 1 s, the flight
            // 0.8 s and the fade 0.2 s, all on unscaled time.
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime* moveUpTimePecent).SetUpdate(true).OnComplete(()=> Anim2(_targetObj));
        }
    }

    public void Anim2(Transform _targetObj)
    {
        float _tmpAnimTime = animTime*(1-moveUpTimePecent-disappearTimepesent);

		FinalPosition _finalPosition = FinalPosition.GetFinalPosition(finalPositionType);

		if (_finalPosition != null && playAnim2) {
			_targetObj.SetParent(_finalPosition.transform);
			_targetObj.DOMove (_finalPosition.transform.position, _tmpAnimTime).SetUpdate (true).OnComplete (() => Anim3 (_targetObj)).SetEase (loopType);
		} 
		else 
		{
			Anim3(_targetObj);
		}
    }

    public void Anim3(Transform _targetObj)
    {
		CanvasGroup cg = _targetObj.GetComponent<CanvasGroup> ();
		if (cg == null)
			cg = _targetObj.gameObject.AddComponent<CanvasGroup> ();
		cg.DOFade(0f, animTime*disappearTimepesent).SetUpdate(true).OnComplete(() => Destroy(_targetObj.gameObject));
    }




}
