/*
 * In LateUpdate, after Update-driven movement, copies target's position and forward direction onto
 * this object.
 */
using UnityEngine;

public class FixToTarget : MonoBehaviour {
	public Transform target;

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate () {
		transform.position = target.position;
		transform.forward = target.forward;
	}

}
