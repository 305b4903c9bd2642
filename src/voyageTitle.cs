using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class VoyageTitle : MonoBehaviour {
	// Use this for initialization
	void Start () {
		string lang = ObscuredPrefs.GetString("Lang","EN");
		UISprite sprite = (UISprite)this.gameObject.GetComponent(typeof(UISprite));
		// An unknown language keeps the sprite set in the scene; MakePixelPerfect then resizes it
		// to the sprite's native size.
		if (lang=="EN") sprite.spriteName="voyage_en";
		if (lang=="RU") sprite.spriteName="voyage";		
		sprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
