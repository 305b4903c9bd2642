using UnityEngine;

public class Migalka : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Spins 300 degrees per second around the vertical axis.
		transform.Rotate (0f, Time.deltaTime * 300f, 0f);
	}
}
