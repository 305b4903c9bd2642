/*
 * Runs the level map. It marks the saved level with a "you are here" texture in the saved
 * language, shows a tap prompt, and loads the highway scene for a level. On Windows, Space starts
 * the saved level. On Android, a completed game lets the player tap any level marker; otherwise,
 * any touch after one second starts the saved level. The pressed flag is set once a load starts;
 * it blocks further input and makes OnGUI draw a centred loading texture.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Map : MonoBehaviour {
	string lang;
	public Texture2D youare_en, youare_ru, tap_en, tap_ru, load_en, load_ru;
	Rect youare_rect, tap_rect;
	bool pressed;
	bool gameCompleted;
	int lev;
	void Start () {
		gameCompleted = ObscuredPrefs.GetInt ("GameCompleted",0) == 1;
		lang = ObscuredPrefs.GetString("Lang","EN");
		lev = ObscuredPrefs.GetInt("Level",1);
		tap_rect = new Rect(0.2f*Screen.width,Screen.height*0.88f,Screen.width*0.57f,Screen.height*0.085f);
		// Scales the marker position to screen pixels and offsets the label. For example, marker x
		// 518.5 on a 1280-wide screen gives 1280*518.5/1037-5 = 635.
		youare_rect = new Rect(Screen.width*GameObject.Find("Level"+lev.ToString()).transform.position.x/1037f-5
		                       ,Screen.height*GameObject.Find("Level"+lev.ToString()).transform.position.y/577f-50,234,71);
	}

	void OnGUI () {
		if (lang=="EN") GUI.DrawTexture(youare_rect,youare_en);
		if (lang=="RU") GUI.DrawTexture(youare_rect,youare_ru);
		// The tap prompt appears only after one second and only before the game is completed.
		if (Time.timeSinceLevelLoad>1.0f && !gameCompleted) {
			if (lang=="EN") GUI.DrawTexture(tap_rect,tap_en);
			if (lang=="RU") GUI.DrawTexture(tap_rect,tap_ru);
		}
		if (pressed){
			// The loading texture is centred by offsetting it half the leftover screen space on
			// each axis.
			if (lang=="RU") GUI.DrawTexture(new Rect((Screen.width-load_ru.width)/2.0f,(Screen.height-load_ru.height)/2.0f,load_ru.width,load_ru.height),load_ru);
			if (lang=="EN") GUI.DrawTexture(new Rect((Screen.width-load_en.width)/2.0f,(Screen.height-load_en.height)/2.0f,load_en.width,load_en.height),load_en);
		}
	}

	void Update () {
		// Once a load has started, all input is ignored.
		if (pressed) return;
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			if (Input.GetKeyUp(KeyCode.Space)) {
				pressed = true;
				string gameplaceName = "highway" + ObscuredPrefs.GetInt("Level",1).ToString();
				Application.LoadLevel(gameplaceName);
			}
		} else if (Application.platform == RuntimePlatform.Android) {
			if (gameCompleted) {
				foreach(Touch touch in Input.touches) {
					// Checks levels 1 through 9. A touch whose x gap plus y gap to a marker is
					// under 40 pixels picks that level; for example, gaps of 25 and 10 sum to 35
					// and select it.
					for(int i=1;i<10;i++){
						// Touch y counts from the bottom while GUI rects count from the top, so
						// the marker's scaled y is flipped before comparing.
						if (Mathf.Abs(touch.position.x - Screen.width*GameObject.Find("Level"+i.ToString()).transform.position.x/1037f)+
						    Mathf.Abs(touch.position.y - (Screen.height-Screen.height*GameObject.Find("Level"+i.ToString()).transform.position.y/577f))<40){
							youare_rect = new Rect(Screen.width*GameObject.Find("Level"+i.ToString()).transform.position.x/1037f-5,Screen.height*GameObject.Find("Level"+i.ToString()).transform.position.y/577f-50,234,71);
							pressed = true;
							// The picked level is saved first, since the scene name below is built
							// from the Level preference; for example, level 3 loads highway3.
							ObscuredPrefs.SetInt("Level",i);
							string gameplaceName = "highway" + ObscuredPrefs.GetInt("Level",1).ToString();
							Application.LoadLevel(gameplaceName);
						}
					}
				}
			} else {
				foreach(Touch touch in Input.touches) {
					// Touches in the first second after the scene loads are ignored, so a
					// lingering touch does not start a level.
					if(touch.position.x > 0 && Time.timeSinceLevelLoad>1.0f) {
						pressed = true;
						string gameplaceName = "highway" + ObscuredPrefs.GetInt("Level",1).ToString();
						Application.LoadLevel(gameplaceName);
					}
				}
			}
		}
	}
}
