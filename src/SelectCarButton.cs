/*
 * Saves its car identifier as the PlayerCar preference, then returns to the menu scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SelectCarButton : MonoBehaviour {
	
	public string setupCar;
	
	void OnClick () {
		ObscuredPrefs.SetString("PlayerCar", setupCar);
		Application.LoadLevel("menu");
	}
}
