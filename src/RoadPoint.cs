/*
 * Destroys itself in Start. Before that, a point with no next that touches another RoadPoint takes
 * that point's next and destroys the other point.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour {

	public RoadPoint next;

	void Start () {
		Destroy (gameObject);
	}
	
	void LoadCar () {
	
	}
	void Update () {
	
	}
	
	private void OnDrawGizmos () {
	}
	private void OnTriggerEnter (Collider other) {
		if (next == null && other.GetComponent<RoadPoint>()) {
			next = other.GetComponent<RoadPoint>().next;
			Destroy (other.gameObject);
		}
	}
}
