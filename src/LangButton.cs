/*
 * On click, saves its language code as the Lang preference and has the Menu object reload its
 * language.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LangButton : MonoBehaviour {
	public string lang;
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnClick(){
		ObscuredPrefs.SetString("Lang", lang);
		Menu m = (Menu)GameObject.Find("Menu").GetComponent(typeof(Menu));
		m.ReloadLanguage();
	}
}
