// The start: does Unity's part. It builds the scene, lets game time pass, hands the player's
// typed input to the buttons and prints what the screen would show.
using System;
using UnityEngine;

GameControler gameController = Scene.build(new[] { "red", "green", "blue" }, true);
gameController.errorInstructionToCodes["Press green NOW"] = "E-17";
LightWidget light = UnityEngine.Object.FindObjectOfType<LightWidget>();

string line;
while ((line = Console.ReadLine()) != null) {
	line = line.Trim();
	ButtonWidget button = Scene.button(gameController, line);
	if (float.TryParse(line, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) {
		Scene.passTime(seconds);
	}
	else if (button != null) {
		button.press();
	}
	else {
		Console.WriteLine("No such button: " + line);
	}

	Console.WriteLine("Instruction: " + gameController.instructionDisplay.instructionText.text);
	Console.WriteLine("Error codes: " + gameController.errorCodesDisplay.codesText.text);
	Console.WriteLine("Light: " + light.colour);
	Console.WriteLine("Score: " + gameController.score + "  Mistakes: " + gameController.mistakes + "  Level: " + gameController.currentLevel);
	if (gameController.gameEnded) {
		Console.WriteLine("GAME OVER");
	}
}
