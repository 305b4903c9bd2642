/*
 * On click, saves the chosen hour as the Hour preference. It then closes the time panel and shows
 * the panel for the saved language.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnTime : MonoBehaviour {	
	public float time;
	
	public GameObject EnPanel, RuPanel, TimePanel;
	string lang;
	
	void OnClick () {
		ObscuredPrefs.SetFloat("Hour", time);
		
		lang = ObscuredPrefs.GetString("Lang", "EN");
		EnPanel.SetActive(lang == "EN");
		RuPanel.SetActive(lang == "RU");
		TimePanel.SetActive(false);
	}
}
