/*
 * Each test rebuilds the static scene with Scene.build, advances game time in 0.1 s frames,
 * presses buttons and asserts on score, mistakes, level, active tracks, widget availability and
 * the two displays. Tracks built by hand are driven with runTrack and runUntilLightChanges.
 */
using UnityEngine;
using Xunit;

// The scene is static, so these tests share one class and run one at a time. Each builds its
// scene with the example's Scene, which does the engine's part.
public class GameTests {

	// Tracks made outside TrackManager are updated by hand after each frame.
	static void runTrack(Track track, float seconds) {
		// Rounding turns seconds into a whole frame count, so 2.9 s is 29 frames and 10.5 s is
		// 105.
		for (int frame = 0; frame < System.Math.Round(seconds * 10); frame++) {
			// The engine frame runs first, so Time.deltaTime already holds 0.1 when the track
			// updates.
			EngineLoop.RunFrame(0.1f);
			track.update();
		}
	}

	static void runUntilLightChanges(Track track, LightWidget light) {
		string shown = light.colour;
		// Steps one frame at a time, so the test resumes on the first frame that shows the new
		// colour.
		while (light.colour == shown) {
			runTrack(track, 0.1f);
		}
	}

	[Fact]
	public void trackManagerSpawnsRetiresAndFreezesOnGameEnd() {
		// With one button and no light, only Track_Do fits the generator, so the single active
		// track carries load 1.
		GameControler gameController = Scene.build(new[] { "red" }, false);
		TrackManager trackManager = Object.FindObjectOfType<TrackManager>();
		// The first track appears after 9.5 s but by 10.5 s.
		Scene.passTime(9.5f);
		Assert.Equal(0, trackManager.getNumberOfActiveTracks());
		Scene.passTime(1);
		Assert.Equal(1, trackManager.getNumberOfActiveTracks());
		Assert.Equal(1, trackManager.currentCognitiveLoad);

		Scene.button(gameController, "red").press();
		// One frame is enough for the manager to retire the finished track and return its load.
		Scene.passTime(0.1f);
		Assert.Equal(0, trackManager.getNumberOfActiveTracks());
		Assert.Equal(0, trackManager.currentCognitiveLoad);

		// restart ends the live track, gives its load and widget back and starts the interval anew.
		Scene.passTime(15);
		// The track spawned during these 15 s is still waiting, because red was not pressed.
		Assert.Equal(1, trackManager.getNumberOfActiveTracks());
		trackManager.restart();
		Assert.Equal(0, trackManager.getNumberOfActiveTracks());
		Assert.Equal(0, trackManager.currentCognitiveLoad);
		Assert.True(Scene.button(gameController, "red").isAvailable);
		// Restart leaves exactly one generator under the manager.
		Assert.Single(trackManager.gameObject.GetComponentsInChildren<TrackGenerator>());
		// Six seconds is shorter than the restarted interval, so nothing spawns yet.
		Scene.passTime(6);
		Assert.Equal(0, trackManager.getNumberOfActiveTracks());

		gameController.gameEnded = true;
		// With gameEnded set, 20 s spawns nothing.
		Scene.passTime(20);
		Assert.Equal(0, trackManager.getNumberOfActiveTracks());
	}

	[Fact]
	public void widgetManagerReservesWhatItHandsOut() {
		GameControler gameController = Scene.build(new[] { "red" }, true);
		Scene.passTime(0.1f);
		WidgetManager widgetManager = gameController.widgetManager;
		Assert.Equal(2, widgetManager.getAvailableWidgets().Count);

		// With a single input the pick can only be red, and handing it out marks it unavailable.
		Widget red = widgetManager.getRandomAvailableInputWidget();
		Assert.Equal("red", red.name);
		Assert.False(red.isAvailable);
		Assert.Null(widgetManager.getRandomAvailableInputWidget());
		Assert.IsType<LightWidget>(Assert.Single(widgetManager.getAvailableWidgets()));
		// Outputs are reserved the same way: the light comes out once, then null.
		Assert.IsType<LightWidget>(widgetManager.getRandomAvailableOutputWidget());
		Assert.Null(widgetManager.getRandomAvailableOutputWidget());
	}

	[Fact]
	public void successesRaiseLevelAndCapsAndMistakesEndGame() {
		GameControler gameController = Scene.build(new[] { "red" }, false);
		TrackManager trackManager = Object.FindObjectOfType<TrackManager>();
		ButtonWidget red = Scene.button(gameController, "red");
		// The third success makes the score 3, and 3 % successesPerLevel is 0, so the level rises
		// to 2.
		for (int i = 0; i < 3; i++) {
			Scene.passTime(10.5f);
			red.press();
		}
		Assert.Equal(3, gameController.score);
		Assert.Equal(2, gameController.currentLevel);
		Scene.passTime(0.1f);
		// 4 and 2 equal level 2 times cogLoadPerLevel and times trackIncreasePerLevel.
		Assert.Equal(4, trackManager.maxCognitiveLoad);
		Assert.Equal(2, trackManager.maxTracks);

		// The last track has been retired, so red is free and each press counts as an invalid use.
		red.press();
		red.press();
		Assert.Equal(2, gameController.mistakes);
		Assert.False(gameController.gameEnded);
		// Within 21 s a track appears and its wait runs out; the third mistake reaches
		// maxMistakes.
		Scene.passTime(21);
		Assert.Equal(3, gameController.mistakes);
		Assert.True(gameController.gameEnded);

		// The scene's behaviours have started before the player can press anything.
		gameController = Scene.build(new[] { "red" }, false);
		// Scene.build emptied the scene, so this controller counts from zero.
		Scene.button(gameController, "red").press();
		Assert.Equal(1, gameController.mistakes);
	}

	[Fact]
	public void generatorBuildsOnlyKindsThatFitLoadAndFreeWidgets() {
		GameControler gameController = Scene.build(new[] { "red", "green" }, true);
		// TrackGenerator sets gameController in its Start, and a behaviour added during a frame
		// starts only in the next one.
		Scene.passTime(0.2f);
		TrackGenerator trackGenerator = Object.FindObjectOfType<TrackGenerator>();
		Assert.Null(trackGenerator.generateNewTrack(0, false));
		// Load 2 is below Track_DoThen's 3, so Track_Do is the only kind, and building it takes
		// one of the two inputs.
		Assert.IsType<Track_Do>(trackGenerator.generateNewTrack(2, false));
		// One input is left: too few for Track_DoThen.
		Assert.IsType<Track_Do>(trackGenerator.generateNewTrack(4, false));
		// No input is left, so nothing is built, and the light stays free.
		Assert.Null(trackGenerator.generateNewTrack(10, false));
		Assert.IsType<LightWidget>(Assert.Single(gameController.widgetManager.getAvailableWidgets()));
	}

	[Fact]
	public void doTrackSucceedsOnPressAndFailsWhenLeftAlone() {
		GameControler gameController = Scene.build(new[] { "red" }, false);
		ButtonWidget red = Scene.button(gameController, "red");
		Scene.passTime(10.5f);
		Assert.Equal("Press red NOW", gameController.instructionDisplay.instructionText.text);
		red.press();
		Assert.Equal(1, gameController.score);
		// A succeeded Track_Do gives its widget back as soon as the button is pressed.
		Assert.True(red.isAvailable);

		Scene.passTime(21);
		Assert.Equal(1, gameController.mistakes);
		// The track keeps waiting after its failure, holding its widget.
		Assert.False(red.isAvailable);
		red.press();
		Assert.Equal(2, gameController.score);
	}

	[Fact]
	public void doThenTrackWantsItsButtonsInOrder() {
		GameControler gameController = Scene.build(new[] { "red", "green" }, false);
		ButtonWidget red = Scene.button(gameController, "red");
		ButtonWidget green = Scene.button(gameController, "green");
		Scene.passTime(0.1f);
		Track_DoThen track = new Track_DoThen(gameController, false);
		// Which button comes first is random, so the test reads it from the instruction.
		bool redFirst = track.getInstruction().StartsWith("Press red");
		ButtonWidget first = redFirst ? red : green;
		ButtonWidget second = redFirst ? green : red;

		// A press out of order counts a mistake but leaves the track running.
		second.press();
		Assert.Equal(1, gameController.mistakes);
		Assert.False(track.finished);
		first.press();
		second.press();
		Assert.Equal(1, gameController.score);
		Assert.True(track.finished);
		Assert.True(red.isAvailable && green.isAvailable);

		Track_DoThen slowTrack = new Track_DoThen(gameController, false);
		// A timed-out Track_DoThen finishes and frees both buttons, unlike a failed Track_Do.
		runTrack(slowTrack, 10.5f);
		Assert.Equal(2, gameController.mistakes);
		Assert.True(red.isAvailable && green.isAvailable);

		// Each step has its own timeToWait: a second step past the first one's is still in time,
		// and a second step too slow fails.
		Track_DoThen stepTrack = new Track_DoThen(gameController, false);
		first = stepTrack.getInstruction().StartsWith("Press red") ? red : green;
		second = first == red ? green : red;
		runTrack(stepTrack, 5);
		first.press();
		// The second press comes 11 s after the start but only 6 s after the first step, so it
		// succeeds.
		runTrack(stepTrack, 6);
		second.press();
		Assert.Equal(2, gameController.score);
		Assert.Equal(2, gameController.mistakes);
		stepTrack = new Track_DoThen(gameController, false);
		(stepTrack.getInstruction().StartsWith("Press red") ? red : green).press();
		// Only the first button was pressed, so 10.5 s without the second counts the third
		// mistake.
		runTrack(stepTrack, 10.5f);
		Assert.Equal(3, gameController.mistakes);
		Assert.True(stepTrack.finished && red.isAvailable && green.isAvailable);
	}

	[Fact]
	public void doWhenTrackWaitsForTheLight() {
		GameControler gameController = Scene.build(new[] { "red" }, true);
		ButtonWidget red = Scene.button(gameController, "red");
		LightWidget light = Object.FindObjectOfType<LightWidget>();
		Scene.passTime(0.1f);
		Track_DoWhen track = new Track_DoWhen(gameController, false);
		// The instruction names the target colour before the light shows it.
		Assert.Equal("When " + light.getTargetValueInstruction() + ",\n press red", gameController.instructionDisplay.instructionText.text);

		red.press();
		Assert.Equal(1, gameController.mistakes);
		// After 2.9 s the light still shows its initial off.
		runTrack(track, 2.9f);
		Assert.Equal("off", light.colour);
		runUntilLightChanges(track, light);
		Assert.Equal("light is " + light.colour, light.getTargetValueInstruction());
		red.press();
		Assert.Equal(1, gameController.score);
		Assert.True(red.isAvailable && light.isAvailable);

		Track_DoWhen slowTrack = new Track_DoWhen(gameController, false);
		// LightWidget never picks the colour already shown, so this loop ends.
		runUntilLightChanges(slowTrack, light);
		// The wait counts from the light change: 9.9 s brings no mistake, 0.2 s more does.
		runTrack(slowTrack, 9.9f);
		Assert.Equal(1, gameController.mistakes);
		runTrack(slowTrack, 0.2f);
		Assert.Equal(2, gameController.mistakes);
		Assert.True(red.isAvailable && light.isAvailable);
	}

	[Fact]
	public void errorEventShowsItsCodeUntilTheTrackEnds() {
		GameControler gameController = Scene.build(new[] { "red" }, false);
		gameController.errorInstructionToCodes["Press red NOW"] = "E-17";
		Scene.passTime(10.5f);
		Assert.Equal("E-17", gameController.errorCodesDisplay.codesText.text);
		// The instruction display keeps Text's initial empty string.
		Assert.Equal("", gameController.instructionDisplay.instructionText.text);

		Scene.button(gameController, "red").press();
		Assert.Equal(1, gameController.score);
		// Removing the only code joins an empty list into an empty string.
		Assert.Equal("", gameController.errorCodesDisplay.codesText.text);
	}
}
