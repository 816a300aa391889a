/*
 * Collects the Widget components under controls in Start and hands out random free ones to tracks.
 * The input and output getters filter by isOutput and isAvailable, pick one uniformly, and mark it
 * unavailable so no other track can reserve it; Widget.clearTargetValue makes it available again.
 * Both getters return null when nothing is free. Start must run before any getter, because widgets
 * is null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class WidgetManager : MonoBehaviour {

	private List<Widget> widgets;
	public GameObject controls;

	public Widget getRandomAvailableInputWidget() {

		List<Widget> availableWidgets = new List<Widget> ();

		foreach (Widget w in widgets) {
			if (w.isOutput == false && w.isAvailable == true) {
				availableWidgets.Add(w);
			}
		}
		if (availableWidgets.Count == 0) {
			Debug.Log("No available input widgets!");
			return null;
		}
		// Integer Random.Range excludes the top value, so a count of 3 yields an index from 0 to
		// 2.
		int widgetNumber = Random.Range (0, availableWidgets.Count);
		availableWidgets[widgetNumber].isAvailable = false;

		return availableWidgets [widgetNumber];
    }

	public Widget getRandomAvailableOutputWidget() {

		List<Widget> availableWidgets = new List<Widget> ();
		foreach (Widget w in widgets) {
			if (w.isOutput == true && w.isAvailable == true) {
				availableWidgets.Add(w);
			}
		}
		if (availableWidgets.Count == 0) {
			Debug.Log("No available output widgets!");
			return null;
		}
		int widgetNumber = Random.Range (0, availableWidgets.Count);
		availableWidgets[widgetNumber].isAvailable = false;

		return availableWidgets [widgetNumber];
	}

	/// <summary>
	/// Only lists free widgets; unlike the getters above, it reserves nothing.
	/// </summary>
	public List<Widget> getAvailableWidgets() {

		List<Widget> availableWidgets = new List<Widget> ();
		foreach (Widget w in widgets) {
			if (w.isAvailable == true) {
				availableWidgets.Add (w);
			}
		}
		return availableWidgets;
	}

	// Use this for initialization
	void Start () {
        widgets = new List<Widget>();
        widgets.AddRange(controls.GetComponentsInChildren<Widget>());
        Debug.Log("WidgetManager found " + widgets.Count + " widgets.");
    }
	
	// Update is called once per frame
	void Update () {

	}
}
