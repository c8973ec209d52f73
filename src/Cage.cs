/*
 * Holds one animal at a time. The first object tagged animal to enter becomes a kinematic child at
 * the cage origin with its capsule collider off and is marked picked and current in GM. It also
 * triggers the skin, tutorial and GBNHZshow calls. Clear destroys it and hides the floor.
 */
using UnityEngine;

public class Cage : MonoBehaviour 
{
	public GameObject floor;

	public GameObject animal;

	private bool haveAnimal;

	public void Clear()
	{
		if(haveAnimal){
			DestroyImmediate(this.animal);
			floor.SetActive(false);
			haveAnimal=false;
		}
		
	}

	private void OnTriggerEnter(Collider coll)
	{
		// haveAnimal blocks further captures until Clear runs.
		if(haveAnimal) return;
		if(coll.tag=="animal")
		{
			haveAnimal=true;
			animal=coll.gameObject;
			GM.Instance.currentAnimal = animal.GetComponent<AnimalController>();
			animal.GetComponent<AnimalController>().isPicked = true;
			
			animal.transform.SetParent(this.transform);
			animal.transform.localPosition=Vector3.zero;
			animal.GetComponent<Rigidbody>().isKinematic=true;
			
			animal.GetComponent<CapsuleCollider>().enabled=false;
			floor.SetActive(true);
			GM.Instance.TakeSkin();
			GM.Instance.tutorial.RecieveEvent("driveMode");
			
			FindObjectOfType<GBNHZshow>().ShowNow();
		}
	}
}
