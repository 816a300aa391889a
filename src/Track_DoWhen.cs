/*
 * Runs a conditional track: after a random delay an output widget is driven to its target state,
 * and once it reports, the player must operate an input widget within timeToWait. The constructor
 * reserves the output widget first, then an input widget, and starts the output delay timer. A
 * report from the output widget sets the condition and starts the response timer. An input report
 * before that is reported as invalid use; after it, the track marks success, calls handleSuccess
 * on the output widget and finishes. Its cognitive load is 5, the highest of the track types
 * shown.
 */
using UnityEngine;

public class Track_DoWhen : Track {
	private Widget outputWidget;
	private Widget inputWidget;

	public WidgetManager widgetManager;
	public GameControler gameController;
	public InstructionDisplay instructionDisplay;

	private bool _conditionTriggered = false;

	private bool responseTimerRunning = false;
	private float responseTimer = 0;

    private bool outputTimerRunning = false;
    private float outputTimer = 0; 
    private int outputDelay;
    
    public Track_DoWhen(GameControler pGameController, bool pIsErrorEvent) : base(pGameController, pIsErrorEvent) {

        cognitiveLoad = 5;
        gameController = pGameController;
        isErrorEvent = pIsErrorEvent;
        instructionDisplay = gameController.instructionDisplay;
        widgetManager = gameController.widgetManager;


        outputWidget = widgetManager.getRandomAvailableOutputWidget();
        if (outputWidget != null) {
            outputWidget.createTargetValue(this);
        }
        else {
            Debug.Log("Output Widget Failed to returned in Track_DoWhen");
            valid = false;
            // Returns before the input lookup, so no input widget is reserved when no output
            // widget is free.
            return;
        }

		inputWidget = widgetManager.getRandomAvailableInputWidget();
		if (inputWidget != null) {
			inputWidget.createTargetValue (this);
            valid = true;
            
            // An instruction matching an error code goes to errorCodesDisplay instead of
            // instructionDisplay, and finish removes that code again.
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
			

			// The integer Random.Range excludes its maximum, so the delay is 3 to 19 seconds; with
			// a delay of 7 the output fires on the first frame after 7 s.
			outputDelay = Random.Range(3, 20);
			outputTimerRunning = true;
		}
        else {
            Debug.Log("Input Widget Failed to returned in Track_DoWhen");
            valid = false;
		}
	}
	
	public override string getInstruction() {
        Debug.Log("Track_DoWhen.getInstructions()");
		Debug.Log(outputWidget.getTargetValueInstruction());
		Debug.Log(inputWidget.getTargetValueInstruction());
        // Builds "When <output>,\n <input>"; the output instruction describes the condition.
        return "When " + outputWidget.getTargetValueInstruction() + ",\n " + inputWidget.getTargetValueInstruction();
	}
	
	public override void finish() {

        
        if (isErrorEvent)
        {
            gameController.errorCodesDisplay.removeCode(gameController.errorInstructionToCodes[getInstruction()]);
        }
        inputWidget.clearTargetValue();
        outputWidget.clearTargetValue();
        responseTimerRunning = false;
        outputTimerRunning = false;
		finished = true;
	}

	public override void handleWidgetUpdate(Widget signallingWidget) {
		
		// The response timer starts only when the output widget reports, not when the output delay
		// ends.
		if (signallingWidget == outputWidget) {
			_conditionTriggered = true;
			responseTimerRunning = true;
		}
		
		if (signallingWidget == inputWidget) {
			// The input widget counts only after the condition is set.
			if (_conditionTriggered) {
                

				responseTimerRunning = false;
                // The output widget is told about success before the track reports success and
                // clears both widgets.
                outputWidget.handleSuccess();

                if (isErrorEvent)
                {
                    gameController.errorCodesDisplay.removeCode(gameController.errorInstructionToCodes[getInstruction()]);
                }
                gameController.reportTrackSuccess(true, this);
                finish ();
			} else {
                
                gameController.reportInvalidWidgetUse();
            }
		}
	}

    public override void update()
    {
        if (responseTimerRunning)
        {
            responseTimer += Time.deltaTime;
            if (responseTimer > gameController.timeToWait)
            {
                gameController.reportTrackSuccess(false, this);
                responseTimerRunning = false;
                responseTimer = 0f;
                finish();
            }
        }

        // A one-shot timer, separate from the response timer: it fires setStateToTarget once and
        // then stops.
        if (outputTimerRunning)
        {
            outputTimer += Time.deltaTime;
            if (outputTimer >  outputDelay)
			{
                Debug.Log("Output Timer Ended");
                outputWidget.setStateToTarget();
                outputTimerRunning = false;
                outputTimer = 0f;
            }
        }
    }
}
