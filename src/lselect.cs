/*
 * Shows this sprite only once the game is completed, picks its EN or RU image, and resizes it to
 * the image's pixel size.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class lselect : MonoBehaviour {
	bool gameCompleted;
	// Use this for initialization
	void Start () {
		gameCompleted = ObscuredPrefs.GetInt ("GameCompleted",0) == 1;
		// Deactivating the object here does not stop the rest of Start, so the sprite is still
		// set.
		this.gameObject.SetActive(gameCompleted);
		string lang = ObscuredPrefs.GetString("Lang","EN");
		UISprite sprite = (UISprite)this.gameObject.GetComponent(typeof(UISprite));
		if (lang=="EN") sprite.spriteName="lselect_en";
		if (lang=="RU") sprite.spriteName="lselect_ru";
		sprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
