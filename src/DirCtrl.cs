/*
 * Flips a dpad axis between its plain value and its negated value. OnUp sets the multiplier to 1
 * and shows dButton; OnDown sets it to -1 and shows rButton. Start begins in the OnUp state.
 */
using UnityEngine;

public class DirCtrl : MonoBehaviour {
		public CnControls.DpadAxis button;
		public TwoStateButton dButton;
		public TwoStateButton rButton;
		// Use this for initialization
		void Start () {
				OnUp ();
		}
	public void OnUp () {
		button.AxisMultiplier = 1;
		rButton.gameObject.SetActive (false);
		dButton.gameObject.SetActive (true);
	}
	
	public void OnDown () {
		rButton.gameObject.SetActive (true);
		dButton.gameObject.SetActive (false);
		button.AxisMultiplier = -1;
	}
}
