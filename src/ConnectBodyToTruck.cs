/*
 * ParkOK puts body at the target root's "Connect" child and links its CharacterJoint to that
 * root's Rigidbody. It records body on the PartyBus, then turns physics on.
 */
using UnityEngine;

public class ConnectBodyToTruck : MonoBehaviour {
	public GameObject body;

	// Use this for initialization
	void Start () {
	}
	
	private void ParkOK (GameObject target) {
		Transform connect=target.transform.root.FindChild ("Connect");
		body.transform.position=connect.position;
		body.GetComponent<CharacterJoint> ().connectedBody = target.transform.root.GetComponent<Rigidbody>();
		target.transform.root.GetComponent<PartyBus> ().nowConnetBody = body;
		body.GetComponent<Rigidbody> ().isKinematic = false;
		
	}
}
