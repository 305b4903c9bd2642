using UnityEngine;

public class far_forest_obtacle : MonoBehaviour {

	public Transform car;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (car) {
			// Keeps this object 150 m ahead of and 2 m below the car.
			transform.position = car.position + new Vector3 (0f, -2f, 150f);
		}
	}
}
