/*
 * Shows the upgrades panel while a collider is inside this trigger.
 */
using UnityEngine;

public class UpgradesTrigger : MonoBehaviour {
	
	public GameObject UpgradesPanel;
	
	void OnTriggerEnter () {
		UpgradesPanel.SetActive(true);
	}
	
	void OnTriggerExit () {
		UpgradesPanel.SetActive(false);
	}
}
