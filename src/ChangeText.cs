/*
 * Cycles a UI Text through strs. Change reschedules itself with Invoke every changetime seconds,
 * and DOTween fades each new string in from transparent over half a second.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeText : MonoBehaviour {
	public string[] strs;

	public int nowIndex;
	public float changetime=2;

	void Start () {
		// Change increments before showing, so a random index of 2 with three strings wraps to 3 →
		// 0 and shows strs[0] first.
		nowIndex=Random.Range (0, strs.Length);
		Change ();
	}
	
	void Change () {
		nowIndex++;
		if (nowIndex >= strs.Length) {
			nowIndex=0;		
		}
		GetComponent<UnityEngine.UI.Text> ().text = strs [nowIndex];
		Invoke ("Change", changetime);
		GetComponent<UnityEngine.UI.Text>().color=new Color(GetComponent<UnityEngine.UI.Text>().color.r,GetComponent<UnityEngine.UI.Text>().color.g,GetComponent<UnityEngine.UI.Text>().color.b,0);
		GetComponent<UnityEngine.UI.Text>().DOFade(1,0.5f);
	}

}
