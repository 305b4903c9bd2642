using UnityEngine;

public class Vehicle : MonoBehaviour {
	public float start_x;
	public float direction;
	public float speed;

	// Direction -1 drives the player's way, 1 towards the player.
	public void Init () {
		rigidbody.velocity = new Vector3(0f, 0f, -direction * speed);
	}
}
