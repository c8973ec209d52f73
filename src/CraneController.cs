/*
 * Steers a crane: the horizontal input axis yaws it, the vertical axis changes the animator's
 * distance parameter, and a UI slider sets height. Height starts at -1 and distance at 1.
 * SetAnimator pushes both values to a newly assigned animator.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CraneController : MonoBehaviour 
{
	public Animator animator;

	public Transform crane;

	float height = -1f;
	float distance = 1f;

	public void SetAnimator(Animator an) {
		animator = an;
		animator.SetFloat("height", height);
		animator.SetFloat("distance", distance);
	}

	void Update () {
		float deltaWheel = CrossPlatformInputManager.GetAxis ("Horizontal");
		Vector3 eulerAngles = crane.localRotation.eulerAngles;
		// Yaw input is ignored when the result, looked ahead by deltaWheel*2 degrees, would fall
		// between 90 and 270 while height is below 0 and distance above 0.5. Otherwise full input
		// turns the crane 30 degrees per second.
		if (90 < eulerAngles.y + deltaWheel*2 && eulerAngles.y + deltaWheel*2 < 270 && height < 0 && distance > 0.5f) {
		}
		else {
			eulerAngles.y += deltaWheel*30*Time.deltaTime;
		}
		
		float deltaDistance = CrossPlatformInputManager.GetAxis ("Vertical");
		distance -= deltaDistance * 0.5f * Time.deltaTime;
		// In that back arc with height below 0, distance is capped at 0.5 before the clamp to
		// -1..1.
		if (90 < eulerAngles.y && eulerAngles.y < 270 && height < 0) {
			distance = Mathf.Min(0.5f, distance);
		}
		distance = Mathf.Clamp(distance, -1, 1);
		animator.SetFloat("distance", distance);
		
		crane.localRotation = Quaternion.Euler (eulerAngles);
	}
	
	public void SetHeight(UnityEngine.UI.Slider h) {
		// Slider value 0 gives height 1 and value 1 gives -1. In the back arc with distance above
		// 0.5, height is held at 0 or above.
		height = 1f - h.value*2;
		
		Vector3 eulerAngles = crane.localRotation.eulerAngles;
		if (90 < eulerAngles.y && eulerAngles.y < 270 && distance > 0.5f) {
			height = Mathf.Max(0f, height);
		}
		
		animator.SetFloat("height", height);
	}
	
	public void SetDistance(UnityEngine.UI.Slider h) {
	}
}
