// Stand-in for the ad service: no ad is shown here, it prints that one would be.
using UnityEngine;

public class GBNHZshow : MonoBehaviour {
	public void ShowNow () {
		print("ad would show");
	}
}
