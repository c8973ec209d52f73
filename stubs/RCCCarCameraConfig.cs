// Stand-in for the car-controller asset's camera settings: only the flags the scripts set.
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour {
	public bool inAir;
	public bool inDeath;
}
