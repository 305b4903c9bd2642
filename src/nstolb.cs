/*
 * Turns the lights objects on at night and off by day, using the sky hour at start and later
 * polling Highway.isNight.
 */
using UnityEngine;

public class nstolb : MonoBehaviour {

	
	private Highway hw;
	private bool nightPrepared;
	public Transform[] lights;
	private int frameCount;
	private int checkInterval;
	
	// Use this for initialization
	void Start () {
		hw = (Highway)GameObject.Find ("highway").GetComponent (typeof(Highway));
		nightPrepared = !hw.isNight;
		// A random 200–399 frame interval staggers the checks across instances.
		checkInterval = 200 + UnityEngine.Random.Range (0, 200);
		TOD_Sky ts = (TOD_Sky)GameObject.Find ("Sky Dome").GetComponent (typeof(TOD_Sky));
		bool night =  ts.Cycle.Hour < 8 || ts.Cycle.Hour > 18;
		for (int k=0;k<lights.Length;k++){
			lights[k].gameObject.SetActive (night);
		}
		nightPrepared = night;
	}
	
	// Update is called once per frame
	void Update () {
		frameCount++;
		if (frameCount > checkInterval) {
			CheckLights();
			frameCount = 0;
		}
		
	}
	private void CheckLights () {
		// Lights are toggled only when the night state differs from what was last applied.
		if (hw.isNight != nightPrepared) {
			for (int k=0;k<lights.Length;k++){
				lights[k].gameObject.SetActive (hw.isNight);
			}
			nightPrepared = hw.isNight;
		}
	}
}
