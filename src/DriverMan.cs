/*
 * Plays steering animations from the CnControls horizontal axis. A positive value cross-fades to
 * DriveTurnRight, a negative value to DriveTurnLeft, and zero to IdleDrive, each over 0.1 s.
 */
using UnityEngine;
using CnControls;

public class DriverMan : MonoBehaviour {
	
	private Animator animator;
	
	private float oldAxis = 0;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (CnInputManager.GetAxis ("Horizontal") > 0) {
			AnimatorStateInfo ai = animator.GetCurrentAnimatorStateInfo (0);
			// The layer-0 state check stops the same cross-fade from being started again every
			// frame while that state is already playing.
			if (!ai.IsName ("DriveTurnRight")) {
				animator.CrossFade ("DriveTurnRight", 0.1f);
			}
		}
		if (CnInputManager.GetAxis ("Horizontal") < 0) {
			AnimatorStateInfo ai = animator.GetCurrentAnimatorStateInfo (0);
			if (!ai.IsName ("DriveTurnLeft")) {
				animator.CrossFade ("DriveTurnLeft", 0.1f);
			}
		}
		if (CnInputManager.GetAxis ("Horizontal") == 0) {
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("IdleDrive")) {
				animator.CrossFade ("IdleDrive", 0.1f);
			}
		}
		
		
		oldAxis = CnInputManager.GetAxis ("Horizontal");
		
	}
}
