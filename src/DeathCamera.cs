/*
 * After Start, waits the length of the animation's default clip and then calls
 * GM.Instance.EndGame.
 */
using UnityEngine;
using System.Collections;

public class DeathCamera : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		StartCoroutine(LateEnd(GetComponent<Animation>().clip.length));
	}
	
	IEnumerator LateEnd(float time)
	{
		yield return new WaitForSeconds(time);
		GM.Instance.EndGame();
	}
}
