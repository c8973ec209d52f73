/*
 * Unit tests for standalone behaviour scripts (crane, resizer, rotator, menu buttons, swipe,
 * weapon aimer), each built on fresh objects. Each test drives the script by setting test input,
 * screen size or fields, advancing whole frames with Engine.Frame or Run, and then reading
 * transforms, animator floats or static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scripts that stand alone, each on one object.</summary>
public class ScriptTests : GameTest {
	CraneController crane;
	Animator animator;

	/// <summary>
	/// Builds a crane whose turning part is a separate Boom transform starting at the given yaw,
	/// and keeps its Animator in the test field so later asserts can read parameters directly.
	/// </summary>
	void MakeCrane (float yaw) {
		crane = new GameObject("Crane").AddComponent<CraneController>();
		crane.crane = new GameObject("Boom").transform;
		crane.crane.localRotation = Quaternion.Euler(0, yaw, 0);
		crane.animator = animator = crane.gameObject.AddComponent<Animator>();
	}

	[Fact]
	public void CraneTurnsReachesAndLifts () {
		MakeCrane(0);
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = 1;
		// After 60 frames with both axes held, the boom has turned to 30 degrees and the distance
		// parameter reads 0.5.
		for (int i = 0; i < 60; i++) Engine.Frame(dt);
		Assert.Equal(30, crane.crane.localRotation.eulerAngles.y, 2);
		Assert.Equal(0.5f, animator.GetFloat("distance"), 3);
		crane.SetHeight(new GameObject("Slider").AddComponent<Slider>());
		// A fresh Slider passed to SetHeight leaves the animator's height parameter at 1.
		Assert.Equal(1, animator.GetFloat("height"));
		Run(3);
		crane.SetAnimator(new GameObject("Animator").AddComponent<Animator>());
		// After SetAnimator swaps in a new Animator, that animator reads distance -1 and height 1.
		Assert.Equal(-1, crane.animator.GetFloat("distance"));
		Assert.Equal(1, crane.animator.GetFloat("height"));
	}

	[Fact]
	public void CraneLowExtendedBoomKeepsOutOfTheBackArc () {
		MakeCrane(89);
		Input.axes["Horizontal"] = 1;
		Engine.Frame(dt);
		// At yaw 89 with the boom fully out (distance 1), holding right for a frame leaves the yaw
		// at 89.
		Assert.Equal(89, crane.crane.localRotation.eulerAngles.y, 2);
		Assert.Equal(1, animator.GetFloat("distance"));

		crane.crane.localRotation = Quaternion.Euler(0, 100, 0);
		Slider slider = new GameObject("Slider").AddComponent<Slider>();
		slider.value = 0.75f;
		crane.SetHeight(slider);
		// With the boom moved to yaw 100, a slider value of 0.75 leaves the height parameter at 0,
		// and the next frame keeps distance at 1.
		Assert.Equal(0, animator.GetFloat("height"));
		Input.axes["Horizontal"] = 0;
		Engine.Frame(dt);
		Assert.Equal(1, animator.GetFloat("distance"));

		// Here the height is set while the boom is at yaw 0, and only then is the boom moved to
		// 100. One frame later distance reads 0.5 and height -0.5.
		crane.crane.localRotation = Quaternion.identity;
		crane.SetHeight(slider);
		crane.crane.localRotation = Quaternion.Euler(0, 100, 0);
		Engine.Frame(dt);
		Assert.Equal(0.5f, animator.GetFloat("distance"));
		Assert.Equal(-0.5f, animator.GetFloat("height"));
	}

	[Fact]
	public void ResizerScalesByAspectWithoutCompounding () {
		Screen.width = 1920;
		Screen.height = 1080;
		GameObject button = new GameObject("Button");
		button.transform.position = new Vector3(3, 2, 0);
		new GameObject("GUI").AddComponent<Resizer>().btn = new[] { button };
		// U is pressed only on the second frame, so the expected x of 4 comes from the start x of
		// 3 scaled once by 4/3, while y stays at 2.
		Engine.Frame(dt);
		Input.down.Add(KeyCode.U);
		Engine.Frame(dt);
		Assert.Equal(4, button.transform.position.x, 3);
		Assert.Equal(2, button.transform.position.y);
	}

	[Fact]
	public void RotatorSpinsADegreeAFrame () {
		Transform spinner = new GameObject("Spinner").AddComponent<Rotator>().transform;
		for (int i = 0; i < 10; i++) Engine.Frame(dt);
		// Ten frames leave the spinner at a y angle of 10 degrees.
		Assert.Equal(10, spinner.eulerAngles.y, 2);
	}

	[Fact]
	public void MenuButtonsShowWithAnyMenu () {
		ShowHide showHide = new GameObject("ShowHide").AddComponent<ShowHide>();
		showHide.menu = new[] { new GameObject("Menu"), new GameObject("Options") };
		showHide.btn1 = new GameObject("Back");
		showHide.btn2 = new GameObject("Close");
		// With one of two menus still active, both buttons stay shown; they are hidden only once
		// every menu is inactive.
		showHide.menu[0].SetActive(false);
		Engine.Frame(dt);
		Assert.True(showHide.btn1.activeSelf && showHide.btn2.activeSelf);
		showHide.menu[1].SetActive(false);
		Engine.Frame(dt);
		Assert.False(showHide.btn1.activeSelf || showHide.btn2.activeSelf);
	}

	[Fact]
	public void SwipeTracksTheDragUntilRelease () {
		Screen.width = 1920;
		Screen.height = 1080;
		Swipe swipe = new GameObject("Swipe").AddComponent<Swipe>();
		Input.mousePosition = new Vector3(100, 100, 0);
		Input.down.Add(0);
		Engine.Frame(dt);
		Input.mousePosition = new Vector3(1060, 640, 0);
		Engine.Frame(dt);
		// A drag of 960 px, half the 1920 width, reads as dx 1. A rise of 540 px, half the 1080
		// height, reads as dy -1.
		Assert.Equal(1, Swipe.dx, 3);
		Assert.Equal(-1, Swipe.dy, 3);
		Input.up.Add(0);
		Engine.Frame(dt);
		Assert.Equal(0, Swipe.dx);

		// With the component disabled, a press and drag leaves Swipe.dx at 0.
		swipe.enabled = false;
		Input.down.Add(0);
		Engine.Frame(dt);
		Input.mousePosition = new Vector3(100, 100, 0);
		Engine.Frame(dt);
		Assert.Equal(0, Swipe.dx);
	}

	[Fact]
	public void WeaponFacesItsAim () {
		WeaponAimer weapon = new GameObject("Weapon").AddComponent<WeaponAimer>();
		weapon.Aim = new GameObject("Aim").transform;
		weapon.Aim.position = new Vector3(10, 10, 0);
		Engine.Frame(dt);
		Vector3 forward = weapon.transform.forward;
		// The aim at (10,10,0) seen from the origin makes forward the normalised diagonal, about
		// 0.7071 on x and y.
		Assert.Equal(0.7071f, forward.x, 3);
		Assert.Equal(0.7071f, forward.y, 3);
	}
}
