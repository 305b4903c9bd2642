/*
 * Shows the player's stored 0–100 km/h time, or a no-result message, on this object's TextMesh in
 * the saved language. It also shows the submit button only when a result exists.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class lbResult100kmh : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		string lang = ObscuredPrefs.GetString("Lang","EN");
		
		bool anyResults = ObscuredPrefs.GetBool("b_result_100mkh", false);
		
		// Two integer digits and two decimals, so 7.5 becomes 07.50.
		string resultStr = ObscuredPrefs.GetFloat("result_100kmh").ToString("00.00");
		
		if (!anyResults) {
			if (lang == "EN") SetText("My time: no result yet");
			if (lang == "RU") SetText("Мое время: пока нет результата");
		} else {
			if (lang == "EN") SetText("My time: " + resultStr);
			if (lang == "RU") SetText("Мое время: " + resultStr);
		}
		
		
		// Find returns only active objects, so this has an effect only while the button is active.
		if (GameObject.Find ("Button_SubmitScore")) {
			GameObject.Find ("Button_SubmitScore").SetActive(anyResults);
		}
	}
	
	void SetText(string newText) {
		TextMesh btnText = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		btnText.text = newText;
	}
}
