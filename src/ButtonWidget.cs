using UnityEngine;

/// <summary>
/// An input widget: the player presses it, and it reports to its track, or counts an invalid use
/// when no track is bound.
/// </summary>
public class ButtonWidget : Widget {

	public override string getTargetValueInstruction() {
		return "press " + gameObject.name;
	}

	public void press() {
		if (trackToReportTo != null) {
			trackToReportTo.handleWidgetUpdate(this);
		}
		else {
			gameController.reportInvalidWidgetUse();
		}
	}
}
