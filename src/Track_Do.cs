/*
 * Runs a one-step track: reserve one random input widget, give it a target, and succeed when that
 * widget reports back. The constructor builds the instruction text and either shows it on the
 * instruction display or, when errorInstructionToCodes maps it to a code, shows that code on
 * errorCodesDisplay instead. update runs a response timer against timeToWait. A widget report
 * marks success and finishes the track, which clears the widget target.
 */
using UnityEngine;

using System;

public class Track_Do : Track {
	private Widget inputWidget;
	
	public WidgetManager widgetManager;
	public InstructionDisplay instructionDisplay;
	public GameControler gameController;

    bool responseTimerRunning = false;
    float responseTimer = 0;

    public Track_Do(GameControler pGameController, bool pIsErrorEvent) : base(pGameController, pIsErrorEvent) {
		cognitiveLoad = 1;
		isErrorEvent = pIsErrorEvent;
		gameController = pGameController;

		instructionDisplay = gameController.instructionDisplay;
        widgetManager = gameController.widgetManager;
		

		// Null when no input widget is free; valid stays false and no timer starts.
		inputWidget = widgetManager.getRandomAvailableInputWidget();
		if (inputWidget != null) {
			inputWidget.createTargetValue (this);

			valid = true;


            responseTimerRunning = true;
            
            // The instruction text itself is the lookup key, so it must match a key in
            // errorInstructionToCodes exactly.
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

        }
        else {
            Debug.Log("Null Widget returned in Track_Do");
            valid = false;
		}
	}
		
	public override string getInstruction() {
        string s = inputWidget.getTargetValueInstruction();
        // Upper-cases only the first character, so "turn dial" becomes "Turn dial NOW".
        return s.ToUpper()[0] + s.Substring(1) + " NOW";
	}
	
	public override void finish() {
        if (isErrorEvent)
        {
            gameController.errorCodesDisplay.removeCode(gameController.errorInstructionToCodes[getInstruction()]);
        }
        inputWidget.clearTargetValue();
        responseTimerRunning = false;
        finished = true;
	}

	public override void handleWidgetUpdate(Widget signallingWidget) {
        responseTimerRunning = false;
        // Success is reported before finish clears the widget target.
        gameController.reportTrackSuccess(true, this);
        if (isErrorEvent)
        {
            gameController.errorCodesDisplay.removeCode(gameController.errorInstructionToCodes[getInstruction()]);
        }
        finish();
    }
    public override void update()
    {
        if (responseTimerRunning)
        {
            responseTimer += Time.deltaTime;
            // On timeout, failure is reported once and the timer stops. The track is not finished
            // here, so the widget stays reserved and a later report still calls
            // handleWidgetUpdate.
            if (responseTimer > gameController.timeToWait)
            {
                Debug.Log("_timer_Elapsed in Track_Do");
                gameController.reportTrackSuccess(false, this);
                responseTimerRunning = false;
                responseTimer = 0f;
            }
        }
    }
}
