/*
 * Holds the cage, crane and camera references for the car's animal-carrying rig. On Start it
 * empties the cage and has GM rebuild its animal list. AnimalController's triggers read the free
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalPositions : MonoBehaviour {
	
	public GameObject[] positions;
	public GameObject cage;
	public Animator craneAnimator;
	public Transform crane;

	public Camera cameraSide;
	public Camera cameraUp;
	
	public bool free = true;
	
	List<GameObject> animals;
	int lastFreePosition;
	
	// Use this for initialization
	void Start () {
		ClearCage();
	}
	
	public void TakeAnimal (AnimalController ac)
	{
		
	}
	
	public void ClearCage( ) 
	{
		cage.GetComponent<Cage>().Clear();
		GM.Instance.RebuildAnimalList();
	}
}
