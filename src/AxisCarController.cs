/*
 * Data only: a gear delta and the useHyro flag, with no methods.
 */
using UnityEngine;

public class AxisCarController : MonoBehaviour {
	public int gearDelta;
	public bool useHyro;
}
