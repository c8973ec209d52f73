using UnityEngine;

/// <summary>
/// Turns this object toward Aim each frame.
/// </summary>
public class WeaponAimer : MonoBehaviour {

	public Transform Aim;

	void Start () {
	
	}
	
	// Keep the weapon pointed at the aim target every frame
	void Update () {
		transform.LookAt(Aim);
	}
}
