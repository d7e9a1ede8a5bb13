using UnityEngine;

public class tipSHow : MonoBehaviour {
	public string nextTip;
	public void OnClick(int num){
		int i = num;
		Garage.single.CarControl.JumpTo(i);
		Garage.single.nowCar = i;
		Garage.single.FreashPage();
		// The next tip is scheduled half a second out, then this tip hides.
		Invoke("NextTip", 0.5f);
		gameObject.SetActive(false);
	}
	public void OnPaintClick(int num){
		int i = num;
		Garage.single.paintItemControl.JumpTo(i);
		Garage.single.paintScroller.RefreshActive();
		Garage.single.PaintDragEnd(i);
		Invoke("NextTip", 0.5f);
		gameObject.SetActive(false);
	}
	public void OnGoClick(){
		// Unlike the other handlers, this one schedules no next tip.
		Garage.single.Play();
		gameObject.SetActive(false);
	}
	public void OnPaintIconClick(){
		Garage.single.PaintClick();
		Invoke("NextTip", 0.5f);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// nextTip must match one of these names exactly. Any other value shows no further tip.
	/// </summary>
	void NextTip(){
		if (nextTip == "ShowGarege_CarTip2")
			Garage.single.ShowGarege_CarTip2();
		else if (nextTip == "ShowGarege_CarTip3")
			Garage.single.ShowGarege_CarTip3();
		else if (nextTip =="ShowGarege_PaintTip2")
			Garage.single.ShowGarege_PaintTip2();
		else if (nextTip =="ShowGarege_PaintTip3")
			Garage.single.ShowGarege_PaintTip3();
		else if (nextTip =="ShowGarege_PaintTip4")
			Garage.single.ShowGarege_PaintTip4();
	}
}
