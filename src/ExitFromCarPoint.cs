/*
 * Holds a single inspector-assigned GameObject reference, point, and has no behaviour.
 */
using UnityEngine;

public class ExitFromCarPoint : MonoBehaviour {
	public GameObject point;
	
	
}
