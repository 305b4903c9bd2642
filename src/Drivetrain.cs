/*
 * Holds seven power, rpm, shift and gearing figures as public fields, and LogCurve writes all of
 * them in one log line.
 */
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	public float maxPower, maxPowerRPM, maxRPM, maxTorque, maxTorqueRPM, shiftTime, finalDriveRatio;

	public void LogCurve () {
		Debug.Log("Drivetrain: power " + maxPower + "/" + maxPowerRPM + "rpm, torque " + maxTorque + "/" + maxTorqueRPM + "rpm, max " + maxRPM + "rpm, shift " + shiftTime + "s, final drive " + finalDriveRatio);
	}
}
