using UnityEngine;
using UnityEngine.UI;
using System;

public class Widget : MonoBehaviour {
	
	/// <summary>
	/// The tracks and WidgetManager read and write the isAvailable field, not this property.
	/// </summary>
	public bool IsAvailable { get; set; }
	
	public bool isOutput; //output widget or input widget
	public bool isAvailable = true;
	
	public Track trackToReportTo;
	public GameControler gameController;

	public System.Random rnd = new System.Random(Guid.NewGuid().GetHashCode());// create our own instance of random to avoid them starting at the same place

	/// <summary>
	/// Binds the widget to one track and reserves it. clearTargetValue undoes both.
	/// </summary>
	public virtual void createTargetValue(Track listeningTrack){
		trackToReportTo = listeningTrack;
		isAvailable = false;
    }

	public virtual void clearTargetValue(){
		trackToReportTo = null;
		isAvailable = true;
    }

	public virtual string getTargetValueInstruction(){
		return "BASE STRING REPRESENTATION";
    }

	public virtual void setStateToTarget(){}

    public virtual void handleSuccess() { }

    public void Start() {
		// Looks up the scene's GameControler once.
		gameController = FindObjectOfType<GameControler>();
    }
	
	public virtual void Update () {}
}
