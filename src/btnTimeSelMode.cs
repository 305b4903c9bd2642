/*
 * When showOptions is true, shows the options panel and hides the current language's panel; when
 * false, it does the reverse.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnTimeSelMode : MonoBehaviour {	
		
	public GameObject EnPanel, RuPanel, OptionsPanel;
	public bool showOptions;
	
	void OnClick () {
		string lang = ObscuredPrefs.GetString("Lang", "EN");
		
		// Only the panel for the saved language is touched; the other keeps its state.
		if (lang == "EN") EnPanel.SetActive(!showOptions);
		if (lang == "RU") RuPanel.SetActive(!showOptions);
		OptionsPanel.SetActive(showOptions);		
	}
}
