using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene as the game's scene holds it, and lets game time pass
/// in frames of 0.1 s.
/// </summary>
public static class Scene {

	public static GameControler build(string[] buttonNames, bool withLight) {
		EngineLoop.ClearScene();
		GameControler gameController = new GameObject("GameControler").AddComponent<GameControler>();
		gameController.instructionDisplay = new GameObject("InstructionDisplay").AddComponent<InstructionDisplay>();
		gameController.instructionDisplay.instructionText = gameController.instructionDisplay.gameObject.AddComponent<Text>();
		gameController.errorCodesDisplay = new GameObject("ErrorCodesDisplay").AddComponent<ErrorCodesDisplay>();
		gameController.errorCodesDisplay.codesText = gameController.errorCodesDisplay.gameObject.AddComponent<Text>();

		WidgetManager widgetManager = new GameObject("WidgetManager").AddComponent<WidgetManager>();
		widgetManager.controls = new GameObject("controls");
		gameController.widgetManager = widgetManager;
		foreach (string name in buttonNames) {
			new GameObject(name).AddComponent<ButtonWidget>().transform.SetParent(widgetManager.controls.transform);
		}
		if (withLight) {
			new GameObject("light").AddComponent<LightWidget>().transform.SetParent(widgetManager.controls.transform);
		}

		new GameObject("TrackManager").AddComponent<TrackManager>().gameController = gameController;
		// As Unity does on loading a scene, the behaviours start before the player can press anything.
		EngineLoop.RunFrame(0);
		return gameController;
	}

	public static void passTime(float seconds) {
		for (int frame = 0; frame < System.Math.Round(seconds * 10); frame++) {
			EngineLoop.RunFrame(0.1f);
		}
	}

	// The button of that name under the controls, or null.
	public static ButtonWidget button(GameControler gameController, string name) {
		foreach (ButtonWidget b in gameController.widgetManager.controls.GetComponentsInChildren<ButtonWidget>()) {
			if (b.name == name) {
				return b;
			}
		}
		return null;
	}
}
