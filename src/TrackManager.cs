/*
 * Spawns gameplay tracks on a timer, ticks them each frame, and keeps a running cognitive-load
 * total. Each frame Update rescales the track and load caps from the game controller's current
 * level. Every timeBetweenTracks seconds it asks trackGenerator for a new track sized to the
 * remaining load budget, and files the track into one of two lists by its isErrorEvent flag. Both
 * lists are then updated: finished tracks give back their load and are removed. restart finishes
 * every active track and resets timers and load before re-running Start.
 */
using UnityEngine;
using System.Collections.Generic;

public enum eTickMsg {
	WAIT,
	NEXT,
	FAIL
}
public enum eReceiveMsg {
	I_DONT_CARE,// e.g. either WAIT or NEXT are fine
	WAIT,
	NEXT,
	FAIL
}

public class TrackManager : MonoBehaviour {
	public TrackGenerator trackGenerator;
	public GameControler gameController;

	public float timeBetweenTracks = 10;
    public float timeBetweenErrors = 25;

    public int maxCognitiveLoad = 2;

	public int maxTracks = 1;
    public int maxErrors = 5;

    private float timer = 0;
    private float errorTimer = 0;

    public int currentCognitiveLoad = 0;
	List<Track> activeTracks = new List<Track>();
    List<Track> activeErrorTracks = new List<Track>();

    int targetTracks = 1;


    // Use this for initialization
    void Start () {
        Debug.Log("TrackManager.Start()");
		// Adds a TrackGenerator when the object lacks one, so the lookup below always finds a
		// generator.
		if (GetComponent<TrackGenerator>() == null) {
			gameObject.AddComponent<TrackGenerator>();
		}
		this.trackGenerator = GetComponent<TrackGenerator>();
	}
	

	public int getNumberOfActiveTracks(){
		return activeTracks.Count;
	}
    public int getNumberOfErrorTracks()
    {
        return activeErrorTracks.Count;
    }

    public void restart()
    {
        Debug.Log("Restart");
        // finish calls finish on each track so their widgets are released, and only then empties
        // the lists.
        finish();
        timer = 0;
        errorTimer = 0;
        currentCognitiveLoad = 0;
        Start();
    }

    // Update is called once per frame
    void Update () {
        if (gameController.gameEnded)
        {
            return;
        }

        // Both caps are overwritten from the level every frame, so inspector values do not last;
        // for example, level 3 with cogLoadPerLevel 2 gives a load cap of 6.
        maxCognitiveLoad = gameController.currentLevel * gameController.cogLoadPerLevel;
		maxTracks = gameController.currentLevel * gameController.trackIncreasePerLevel;

        timer += Time.deltaTime;
        errorTimer += Time.deltaTime;

        if (timer > timeBetweenTracks)
        {

            // Only activeTracks counts toward maxTracks; error tracks count only toward load.
            if (activeTracks.Count < maxTracks && currentCognitiveLoad < maxCognitiveLoad)
            {
                Debug.Log("making track");
                // Passes the load still free: with a cap of 6 and a current load of 5, the
                // generator is given 1.
                Track t = trackGenerator.generateNewTrack(maxCognitiveLoad - currentCognitiveLoad, false);
                if (t != null)
                {
                    if (t.isErrorEvent)
                    {
                        activeErrorTracks.Add(t);
                    }
                    else
                    {
                        activeTracks.Add(t);
                    }
                    currentCognitiveLoad += t.cognitiveLoad;
                }
            }
            else
            {
            }
            // The timer resets even when no track was made, so the next attempt waits a full
            // interval.
            timer = 0;
        }
			
		foreach (Track t in activeTracks) {
            t.update();
            if (t.finished) {
				currentCognitiveLoad -= t.cognitiveLoad;
			}
		}

        // Removal happens after the loop because removing from a list inside its foreach would
        // throw.
        activeTracks.RemoveAll(item => item.finished == true);

        foreach (Track t in activeErrorTracks)
        {
            t.update();
            if (t.finished)
            {
                currentCognitiveLoad -= t.cognitiveLoad;
            }
        }

        activeErrorTracks.RemoveAll(item => item.finished == true);
    }

    private void finish () {
        foreach (Track t in activeTracks) {t.finish ();}
        activeTracks.Clear();
        foreach (Track t in activeErrorTracks) {t.finish ();}
        activeErrorTracks.Clear();
    }

    public delegate void fReceiveEvent(Event e);

}
