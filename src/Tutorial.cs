/*
 * Shows one-time tutorial panels in response to game events and tracks the current quest target.
 * RecieveEvent delays each event by half a second, then, unless a panel is open, shows the child
 * named after the event if its earlier step is done, recording this in PlayerPrefs and pausing the
 * game until Close. CheckQuest then sets the static quest.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tutorial: MonoBehaviour
{
	public GameObject gameTextObject;
	public Text textToOutput;
	GameObject item;
	/// <summary>
	/// Static, so every Tutorial instance shares it.
	/// </summary>
	public static string quest = "animal";
	public string lastEvent;
	public bool needDrugs;

	/// <summary>
	/// Restores the quest that the needMoreDrug case saved into lastEvent.
	/// </summary>
	public void FillTranq() {
		needDrugs = false;
		quest = lastEvent;
	}

	void CheckQuest(string ev){
		switch(ev) {
		case "findTarget":
			quest = "animal";
			break;
		case "soClose":
			quest = "animal";
			break;
		case "shoot":
			quest = "animal";
			break;
		case "backToCar":
			quest = "car";
			break;
		case "pickAnimal":
			quest = "animal";
			break;
		case "bringItBack":
			quest = "export";
			break;
		case "bringItBack2":
			quest = "export";
			break;
		case "needMoreDrug":
			// Returns early so the assignment at the end doesn't replace the saved quest.
			lastEvent = quest;
			needDrugs = true;
			quest = "export";
			return;
		case "hide":
			quest = "animal";
			break;
		}
		lastEvent = ev;
	}

	public void RecieveEvent (string ev) {
		StartCoroutine(LateEvent(ev));
	}
	
	IEnumerator LateEvent(string ev) {
		
		yield return new WaitForSeconds(0.5f);

		// While a panel is open, the event is dropped entirely, including CheckQuest.
		bool tutorialOpened = item != null;
	
		if (!tutorialOpened) {
		
		print ("event " + ev);
		
		// A missing key reads as 0, so unseen events count as not shown.
		bool alreadyShowed = PlayerPrefs.GetInt("tutorial_"+ev) == 1;
		if (!alreadyShowed) {
			
			bool avail = false;
			switch (ev) {
				case "firstMission": quest = "animal"; avail = true; break;
				case "gotoAnimal": quest = "animal"; avail = true; break;
				// Each later step needs the previous key set, e.g. craneMode needs
				// tutorial_gotoAnimal.
				case "craneMode": if (PlayerPrefs.GetInt("tutorial_gotoAnimal") == 1) {avail = true; quest = "animal"; }; break;
				case "catchAnimal": if (PlayerPrefs.GetInt("tutorial_craneMode") == 1) {avail = true; quest = "animal"; }; break;
				case "driveMode": if (PlayerPrefs.GetInt("tutorial_catchAnimal") == 1) {avail = true; quest = "export"; }; break;
				case "bringItBack": if (PlayerPrefs.GetInt("tutorial_driveMode") == 1) {avail = true; quest = "export"; }; break;
			}
			
			if (avail)
				PlayerPrefs.SetInt("tutorial_"+ev, 1);
			
			// If no child matches, the key is still set above, so the step is never offered again.
			Transform tr = transform.Find(ev);
				
			if (avail && tr != null)
			{
				item = tr.gameObject;
				PlayerPrefs.SetInt("tutorial_"+ev, 1);
				if (textToOutput != null)
				{
					gameTextObject.SetActive(true);
					textToOutput.text = PlayerPrefs.GetString("tutorialtext_"+ev, string.Empty);
				}
				item.SetActive(true);
				// Close sets the time scale back to 1.
				Time.timeScale = 0f;
			}
		} else {
			switch (ev) {
				case "firstMission": quest = "animal"; break;
				// Replayed events change quest only in sequence, e.g. driveMode after catchAnimal
				// gives export.
				case "gotoAnimal": if (lastEvent == "bringItBack") quest = "animal"; break;
				case "craneMode": if (lastEvent == "gotoAnimal") quest = "animal"; break;
				case "catchAnimal": if (lastEvent == "craneMode") quest = "animal"; break;
				case "driveMode": if (lastEvent == "catchAnimal") quest = "export"; break;
				case "bringItBack": if (lastEvent == "driveMode") quest = "export"; break;
			}
		}
		
		CheckQuest (ev);
		}
	}
	
	/// <summary>
	/// Clearing item lets LateEvent handle events again.
	/// </summary>
	public void Close() {
		item.SetActive(false);
		item = null;
		Time.timeScale = 1;
	}
}
