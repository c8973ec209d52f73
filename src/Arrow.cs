/*
 * Rotates this UI object to show the car's Arrow child, or the human arrow, relative to the yaw of
 * the matching camera.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour {

	public Transform carArrow;
	public Transform carCamera;
	public Transform humanArrow;
	public Transform humanCamera;

	// Use this for initialization
	void Start () {
		GameObject.Find ("Main Camera UI").gameObject.GetComponent<Camera> ().depth = 0.01f;
		StartCoroutine(CheckDistances());
	}
	
	/// <summary>
	/// Looks up the car's Arrow child after 0.1 s; Update skips while carArrow is null.
	/// </summary>
	private IEnumerator CheckDistances () {
		yield return new WaitForSeconds(0.1f);
		carArrow = GM.Instance.car.transform.Find("Arrow");
	}
	// Update is called once per frame
	void Update () {
		if(carArrow != null) {
			if(GM.Instance.isIntheCar) {
				// Subtracting the camera yaw gives a screen-relative heading: an arrow at yaw 90
				// seen from a camera at yaw 30 shows 60.
				Vector3 ea = carArrow.transform.rotation.eulerAngles;
				ea.y -= carCamera.rotation.eulerAngles.y;
				transform.rotation = Quaternion.Euler(ea);
			}
			else {
				Vector3 ea = humanArrow.transform.rotation.eulerAngles;
				ea.y -= humanCamera.rotation.eulerAngles.y;
				transform.rotation = Quaternion.Euler(ea);
			}
		}
	}
}
