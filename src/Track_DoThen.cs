/*
 * Runs a two-step ordered track in which the player must operate the first input widget and then
 * the second. The constructor reserves two input widgets, sets targets on both, and starts the
 * first-step timer. A report from widget 1 stops that timer and starts the second-step timer. A
 * report from widget 2 counts as success only after widget 1 has reported; otherwise it is
 * reported as invalid widget use. Either timer running past timeToWait reports failure and
 * finishes the track. Its cognitive load is 3.
 */
using UnityEngine;

public class Track_DoThen : Track {
	private Widget input1Widget;
	private Widget input2Widget;
	private bool _conditionTriggered = false;
	
	public GameControler gameController;
	public WidgetManager widgetManager;
	public InstructionDisplay instructionDisplay;

    bool input1TimerRunning = false;
    float input1Timer = 0;

    bool input2TimerRunning = false;
    float input2Timer = 0;



    public Track_DoThen(GameControler pGameController, bool pIsErrorEvent) : base (pGameController, pIsErrorEvent) {
		cognitiveLoad = 3;
		gameController = pGameController;
		isErrorEvent = pIsErrorEvent;
		instructionDisplay = gameController.instructionDisplay;
		widgetManager = gameController.widgetManager;
		
		// Each call marks the chosen widget unavailable, so the second lookup cannot return the
		// same widget.
		input1Widget = widgetManager.getRandomAvailableInputWidget();
		if (input1Widget != null) {
            input1Widget.createTargetValue(this);
        }
        else {
			valid = false;
		}
		
		input2Widget = widgetManager.getRandomAvailableInputWidget();
		if (input2Widget != null) {
            input2Widget.createTargetValue(this);
            valid = true;
            
            // Like the other tracks, an instruction found in errorInstructionToCodes is shown as
            // an error code instead of as instruction text.
            if (gameController.errorInstructionToCodes.ContainsKey(getInstruction()))
            {
                isErrorEvent = true;
                gameController.errorCodesDisplay.addCode(gameController.errorInstructionToCodes[getInstruction()]);
            }
            else
            {
                isErrorEvent = false;
                instructionDisplay.setInstructionText(getInstruction());
            }
            
            // Only the first-step timer starts here; the second starts when widget 1 reports.
            input1TimerRunning = true;
		}
        else {
			valid = false;
		}
	}
	
	public override string getInstruction() {
        string s = input1Widget.getTargetValueInstruction();
        // Only the first instruction is capitalised; "a b" and "c d" become "A b, \nthen c d".
        return s.ToUpper()[0] + s.Substring(1) + ", \nthen " + input2Widget.getTargetValueInstruction();
	}
	
	public override void finish() {
        if (isErrorEvent)
        {
            gameController.errorCodesDisplay.removeCode(gameController.errorInstructionToCodes[getInstruction()]);
        }
        input1Widget.clearTargetValue();
		input2Widget.clearTargetValue();
        input1TimerRunning = false;
        input2TimerRunning = false;
        finished = true;
	}

	public override void handleWidgetUpdate(Widget signallingWidget) {


        // Sets the flag that lets a later widget 2 report count as success.
        if (signallingWidget == input1Widget) {
			_conditionTriggered = true;

            input1TimerRunning = false;
            input2TimerRunning = true;
        }

        if (signallingWidget == input2Widget) {
			// Order matters: widget 2 reported before widget 1 does not finish the track.
			if (_conditionTriggered) {
                

                input2TimerRunning = false;
                if (isErrorEvent)
                {
                    gameController.errorCodesDisplay.removeCode(gameController.errorInstructionToCodes[getInstruction()]);
                }
                gameController.reportTrackSuccess(true, this);
                finish();
            } else {

                
                gameController.reportInvalidWidgetUse();
			}
		}
	}

    public override void update()
    {
        if (input1TimerRunning)
        {
            input1Timer += Time.deltaTime;
            if (input1Timer > gameController.timeToWait)
            {
                gameController.reportTrackSuccess(false, this);
                input1TimerRunning = false;
                input1Timer = 0f;
                // finish releases both widgets and sets finished, so TrackManager drops the track
                // and returns its load.
                finish();
            }
        }

        if (input2TimerRunning)
        {
            input2Timer += Time.deltaTime;
            // A second-step timeout, like the first, reports failure and finishes the track.
            if (input2Timer > gameController.timeToWait)
            {
                gameController.reportTrackSuccess(false, this);
                input2TimerRunning = false;
                input2Timer = 0f;
                finish();
            }
        }
    }
}
