/*
 * Builds the animal game's scene in code (a manager with its UI objects, the player, a tuned truck
 * with cage and checkers, an inactive deer for the spawner to copy, an export point, water and a
 * navigation arrow), then steps Engine frames to play one run through it. Main loads the scene and
 * runs two frames so the spawned animal exists and has started. It walks the player toward the
 * animal until it flees, then fakes the cage and export-point trigger contacts with SendMessage.
 * Last it drops the animal in water and steps until time stops, printing one line of state per
 * stage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the game scene from the real classes, as the scene file would, and runs its frames.
/// </summary>
public static class Program {
	const float dt = 1 / 60f;

	/// <summary>
	/// The parent is set before the active flag. An object made inactive, or under an inactive
	/// parent, is skipped by Frame, FindObjectOfType and GameObject.Find, which is how the buttons,
	/// texts, death camera and death screen start hidden.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.SetParent(parent.transform);
		o.SetActive(active);
		return o;
	}

	/// <summary>Builds the scene; its behaviours wake at the first frame.</summary>
	public static GM LoadScene () {
		GM gm = Make("GM").AddComponent<GM>();

		gm.tutorial = Make("Tutorial").AddComponent<Tutorial>();
		Make("gotoAnimal", gm.tutorial.gameObject, false);
		gm.tutorial.gameTextObject = Make("TutorialText", null, false);
		gm.tutorial.textToOutput = gm.tutorial.gameTextObject.AddComponent<Text>();
		gm.TakeSkinBtn = Make("TakeSkin", null, false).AddComponent<Button>();
		gm.ExportAnimalsBtn = Make("ExportAnimals", null, false).AddComponent<Button>();
		gm.deathCamera = Make("DeathCamera", null, false);
		gm.deathCamera.AddComponent<DeathCamera>();
		// The 2 s clip sets how long the death camera runs before EndGame:
		// WaterEndsTheGameAfterTheDeathCamera sees timeScale 1 after 1.9 s and 0 after 2.1 s.
		gm.deathCamera.AddComponent<Animation>().clip = new AnimationClip { length = 2 };

		Make("Player").AddComponent<PlayerController>().transform.position = new Vector3(0, 0, -40);

		gm.car = Make("Truck");
		gm.car.tag = "car";
		gm.car.transform.position = new Vector3(30, 0, -30);
		RCCCarControllerV2 rcc = gm.car.AddComponent<RCCCarControllerV2>();
		// These are base values. GM.Start runs CarStats.init, which changes them from saved
		// upgrades: speed 4, brake 2 and wheel 1 on car 0 give maxspeed 120, torque 480, brake 55
		// and steer 21.
		rcc.maxspeed = 100;
		rcc.engineTorque = 400;
		rcc.brake = 50;
		rcc.highspeedsteerAngleAtspeed = 20;
		gm.car.AddComponent<RCCCarCameraConfig>();
		gm.car.AddComponent<BoxCollider>();
		gm.car.AddComponent<CarStats>();
		Make("AirChecker", gm.car).AddComponent<AirChecker>();
		Make("Arrow", gm.car);
		GameObject cage = Make("Cage", gm.car);
		cage.AddComponent<Cage>().floor = Make("Floor", cage, false);
		gm.car.AddComponent<AnimalPositions>().cage = cage;

		// The deer is an inactive template, so FindObjectOfType never returns it; only the active
		// copies the Spawner makes are found and run.
		GameObject deer = Make("Deer", null, false);
		deer.tag = "animal";
		AnimalController animal = deer.AddComponent<AnimalController>();
		// In AnimalReactionBands, 5 gives a run and 15 a walk; 25 gives a run only after a shot
		// with the player on foot, and 35 gives no reaction.
		animal.fearDistance = 10;
		animal.suspicionDistance = 20;
		animal.hearDistance = 30;
		animal.SkinsCost = 5;
		deer.AddComponent<Animation>();
		// The box collider is off while the animal lives; DeathCountsOnceAndStopsReactions expects
		// it on after Death.
		deer.AddComponent<BoxCollider>().enabled = false;
		deer.AddComponent<CapsuleCollider>();
		deer.AddComponent<Rigidbody>();
		deer.AddComponent<WaterCheck>();
		Make("Spawner").AddComponent<Spawner>().animals = new[] { deer };

		GameObject export = Make("ExportPoint");
		export.AddComponent<ExportPoint>();
		Make("Marker", export);
		Make("Ads").AddComponent<GBNHZshow>();
		Make("Main Camera UI").AddComponent<Camera>();
		// Arguments are made inside out: CanvasMap stays active, while Death Screen and its animal
		// child start hidden until the death shows them.
		Make("animal", Make("Death Screen", Make("CanvasMap"), false), false);
		GameObject water = Make("Water");
		water.tag = "water";
		water.AddComponent<BoxCollider>();

		Arrow arrow = Make("NavArrow").AddComponent<Arrow>();
		arrow.carCamera = Make("CarCamera").transform;
		arrow.humanCamera = Make("HumanCamera").transform;
		arrow.humanArrow = Make("HumanArrow").transform;
		return gm;
	}

	static void Run (float seconds) {
		for (float t = 0; t < seconds; t += dt) Engine.Frame(dt);
	}

	static void Main () {
		GM gm = LoadScene();
		// The second frame lets the spawned copy run its own passes, since each pass of Frame
		// works on a behaviour list taken before it runs.
		Engine.Frame(dt);
		Engine.Frame(dt);
		Transform player = Object.FindObjectOfType<PlayerController>().transform;
		AnimalController animal = Object.FindObjectOfType<AnimalController>();
		Animation clip = animal.GetComponent<Animation>();
		float Distance () => System.MathF.Sqrt(GM.sqrDist(player.position, animal.transform.position));
		System.Console.WriteLine($"spawned: animal count {gm.animalCount}, distance {Distance():0.0}, idle {clip.IsPlaying("idle")}");

		Vector3 towards = (animal.transform.position - player.position) * (1 / Distance());
		// The player moves 5 units per second straight at the animal until its run clip plays, at
		// most 1200 frames (20 s).
		for (int i = 0; i < 1200 && !clip.IsPlaying("run"); i++) {
			player.position = player.position + towards * (5 * dt);
			Engine.Frame(dt);
		}
		float close = Distance();
		Run(2);
		System.Console.WriteLine($"player walks up: distance {close:0.0}, run {clip.IsPlaying("run")}; 2 s later distance {Distance():0.0}");

		GameObject cage = Object.FindObjectOfType<Cage>().gameObject;
		// There is no physics here, so trigger contacts are delivered by hand to the cage's
		// behaviours.
		cage.SendMessage("OnTriggerEnter", animal.GetComponent<CapsuleCollider>());
		Run(1);
		System.Console.WriteLine($"animal in the cage: caged {animal.transform.parent == cage.transform}, skins {PlayerPrefs.GetInt("skins")}, quest {Tutorial.quest}");

		Object.FindObjectOfType<ExportPoint>().gameObject.SendMessage("OnTriggerStay", gm.car.GetComponent<BoxCollider>());
		System.Console.WriteLine($"truck in the export point: take-skin button {gm.TakeSkinBtn.gameObject.activeSelf}, export button {gm.ExportAnimalsBtn.gameObject.activeSelf}");

		animal.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Water").GetComponent<BoxCollider>());
		// The loop is capped at 600 frames (10 s); it stops as soon as EndGame sets timeScale to
		// 0, after which Time.time no longer advances.
		for (int i = 0; i < 600 && Time.timeScale > 0; i++) Engine.Frame(dt);
		System.Console.WriteLine($"animal in the water: death screen {GameObject.Find("CanvasMap/Death Screen").activeSelf}, timeScale {Time.timeScale} after {Time.time:0.0} s");
	}
}
