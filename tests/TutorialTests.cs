/*
 * Tests the tutorial loaded from the game scene. Events are sent, time is advanced, and the tests
 * check which step objects open, the pause state, PlayerPrefs records and the static
 * Tutorial.quest goal.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest {
	Tutorial tutorial;

	/// <summary>
	/// Sends every event and then waits 0.6 s, which is long enough for an opened step to appear.
	/// </summary>
	void Send (params string[] events) {
		foreach (string ev in events) tutorial.RecieveEvent(ev);
		Run(0.6f);
	}

	public TutorialTests () {
		tutorial = Program.LoadScene().tutorial;
		// Advances one frame before any test sends events.
		Engine.Frame(dt);
	}

	[Fact]
	public void StepOpensOncePausingUntilClose () {
		tutorial.textToOutput.text = "old";
		tutorial.RecieveEvent("gotoAnimal");
		// The step is still hidden at 0.4 s and is shown by 0.6 s.
		Run(0.4f);
		Assert.False(tutorial.transform.Find("gotoAnimal").gameObject.activeSelf);
		Run(0.2f);
		Assert.True(tutorial.transform.Find("gotoAnimal").gameObject.activeSelf);
		Assert.True(tutorial.gameTextObject.activeSelf);
		Assert.Equal("", tutorial.textToOutput.text);
		Assert.Equal(0, Time.timeScale);
		tutorial.Close();
		Assert.False(tutorial.transform.Find("gotoAnimal").gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Send("gotoAnimal");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void StepsUnlockInChainOrder () {
		Send("craneMode");
		// craneMode sent before gotoAnimal has been seen is not recorded in PlayerPrefs.
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial_craneMode"));
		Send("gotoAnimal");
		tutorial.Close();
		Send("craneMode");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_craneMode"));
	}

	[Fact]
	public void EventsWhileAStepIsOpenAreDroppedOrHeld () {
		// backToCar arrives while gotoAnimal is open. The quest stays "animal" until Close, and
		// becomes "export" only after closing and waiting.
		Send("gotoAnimal", "backToCar");
		tutorial.RecieveEvent("bringItBack2");
		Run(1);
		Assert.Equal("animal", Tutorial.quest);
		tutorial.Close();
		Run(0.6f);
		Assert.Equal("export", Tutorial.quest);
	}

	[Fact]
	public void SeenStepsMoveTheGoalOnlyInChainOrder () {
		foreach (string step in new[] { "gotoAnimal", "craneMode", "catchAnimal", "driveMode" }) PlayerPrefs.SetInt("tutorial_" + step, 1);
		// With all steps marked seen, skipping craneMode and catchAnimal keeps the goal at
		// "animal".
		Send("gotoAnimal", "driveMode");
		Assert.Equal("animal", Tutorial.quest);
		Send("craneMode", "catchAnimal", "driveMode");
		Assert.Equal("export", Tutorial.quest);
	}

	[Fact]
	public void NeedMoreDrugForcesExportUntilFillTranq () {
		Send("backToCar");
		// needMoreDrug after backToCar sets the goal to "export" and raises needDrugs. FillTranq
		// then sets the goal to "car" and clears needDrugs.
		Send("needMoreDrug");
		Assert.Equal("export", Tutorial.quest);
		Assert.True(tutorial.needDrugs);
		tutorial.FillTranq();
		Assert.Equal("car", Tutorial.quest);
		Assert.False(tutorial.needDrugs);
	}
}
