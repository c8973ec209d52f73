/*
 * Shows its first child object only while Tutorial.quest is export. It enables GM's export button
 * while a car is inside and GM has a current animal.
 */
using UnityEngine;

public class ExportPoint : MonoBehaviour {
	private GameObject particle;

	// Use this for initialization
	void Start () {
		particle = transform.GetChild(0).gameObject;
	}

	void Update () {
		particle.SetActive (Tutorial.quest == "export");
	}

	void OnTriggerStay(Collider other)
	{
		if(other.tag == "car" && GM.Instance.currentAnimal != null)
		{
			GM.Instance.ExportAnimalsBtn.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Any collider leaving hides both the take-skin and export buttons, not only the car.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		GM.Instance.TakeSkinBtn.gameObject.SetActive (false);
		GM.Instance.ExportAnimalsBtn.gameObject.SetActive(false);
	}
}
