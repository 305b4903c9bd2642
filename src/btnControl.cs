/*
 * On click, stores whether the gyro is used and closes the time panel. It then shows the EN or RU
 * panel to match the saved language.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnControl : MonoBehaviour {
	
	string lang;
	public string sprite_EN, sprite_RU;
	public bool useGyro;
	
	public GameObject EnPanel, RuPanel, TimePanel;
	
	void Start () {
		UpdateSprite();
	}
	
	void OnClick () {
		
		ObscuredPrefs.SetBool("UseGyro", useGyro);
		
		lang = ObscuredPrefs.GetString("Lang", "EN");
		
		// A language other than EN or RU leaves both panels hidden.
		EnPanel.SetActive(lang == "EN");
		RuPanel.SetActive(lang == "RU");
		
		TimePanel.SetActive(false);
	}
	
	public void UpdateSprite ()
	{
		// Refreshes the text of the child named Label. Menu.ReloadLanguage also calls this.
		LangLabel lb = (LangLabel)transform.FindChild("Label").gameObject.GetComponent(typeof(LangLabel));
		lb.UpdateText();
	}
}
