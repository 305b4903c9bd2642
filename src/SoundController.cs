/*
 * Data only: a volume value and two flags, set from outside.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public float hi4volume;
	public bool hasTurbo, hasDrossels;
}
