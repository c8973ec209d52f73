/*
 * Holds a public FOV integer array; Start and Update are empty.
 */
using UnityEngine;

public class Weapons : MonoBehaviour {

	public int[] FOV;

	void Start () {
		
	}

	void Update () {
		
	}
}
