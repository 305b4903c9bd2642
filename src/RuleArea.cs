/*
 * Data only: a controller, a loaded flag and the car's Rigidbody.
 */
using UnityEngine;

public class RuleArea : MonoBehaviour {
	public AxisCarController ac;
	public bool loaded;
	public Rigidbody carBody;
}
