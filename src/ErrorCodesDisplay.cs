using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows the codes of the active error events, one a line, in place of their instructions.
/// </summary>
public class ErrorCodesDisplay : MonoBehaviour {
	public Text codesText;

	private List<string> codes = new List<string>();

	public void addCode(string code) {
		codes.Add(code);
		codesText.text = string.Join("\n", codes);
	}

	// Removing a code that is not shown changes nothing.
	public void removeCode(string code) {
		codes.Remove(code);
		codesText.text = string.Join("\n", codes);
	}
}
