/*
 * When this object enters a trigger tagged "water", switches the car camera into its death state
 * and shows the animal death screen.
 */
using UnityEngine;

public class WaterCheck: MonoBehaviour
{
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "water") {
			print ("animalinwater");
			var cm = GM.Instance.car.GetComponent<RCCCarCameraConfig> ();
			
			cm.inDeath = true;
			GM.Instance.StartDeathCamera ();
			
			GameObject.Find ("CanvasMap/Death Screen").SetActive (true);
			GameObject.Find ("CanvasMap/Death Screen/animal").SetActive (true);
		}
		
	}
}
