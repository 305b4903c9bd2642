/*
 * Switches a renderer's _EmissionLM value between NightValue at night and 0 by day, using the sky
 * hour at start and then polling Highway.isNight.
 */
using UnityEngine;

public class Illumination : MonoBehaviour {

	
	private Highway hw;
	private bool nightPrepared;
	private int frameCount;
	private int checkInterval;

	public float NightValue = 2f;
	
	// Use this for initialization
	void Start () {
		hw = (Highway)GameObject.Find ("highway").GetComponent (typeof(Highway));
		nightPrepared = !hw.isNight;
		// Each instance polls every 200–399 frames, so many lights don't all update on the same
		// frame.
		checkInterval = 200 + UnityEngine.Random.Range (0, 200);

		TOD_Sky ts = (TOD_Sky)GameObject.Find ("Sky Dome").GetComponent (typeof(TOD_Sky));
		bool night =  ts.Cycle.Hour < 8 || ts.Cycle.Hour > 18;

		if (night) {
			renderer.material.SetFloat ("_EmissionLM", NightValue);
		}
		if (!night) {
			renderer.material.SetFloat ("_EmissionLM", 0f);
		}

		nightPrepared = night;
	}
	
	// Update is called once per frame
	void Update () {
		frameCount++;
		if (frameCount > checkInterval) {
			CheckLight();
			frameCount = 0;
		}
		
	}
	private void CheckLight () {
		// The material is only touched when the night state has changed since the last apply.
		if (hw.isNight != nightPrepared) {
			
			if (hw.isNight) {
				renderer.material.SetFloat ("_EmissionLM", NightValue);
			}
			if (!hw.isNight) {
				renderer.material.SetFloat ("_EmissionLM", 0f);
			}
			
			nightPrepared = hw.isNight;
		}
	}
}
