using UnityEngine;

/// <summary>
/// An output widget: a light that a track sets to a target colour, which it reports to that track.
/// </summary>
public class LightWidget : Widget {
	public string colour = "off";

	private string targetColour;
	private static string[] colours = { "green", "red", "yellow" };

	public LightWidget() {
		isOutput = true;
	}

	// The target is never the colour already shown, so the change can be seen.
	public override void createTargetValue(Track listeningTrack) {
		base.createTargetValue(listeningTrack);
		do {
			targetColour = colours[rnd.Next(colours.Length)];
		} while (targetColour == colour);
	}

	public override string getTargetValueInstruction() {
		return gameObject.name + " is " + targetColour;
	}

	public override void setStateToTarget() {
		colour = targetColour;
		trackToReportTo.handleWidgetUpdate(this);
	}
}
