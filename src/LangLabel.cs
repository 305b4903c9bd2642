/*
 * Sets the UILabel on the same object to text_EN or text_RU by the saved Lang, default EN; any
 * other value changes nothing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LangLabel : MonoBehaviour {
	public string text_EN, text_RU;

	public void UpdateText () {
		string lang = ObscuredPrefs.GetString("Lang", "EN");
		UILabel label = (UILabel)GetComponent(typeof(UILabel));
		if (lang == "EN") label.text = text_EN;
		if (lang == "RU") label.text = text_RU;
	}
}
