/*
 * Applies the saved language to the menu. It shows the EN or RU panel, then refreshes every listed
 * control button and language label. Start runs it once; LangButton calls it again after changing
 * the preference.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Menu : MonoBehaviour {
	
	string lang;
	public UISprite Header;
	
	public GameObject EnPanel;
	public GameObject RuPanel;
	
	public GameObject[] updateButtons;
	public GameObject[] LangLabel;

	void Start () {
		ReloadLanguage();
	}
	
	public void ReloadLanguage()
	{
		lang = ObscuredPrefs.GetString("Lang", "EN");
		EnPanel.SetActive(lang == "EN");
		RuPanel.SetActive(lang == "RU");
		
		foreach(GameObject obj in updateButtons) {
			BtnControl btn = (BtnControl)obj.GetComponent(typeof(BtnControl));
			btn.UpdateSprite();
		}

		// Each listed object must carry a LangLabel component, or the UpdateText call throws.
		foreach(GameObject obj in this.LangLabel) {
			LangLabel lb = (LangLabel)obj.GetComponent(typeof(LangLabel));
			lb.UpdateText();
		}
	}
}
