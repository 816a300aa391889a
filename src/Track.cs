using UnityEngine;

/// <summary>
/// One instruction to the player. TrackManager updates it each frame until finished, and counts
/// its cognitiveLoad against the budget.
/// </summary>
public abstract class Track {
	public int cognitiveLoad;
	public bool isErrorEvent;
	public bool valid;
	public bool finished;

	public Track(GameControler pGameController, bool pIsErrorEvent) {
		isErrorEvent = pIsErrorEvent;
	}

	public abstract string getInstruction();

	public abstract void finish();

	public abstract void handleWidgetUpdate(Widget signallingWidget);

	public abstract void update();
}
