/*
 * Touching the trigger stores Brabus as the player car, then reloads this level.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BrabusGetScript : MonoBehaviour {

	void OnTriggerEnter(){
		ObscuredPrefs.SetString("PlayerCar","Brabus");
		Application.LoadLevel(Application.loadedLevelName);
	}
}
