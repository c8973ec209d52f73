using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The game's manager: the car, the tutorial, the buttons, the scene's animals and the end of the game.
/// </summary>
public class GM : MonoBehaviour {
	public static GM Instance;

	public GameObject car;
	public Tutorial tutorial;
	public Button TakeSkinBtn, ExportAnimalsBtn;
	public GameObject deathCamera;

	public bool isIntheCar, wasShoot;
	public int animalCount;
	public AnimalController currentAnimal;
	public List<AnimalController> animals = new List<AnimalController>();

	void Awake () {
		Instance = this;
	}

	// Applies the car's upgrades once.
	void Start () {
		FindObjectOfType<CarStats>().init();
	}

	public static float sqrDist (Vector3 a, Vector3 b) {
		Vector3 d = a - b;
		return d.x * d.x + d.y * d.y + d.z * d.z;
	}

	public void RebuildAnimalList () {
		animals.Clear();
		animals.AddRange(FindObjectsOfType<AnimalController>());
	}

	public void TakeSkin () {
		PlayerPrefs.SetInt("skins", PlayerPrefs.GetInt("skins") + currentAnimal.SkinsCost);
		TakeSkinBtn.gameObject.SetActive(false);
	}

	// The death camera's DeathCamera calls EndGame once its clip has played.
	public void StartDeathCamera () {
		deathCamera.SetActive(true);
	}

	public void EndGame () {
		Time.timeScale = 0;
	}
}
