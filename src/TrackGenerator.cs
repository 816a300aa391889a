using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a random kind of track among those whose load fits and whose widgets are all free, so
/// that no track is left holding part of its widgets.
/// </summary>
public class TrackGenerator : MonoBehaviour {
	public GameControler gameController;

	void Start () {
		gameController = FindObjectOfType<GameControler>();
	}

	public Track generateNewTrack(int maxLoad, bool isErrorEvent) {
		int freeInputs = 0;
		int freeOutputs = 0;
		foreach (Widget w in gameController.widgetManager.getAvailableWidgets()) {
			if (w.isOutput) {
				freeOutputs++;
			}
			else {
				freeInputs++;
			}
		}

		List<System.Func<Track>> kinds = new List<System.Func<Track>>();
		if (maxLoad >= 1 && freeInputs >= 1) {
			kinds.Add(() => new Track_Do(gameController, isErrorEvent));
		}
		if (maxLoad >= 3 && freeInputs >= 2) {
			kinds.Add(() => new Track_DoThen(gameController, isErrorEvent));
		}
		if (maxLoad >= 5 && freeInputs >= 1 && freeOutputs >= 1) {
			kinds.Add(() => new Track_DoWhen(gameController, isErrorEvent));
		}
		if (kinds.Count == 0) {
			Debug.Log("No track fits load " + maxLoad);
			return null;
		}
		return kinds[Random.Range(0, kinds.Count)]();
	}
}
