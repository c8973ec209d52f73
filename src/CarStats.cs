/*
 * Scales the current car's RCCCarControllerV2 tuning by upgrade levels stored in PlayerPrefs, at
 * 5% per level.
 */
using UnityEngine;

public class CarStats: MonoBehaviour
{
	public void init() {
		RCCCarControllerV2 rcc = GM.Instance.car.GetComponent<RCCCarControllerV2>();
		
		int carId = PlayerPrefs.GetInt ("currentCars");
		
		// Speed level 3 gives a factor of 1.15, turning maxspeed 100 into 115. Values are
		// multiplied in place, so each init call compounds on the last.
		rcc.maxspeed = rcc.maxspeed * (1 + PlayerPrefs.GetInt ("stat_" + carId.ToString () + "_speed", 0) * 0.05f);
		rcc.engineTorque = rcc.engineTorque * (1 + PlayerPrefs.GetInt ("stat_" + carId.ToString () + "_speed", 0) * 0.05f);
		// Cars with id 2 or higher then have maxspeed halved.
		if(carId >= 2) {
			print ("car with trailer");
			rcc.maxspeed = rcc.maxspeed * 0.5f;
		}

		rcc.brake = rcc.brake * (1 + PlayerPrefs.GetInt ("stat_" + carId.ToString () + "_brake", 0) * 0.05f);
		rcc.highspeedsteerAngleAtspeed = rcc.highspeedsteerAngleAtspeed * (1 + PlayerPrefs.GetInt ("stat_" + carId.ToString () + "_wheel", 0) * 0.05f);
	}
}
