/*
 * Holds two inspector-set integer arrays; Start and Update do nothing.
 */
using UnityEngine;

public class Ammunition : MonoBehaviour {
	public int[] hearing;
	public int[] addSkins;

	void Start () {
	}
	
	void Update () {
		
	}
}
