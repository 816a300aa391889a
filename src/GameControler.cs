using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps score. Every successesPerLevel successes raise the level, which TrackManager turns into
/// higher caps; maxMistakes failures and invalid uses end the game.
/// </summary>
public class GameControler : MonoBehaviour {
	public InstructionDisplay instructionDisplay;
	public ErrorCodesDisplay errorCodesDisplay;
	public WidgetManager widgetManager;

	// An instruction found here is shown as its code on the errorCodesDisplay.
	public Dictionary<string, string> errorInstructionToCodes = new Dictionary<string, string>();

	public float timeToWait = 10;

	public int currentLevel = 1;
	public int cogLoadPerLevel = 2;
	public int trackIncreasePerLevel = 1;

	public bool gameEnded = false;
	public int score = 0;
	public int mistakes = 0;
	public int successesPerLevel = 3;
	public int maxMistakes = 3;

	public void reportTrackSuccess(bool success, Track track) {
		Debug.Log("reportTrackSuccess(" + success + ") for " + track.getInstruction());
		if (success) {
			score++;
			if (score % successesPerLevel == 0) {
				currentLevel++;
				Debug.Log("Level " + currentLevel);
			}
		}
		else {
			addMistake();
		}
	}

	public void reportInvalidWidgetUse() {
		Debug.Log("reportInvalidWidgetUse");
		addMistake();
	}

	private void addMistake() {
		mistakes++;
		if (mistakes >= maxMistakes) {
			gameEnded = true;
			Debug.Log("Game over");
		}
	}
}
