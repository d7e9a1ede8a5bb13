/*
 * Tutorial tip button for the garage: each click handler drives the Garage singleton and hides
 * this tip's GameObject; all of them except OnGoClick also schedule NextTip half a second later.
 */
using UnityEngine;

public class tipSHow : MonoBehaviour {
	public string nextTip;
	public void OnClick(int num){
		Garage.single.CarControl.JumpTo(num);
		Garage.single.nowCar = num;
		Garage.single.FreashPage();
		// Invoke finds NextTip by its string name, so renaming the method stops the call.
		Invoke("NextTip", 0.5f);
		gameObject.SetActive(false);
	}
	public void OnPaintClick(int num){
		Garage.single.paintItemControl.JumpTo(num);
		Garage.single.paintScroller.RefreshActive();
		Garage.single.PaintDragEnd(num);
		Invoke("NextTip", 0.5f);
		gameObject.SetActive(false);
	}
	public void OnGoClick(){
		Garage.single.Play();
		gameObject.SetActive(false);
	}
	public void OnPaintIconClick(){
		Garage.single.PaintClick();
		Invoke("NextTip", 0.5f);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Calls the Garage method whose name equals nextTip; any other value, including null, does
	/// nothing.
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
