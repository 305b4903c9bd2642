/*
 * Data only: an AxisCarController field and a loaded flag, with no methods.
 */
using UnityEngine;

public class AccelButton : MonoBehaviour {
	public AxisCarController ac;
	public bool loaded;
}
