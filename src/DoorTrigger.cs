/*
 * Opens the door when a non-trigger collider whose root is on targetLayerName enters, and closes
 * it once every tracked collider has left. triggerInList tracks colliders inside the trigger and
 * ignores duplicates. On entry, the Rigidbody found in the collider's parents is slowed to at most
 * maxSpeed.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class DoorTrigger : MonoBehaviour {
	public string targetLayerName;
	
	public string openDoorName;
	public UITween[] openDoorTweens;

	public string closeDoorName;
	public UITween[] closeDoorTweens;

	public bool inOpenFlag;

	public List<Collider> triggerInList = new List<Collider>();

	public float maxSpeed = 2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter (Collider other) {
		if (TriggerCondition (other) && !triggerInList.Contains(other)) {

			triggerInList.Add (other);

			ToggleDoorState (true);

			/// 相应的速度
			Rigidbody root = other.gameObject.GetComponentInParent<Rigidbody> ();
			Vector3 speed = root.velocity;

			// The direction is kept and only the length is clamped: velocity (3,0,4) has magnitude
			// 5, and with maxSpeed 2 it becomes (1.2,0,1.6).
			if (speed.magnitude > maxSpeed) {
				root.velocity = root.velocity.normalized * maxSpeed;
			}
		}
	}

	public bool TriggerCondition (Collider other) {
		if (enabled && other.transform.root.gameObject.layer == LayerMask.NameToLayer (targetLayerName) && !other.isTrigger) {
			return true;
		}
		return false;
	}

	private void OnTriggerExit (Collider other) {
		// Exits only count while the door is open, and the door closes only when the last tracked
		// collider has gone.
		if (inOpenFlag && TriggerCondition (other)) {

			if(triggerInList.Contains (other)){
				triggerInList.Remove (other);
			}

			if(triggerInList.Count == 0) {
				ToggleDoorState (false);
			}
		}
	}

	public void ToggleDoorState (bool targetState) {
		inOpenFlag = targetState;
		if (targetState) {
			// A non-empty name takes precedence. The tween arrays are used only when the matching
			// name is empty.
			if (!string.IsNullOrEmpty (openDoorName)) {
				UITween.ShowTween (openDoorName);
			}
			else {
				for (int i=0; i < openDoorTweens.Length; i++) {
					openDoorTweens[i].Show();
				}
			}
		}
		else {
			if (!string.IsNullOrEmpty (closeDoorName)) {
				UITween.HideTween (closeDoorName);
			}
			else {
				for (int i=0; i < closeDoorTweens.Length; i++) {
					closeDoorTweens[i].Hide();
				}
			}
		}
	}
}
