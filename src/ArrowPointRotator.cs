using UnityEngine;

public class ArrowPointRotator : MonoBehaviour {
	
	private PlayerController player;
	
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Negated player yaw goes onto z so the arrow counter-rotates with the heading.
		Vector3 rot = new Vector3(0,0,-player.transform.eulerAngles.y);
		transform.eulerAngles=rot;
	}
}
