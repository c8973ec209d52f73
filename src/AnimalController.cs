/*
 * Drives a hunted animal's reaction to the player through coroutines that restart themselves by
 * name. Distanser checks distances once a second and hands off to Panic (running) or Suspicion
 * (walking). Panic and Suspicion repeat every frame and return to Distanser once the player is out
 * of range. Distances are compared squared, using GM.sqrDist against squared thresholds. Death
 * stops every coroutine, and only a dead animal lets the car's trigger offer the take-skin button
 * through GM.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class AnimalController : MonoBehaviour 
{
	public int ID;
	public bool isAlive = true;
	public bool isMale = true;
	
	public int fearDistance;
	public int suspicionDistance;
	public int hearDistance;
	
	private GM gm;
	private Transform player;
	private Animation anim;
	public int SkinsCost;
	
	public Transform selftransform;
	
	public bool isPicked;
	
	private float counter;

	private float fraction;
	private Vector3 direction;
	
	// Use this for initialization
	void Start () 
	{
		gm = FindObjectOfType<GM>();
		PlayerFinder();
		anim = GetComponent<Animation>();
		selftransform=transform;
		anim.Play("idle");
		StartCoroutine("Distanser");
	}

	/// <summary>
	/// Targets the on-foot PlayerController if one exists, otherwise the RCCCarControllerV2; Start
	/// calls it before any coroutine reads player.
	/// </summary>
	public void PlayerFinder() {
		if(FindObjectOfType<PlayerController>() == null) {
			player = FindObjectOfType<RCCCarControllerV2>().transform;
		}
		else {
			player = FindObjectOfType<PlayerController>().transform;
		}	
	}

	// Update is called once per frame
	void Update () 
	{		
	}
	IEnumerator Distanser()
	{
		yield return new WaitForSeconds(1f);
		// With fearDistance 10 and the player 8 units away, 64 < 100, so the animal panics.
		if(GM.sqrDist(transform.position,player.position) < Mathf.Pow(fearDistance,2))
		{
			StartCoroutine("Panic");
			fraction=0;
			anim.Play("run");
		}
		else
			if(GM.sqrDist(transform.position,player.position)< Mathf.Pow(suspicionDistance,2)  && GM.sqrDist(transform.position,player.position) > Mathf.Pow(fearDistance,2) )
			{
				fraction=0;
				counter=0;
				StartCoroutine("Suspicion");
				anim.Play("walk");
		}	
			else
				if(GM.sqrDist(transform.position,player.position)< Mathf.Pow(hearDistance,2) && GM.sqrDist(transform.position,player.position) > Mathf.Pow(suspicionDistance,2) && gm.isIntheCar)
				{
					fraction=0;
					counter=0;
					StartCoroutine("Suspicion");
					anim.Play("walk");
		}
			else 	
				if(gm.wasShoot)
				{
					StartCoroutine("Panic");
					fraction=0;
					anim.Play("run");
		}
			else
		{
			StartCoroutine("Distanser");
		}
		// wasShoot lives on the shared GM, so the first animal whose check runs after a shot
		// clears it for every other animal.
		gm.wasShoot = false;
	}
	
	IEnumerator Panic()
	{
		yield return new WaitForEndOfFrame();
		// Rotator turns the animal away from the player, and forward motion then moves it away at
		// 5 units per second until the player is beyond hearDistance.
		if(GM.sqrDist(transform.position,player.position) < Mathf.Pow(hearDistance,2))
		{
			this.Rotator ();
			transform.position = transform.position + transform.forward * Time.deltaTime*5;
			StartCoroutine("Panic");
		}
		else
		{
			anim.Play("idle");
			StartCoroutine("Distanser");
		}
	}
	
	IEnumerator Suspicion()
	{
		yield return new WaitForEndOfFrame();
		// Walks away at 2.5 units per second while the player is strictly between fearDistance and
		// suspicionDistance.
		if(GM.sqrDist(transform.position,player.position) < Mathf.Pow(suspicionDistance,2) && GM.sqrDist(transform.position,player.position) > Mathf.Pow(fearDistance,2))
		{
			this.Rotator();
			transform.position = transform.position + transform.forward * Time.deltaTime*2.5f;
			StartCoroutine("Suspicion");
		}
		else
			if(GM.sqrDist(transform.position,player.position) < Mathf.Pow(fearDistance,2) || GM.sqrDist(transform.position,player.position) < Mathf.Pow(suspicionDistance,2) && 
		   GM.sqrDist(transform.position,player.position) > Mathf.Pow(fearDistance,2) && gm.wasShoot)
			{
				StartCoroutine("Panic");
				anim.Play("run");
				StopCoroutine("Suspicion");
	}
		else
		{
			anim.Play("idle");
			StartCoroutine("Distanser");
		}
	}
	
	/// <summary>
	/// fraction grows by deltaTime/10 per call, so the turn eases in over about ten seconds of
	/// calls; each behaviour resets it to 0. direction points from the player to the animal, and
	/// Atan2(x, z) gives that yaw in degrees.
	/// </summary>
	void Rotator()
	{
		if (fraction < 1)
		{
			fraction += Time.deltaTime/10;
		}
		direction = -player.position + transform.position;
		transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0)), fraction);

	}
	
	/// <summary>
	/// The isAlive guard makes repeated calls decrement gm.animalCount only once.
	/// </summary>
	public void Death()
	{
		if(isAlive) 
		{
			StopAllCoroutines();
			anim.Play("death");
			isAlive = false;
			gm.animalCount--;
			GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Acts only on a dead animal touching a car whose AnimalPositions is free; the
		// GetComponent call returns this same component.
		if(!isAlive && other.tag == "car" && other.GetComponent<AnimalPositions>().free)
		{
			gm.TakeSkinBtn.gameObject.SetActive (true);
			gm.currentAnimal = this.GetComponent<AnimalController>();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "car" && other.GetComponent<AnimalPositions>().free ) 
		{
			// gm is assigned only in Start, so it is looked up here if still null.
			if(gm == null) {
				gm = FindObjectOfType<GM>();
			}
			gm.TakeSkinBtn.gameObject.SetActive (false);
			gm.currentAnimal = null;
		}
	}
}
