/*
 * Writes each instruction it is given into its Text, replacing the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionDisplay : MonoBehaviour {
	public Text instructionText;

	public void setInstructionText(string s) {
		instructionText.text = s;
	}
}
