/*
 * When the follow camera's current data is named "CarBack", Update sets its Y angle offset every
 * frame: -45 if useAngel is on, otherwise 0. X and Z stay as they were. SmoothFollow must be on
 * the same GameObject.
 */
using UnityEngine;

public class CarBackCameraDeal : MonoBehaviour {

	public bool useAngel;
	private SmoothFollow followcamera;//查找SmoothFollow脚本
	// Use this for initialization
	void Start () {
		followcamera = GetComponent<SmoothFollow> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (useAngel) {
			if(followcamera.nowFollowData.name=="CarBack"){
				followcamera.nowFollowData.angleOffset=new Vector3(followcamera.nowFollowData.angleOffset.x,-45,followcamera.nowFollowData.angleOffset.z);
			}
		} else {
			if(followcamera.nowFollowData.name=="CarBack"){
				followcamera.nowFollowData.angleOffset=new Vector3(followcamera.nowFollowData.angleOffset.x,0,followcamera.nowFollowData.angleOffset.z);
			}
		}
	}
}
