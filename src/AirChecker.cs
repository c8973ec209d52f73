/*
 * Trigger volume whose parent's RCCCarCameraConfig gets inAir set to true when any collider
 * leaves, and set back to false while any collider not tagged car stays inside.
 */
using UnityEngine;

public class AirChecker : MonoBehaviour {

	private RCCCarCameraConfig rcccam;
	// Use this for initialization
	private void Awake() {
		Transform hull = transform.parent;
		rcccam = hull.GetComponent<RCCCarCameraConfig>();
	}

	private void OnTriggerEnter(Collider other) {
	}

	private void OnTriggerExit(Collider other) {
		rcccam.inAir = true;
	}

	private void OnTriggerStay(Collider other) {
		if(other.tag != "car") {
		try {
		rcccam.inAir = false;
		}
		catch {print ("asd");}
		}
	}
}
