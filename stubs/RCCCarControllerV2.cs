// Stand-in for the car-controller asset's vehicle: only the tuning values the scripts change.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public float maxspeed;
	public float engineTorque;
	public float brake;
	public float highspeedsteerAngleAtspeed;
}
