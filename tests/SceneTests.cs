/*
 * xUnit tests that load the scene from Program.LoadScene and check each behaviour by placing
 * objects, sending trigger messages by hand and stepping Engine frames. Before each test, GameTest
 * clears the engine's objects and coroutines, time, input, the prefs and the tutorial quest. All
 * of these are static and would leak between tests, which is also why the tests run one at a time.
 * Results are read from clip names, transforms, button flags, prefs and captured console output.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and fresh prefs, and drives frames as the engine would.</summary>
public abstract class GameTest {
	protected const float dt = 1 / 60f;

	protected GameTest () {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Tutorial.quest = "animal";
	}

	/// <summary>
	/// Time is summed in float steps of dt, so the frame count is about seconds × 60, and rounding
	/// can add one: Run(1.5f) gives 90 or 91 frames.
	/// </summary>
	protected static void Run (float seconds) {
		for (float t = 0; t < seconds; t += dt) Engine.Frame(dt);
	}

	/// <summary>
	/// Console.Out is swapped for a buffer while the action runs and restored in finally, so a
	/// failing call inside still leaves the console as it was.
	/// </summary>
	protected static string Output (System.Action act) {
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		try { act(); } finally { System.Console.SetOut(console); }
		return output.ToString();
	}
}

/// <summary>The jobs of the example's scene.</summary>
public class SceneTests : GameTest {
	GM gm;
	AnimalController animal;
	Transform player;

	/// <summary>Loads the scene and runs the frames that spawn the animal and start it.</summary>
	void Load () {
		gm = Program.LoadScene();
		Engine.Frame(dt);
		Engine.Frame(dt);
		animal = Object.FindObjectOfType<AnimalController>();
		player = Object.FindObjectOfType<PlayerController>().transform;
	}

	float Distance () {
		return System.MathF.Sqrt(GM.sqrDist(player.position, animal.transform.position));
	}

	/// <summary>The animal faces away from the player at that distance when its first check comes.</summary>
	string ReactionTo (float distance, bool inCar = false, bool shot = false) {
		Load();
		// The identity rotation faces +z, and the player is set distance units back along -z, so
		// the animal faces away from them.
		animal.transform.rotation = Quaternion.identity;
		player.position = animal.transform.position - distance * Vector3.forward;
		gm.isIntheCar = inCar;
		gm.wasShoot = shot;
		Run(1.5f);
		// Run is tested first, so any clip other than run or walk reads as idle.
		return animal.GetComponent<Animation>().IsPlaying("run") ? "run" : animal.GetComponent<Animation>().IsPlaying("walk") ? "walk" : "idle";
	}

	[Fact]
	public void AnimalRunsAwayInsideFearDistance () {
		// Inside the fear distance of 10 the animal runs; after 1.5 s it is 7 to 8 units away, 2
		// to 3 more than at the start.
		Assert.Equal("run", ReactionTo(5));
		Assert.InRange(Distance(), 7, 8);
	}

	/// <summary>
	/// 15 lies between the fear (10) and suspicion (20) distances and gives a walk that gains about
	/// 1.25. 25 with a shot and the player on foot gives a run that gains about 2.5; the same in
	/// the car gives none, as does 35. Each distance is checked to ±0.5.
	/// </summary>
	[Theory]
	[InlineData(15, false, false, "walk", 16.25f)]
	[InlineData(25, false, true, "run", 27.5f)]
	[InlineData(25, true, true, "idle", 25f)]
	[InlineData(35, false, false, "idle", 35f)]
	public void AnimalReactionBands (float distance, bool inCar, bool shot, string clip, float after) {
		Assert.Equal(clip, ReactionTo(distance, inCar, shot));
		Assert.InRange(Distance(), after - 0.5f, after + 0.5f);
	}

	[Fact]
	public void AnimalReactsToTheCarWithoutPlayer () {
		gm = Program.LoadScene();
		// The player is destroyed before the first frame, so it never wakes and FindObjectOfType
		// no longer returns it. Only the car, put 1 unit ahead of the animal, can set it off
		// within 1.1 s.
		Object.DestroyImmediate(Object.FindObjectOfType<PlayerController>().gameObject);
		Engine.Frame(dt);
		Engine.Frame(dt);
		animal = Object.FindObjectOfType<AnimalController>();
		gm.car.transform.position = animal.transform.position + Vector3.forward;
		Run(1.1f);
		Assert.True(animal.GetComponent<Animation>().IsPlaying("run"));
	}

	[Fact]
	public void DeathCountsOnceAndStopsReactions () {
		Load();
		// The spawner's one animal brings animalCount to 1; after two Death calls it is 0, not -1,
		// so a death counts once.
		animal.Death();
		animal.Death();
		// Standing on a living animal would make it react; the death clip must stay.
		player.position = animal.transform.position;
		Run(2);
		Assert.Equal(0, gm.animalCount);
		Assert.True(animal.GetComponent<Animation>().IsPlaying("death"));
		Assert.True(animal.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void TakeSkinAtDeadAnimal () {
		Load();
		Collider car = gm.car.GetComponent<BoxCollider>();
		animal.Death();
		// The car's trigger on a dead animal offers the skin and makes that animal the current
		// one.
		animal.gameObject.SendMessage("OnTriggerEnter", car);
		Assert.True(gm.TakeSkinBtn.gameObject.activeSelf);
		Assert.True(gm.currentAnimal == animal);
		gm.TakeSkin();
		Assert.Equal(5, PlayerPrefs.GetInt("skins"));
		Assert.False(gm.TakeSkinBtn.gameObject.activeSelf);
		// Once the skin is taken, entering again must not offer it a second time. The car leaving
		// clears the current animal, which then reads as null through Object's == overload.
		animal.gameObject.SendMessage("OnTriggerEnter", car);
		animal.gameObject.SendMessage("OnTriggerExit", car);
		Assert.False(gm.TakeSkinBtn.gameObject.activeSelf);
		Assert.True(gm.currentAnimal == null);
	}

	[Fact]
	public void TakeSkinOnlyForDeadAnimalAndFreeCar () {
		Load();
		Collider car = gm.car.GetComponent<BoxCollider>();
		// A living animal offers no skin, and neither does a dead one while AnimalPositions.free
		// is false.
		animal.gameObject.SendMessage("OnTriggerEnter", car);
		Assert.False(gm.TakeSkinBtn.gameObject.activeSelf);
		animal.Death();
		gm.car.GetComponent<AnimalPositions>().free = false;
		animal.gameObject.SendMessage("OnTriggerEnter", car);
		Assert.False(gm.TakeSkinBtn.gameObject.activeSelf);
		gm.car.GetComponent<AnimalPositions>().free = true;
		animal.gameObject.SendMessage("OnTriggerEnter", car);
		// Exit by another collider (the inactive template's capsule) must not hide the button.
		animal.gameObject.SendMessage("OnTriggerExit", Object.FindObjectOfType<Spawner>().animals[0].GetComponent<CapsuleCollider>());
		Assert.True(gm.TakeSkinBtn.gameObject.activeSelf);
	}

	[Fact]
	public void CageTakesOneAnimalUntilCleared () {
		Load();
		Cage cage = Object.FindObjectOfType<Cage>();
		// Output captures the ad print made by the pick-up.
		string output = Output(() => cage.gameObject.SendMessage("OnTriggerEnter", animal.GetComponent<CapsuleCollider>()));
		// After 0.6 s the animal is parented to the cage at its origin, checked to four decimals
		// of squared distance, with physics frozen and its capsule off.
		Run(0.6f);
		Assert.True(animal.transform.parent == cage.transform);
		Assert.Equal(0, GM.sqrDist(animal.transform.localPosition, Vector3.zero), 4);
		Assert.True(animal.GetComponent<Rigidbody>().isKinematic);
		Assert.False(animal.GetComponent<CapsuleCollider>().enabled);
		Assert.True(cage.floor.activeSelf && animal.isPicked && gm.currentAnimal == animal);
		// The pick-up also pays the 5 skins and moves the tutorial on to driveMode.
		Assert.Equal(5, PlayerPrefs.GetInt("skins"));
		Assert.Equal("driveMode", gm.tutorial.lastEvent);
		Assert.Contains("ad would show", output);

		// A second animal sent in while the cage holds the first is turned away.
		Object.FindObjectOfType<Spawner>().Spawn(0);
		AnimalController second = gm.animals.Find(a => a != animal);
		cage.gameObject.SendMessage("OnTriggerEnter", second.GetComponent<CapsuleCollider>());
		Assert.False(second.isPicked);

		// ClearCage destroys the caged animal, which then reads as null, hides the floor, and
		// leaves gm.animals holding only the second animal.
		gm.car.GetComponent<AnimalPositions>().ClearCage();
		Assert.True(animal == null);
		Assert.False(cage.floor.activeSelf);
		Assert.Equal(new[] { second }, gm.animals);
	}

	[Fact]
	public void ExportPointShowsMarkerAndButton () {
		Load();
		GameObject export = Object.FindObjectOfType<ExportPoint>().gameObject;
		Collider car = gm.car.GetComponent<BoxCollider>();
		// Child 0 is the Marker made in LoadScene. It stays hidden until the quest is export, and
		// one frame picks up the change.
		Assert.False(export.transform.GetChild(0).gameObject.activeSelf);
		Tutorial.quest = "export";
		Engine.Frame(dt);
		Assert.True(export.transform.GetChild(0).gameObject.activeSelf);

		// The export button needs both the car's collider and a current animal; the animal's own
		// collider doesn't count.
		export.SendMessage("OnTriggerStay", car);
		Assert.False(gm.ExportAnimalsBtn.gameObject.activeSelf);
		gm.currentAnimal = animal;
		export.SendMessage("OnTriggerStay", animal.GetComponent<CapsuleCollider>());
		Assert.False(gm.ExportAnimalsBtn.gameObject.activeSelf);
		export.SendMessage("OnTriggerStay", car);
		Assert.True(gm.ExportAnimalsBtn.gameObject.activeSelf);
		gm.TakeSkinBtn.gameObject.SetActive(true);
		// An exit with the animal's collider still hides both buttons.
		export.SendMessage("OnTriggerExit", animal.GetComponent<CapsuleCollider>());
		Assert.False(gm.ExportAnimalsBtn.gameObject.activeSelf || gm.TakeSkinBtn.gameObject.activeSelf);
	}

	[Fact]
	public void WaterEndsTheGameAfterTheDeathCamera () {
		Load();
		// A car touching a living animal doesn't start the death camera.
		animal.gameObject.SendMessage("OnTriggerEnter", gm.car.GetComponent<BoxCollider>());
		Assert.False(gm.deathCamera.activeSelf);
		// Water does start it: the car camera flags inDeath and the death screen's animal child
		// shows. With the 2 s clip, time stops between 1.9 s and 2.1 s.
		animal.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Water").GetComponent<BoxCollider>());
		Assert.True(gm.car.GetComponent<RCCCarCameraConfig>().inDeath);
		Assert.True(GameObject.Find("CanvasMap/Death Screen/animal").activeInHierarchy);
		Run(1.9f);
		Assert.Equal(1, Time.timeScale);
		Run(0.2f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AirCheckerSetsAndClearsInAir () {
		Load();
		GameObject checker = Object.FindObjectOfType<AirChecker>().gameObject;
		RCCCarCameraConfig cam = gm.car.GetComponent<RCCCarCameraConfig>();
		// Leaving the water collider puts the car in the air. Staying on the car's own collider
		// doesn't land it; staying on the water does.
		checker.SendMessage("OnTriggerExit", GameObject.Find("Water").GetComponent<BoxCollider>());
		Assert.True(cam.inAir);
		checker.SendMessage("OnTriggerStay", gm.car.GetComponent<BoxCollider>());
		Assert.True(cam.inAir);
		checker.SendMessage("OnTriggerStay", GameObject.Find("Water").GetComponent<BoxCollider>());
		Assert.False(cam.inAir);
	}

	[Fact]
	public void NavigationArrowFollowsCarOrHuman () {
		Load();
		Arrow arrow = Object.FindObjectOfType<Arrow>();
		// The UI camera's depth is set during the first frames.
		Assert.Equal(0.01f, GameObject.Find("Main Camera UI").GetComponent<Camera>().depth);
		gm.car.transform.Find("Arrow").rotation = Quaternion.Euler(0, 90, 0);
		arrow.carCamera.rotation = Quaternion.Euler(0, 30, 0);
		arrow.humanArrow.rotation = Quaternion.Euler(0, 50, 0);
		arrow.humanCamera.rotation = Quaternion.Euler(0, 20, 0);
		// In the car, the arrow's yaw of 60 is the car arrow's 90 less the car camera's 30. On
		// foot, 30 is the human arrow's 50 less the human camera's 20. Both are checked to two
		// decimals.
		gm.isIntheCar = true;
		Run(0.2f);
		Assert.Equal(60, arrow.transform.eulerAngles.y, 2);
		gm.isIntheCar = false;
		Engine.Frame(dt);
		Assert.Equal(30, arrow.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void MinimapArrowCounterRotates () {
		Load();
		// The minimap is made after Load, so it wakes, starts and updates in the next frame. A
		// player yaw of 30 gives z 330, the same turn reversed and read in [0, 360).
		Transform minimap = new GameObject("Minimap").AddComponent<ArrowPointRotator>().transform;
		player.rotation = Quaternion.Euler(0, 30, 0);
		Engine.Frame(dt);
		Assert.Equal(330, minimap.eulerAngles.z, 2);
	}

	[Fact]
	public void YouTubeButtonOpensTheChannel () {
		// Application.OpenURL prints the address here, so the captured console shows what was
		// opened.
		ButtonYouTube button = new GameObject("YouTube").AddComponent<ButtonYouTube>();
		Assert.Contains("OpenURL https://www.youtube.com/channel/", Output(button.OpenUrlYouTube));
	}

	[Theory]
	[InlineData(0, 120, 480)]
	[InlineData(2, 60, 480)]
	public void CarUpgradesApplyAtStart (int car, float maxspeed, float engineTorque) {
		// These are saved before Load so that GM.Start, which runs CarStats.init in the first
		// frame, reads them. The same upgrades give car 0 maxspeed 120 and car 2 maxspeed 60 from
		// the base 100, and torque 480, brake 55 and steer 21 on both.
		PlayerPrefs.SetInt("currentCars", car);
		PlayerPrefs.SetInt("stat_" + car + "_speed", 4);
		PlayerPrefs.SetInt("stat_" + car + "_brake", 2);
		PlayerPrefs.SetInt("stat_" + car + "_wheel", 1);
		Load();
		RCCCarControllerV2 rcc = gm.car.GetComponent<RCCCarControllerV2>();
		Assert.Equal(maxspeed, rcc.maxspeed, 3);
		Assert.Equal(engineTorque, rcc.engineTorque, 3);
		Assert.Equal(55, rcc.brake, 3);
		Assert.Equal(21, rcc.highspeedsteerAngleAtspeed, 3);
	}

	[Fact]
	public void SpawnerPlacesAnAnimal () {
		gm = Program.LoadScene();
		Spawner spawner = Object.FindObjectOfType<Spawner>();
		// One frame is enough. The spawner already holds one child within 5 of its origin on x and
		// z, counted once and listed alone in gm.animals, while the template deer stays inactive.
		Engine.Frame(dt);
		Assert.Equal(1, spawner.transform.childCount);
		Transform spawned = spawner.transform.GetChild(0);
		Assert.InRange(spawned.localPosition.x, -5, 5);
		Assert.InRange(spawned.localPosition.z, -5, 5);
		Assert.Equal(1, gm.animalCount);
		Assert.Equal(new[] { spawned.GetComponent<AnimalController>() }, gm.animals);
		Assert.False(spawner.animals[0].activeSelf);
	}
}
