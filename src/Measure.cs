/*
 * Tracks the player car's top speed and its elapsed times to 100 km/h, 400 m and 1000 m, and shows
 * them on four labels in English or Russian. Highway passes the car in through Init, and
 * FixedUpdate measures nothing until then. The timer starts on the first forward motion after two
 * seconds, and each timing freezes at its own threshold.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//Скрипт, управляющий замерами разгона и отображением времени игровой сессии
public class Measure : MonoBehaviour {

	private bool inited = false;
	private GameObject car;
	public UILabel laMaxSpeed;
	public UILabel la1000m;
	public UILabel la400m;
	public UILabel la100kmh;

	private float result_maxspeed;
	private float result_1000m;
	private float result_400m;
	private float result_100kmh;

	private bool started;
	private float start_time;

	private bool score100kmh;
	
	/// <summary>
	/// Labels are only written when the saved language is EN or RU.
	/// </summary>
	private string lang = "EN";

	public void Start(){
		lang = ObscuredPrefs.GetString("Lang", "EN");
	}

	public void Init(GameObject playerCar){
		car = playerCar;
		inited = true;
	}

	void FixedUpdate(){
		if (inited){
			// Only forward (positive z) motion counts. Multiplying by 3.6 converts m/s to km/h, so
			// 20 m/s records 72 km/h.
			if (car.rigidbody.velocity.z > 0){
				if (Mathf.Abs(car.rigidbody.velocity.z) * 3.6f > result_maxspeed){
					result_maxspeed = car.rigidbody.velocity.z * 3.6f;
				}

				if (!started){
					// The two-second guard ignores movement right after the level loads.
					if (Mathf.Abs(car.rigidbody.velocity.z) > 0f && Time.timeSinceLevelLoad > 2){
						started = true;
						start_time = Time.timeSinceLevelLoad;
					}
				}

			}
		}

		if (started){
			// This keeps overwriting while the car's world z is under 400, so once the car passes,
			// the value stays at the crossing time. z is world position, not distance from where
			// timing began.
			if (car.transform.position.z < 400){
				result_400m = Time.timeSinceLevelLoad - start_time;
			}
			
			if (car.transform.position.z < 1000){
				result_1000m = Time.timeSinceLevelLoad - start_time;
			}
			
			// Update raises score100kmh, which freezes this timer.
			if (!score100kmh){
				result_100kmh = Time.timeSinceLevelLoad - start_time;
			}

			// Converts m/s to km/h and keeps the peak.
			result_maxspeed = Mathf.Max (result_maxspeed, Mathf.Abs (car.rigidbody.velocity.z) * 3.6f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		UpdateLabels ();

		// 27.77 m/s is about 100 km/h (100 / 3.6).
		if (Mathf.Abs(car.rigidbody.velocity.z) > 27.77f && !score100kmh){
			
			score100kmh = true;
			
			// No record is saved while an object named brabus exists in the scene.
			if (!GameObject.Find ("brabus")){
				SubmitScore100kmh();
			}
		}
		
	}


	/// <summary>
	/// Any collision ends the run and returns to the menu.
	/// </summary>
	void OnCollisionEnter(Collision collision) {

		Application.LoadLevel("menu");

	}


	void UpdateLabels(){
		if (lang == "EN") {
			la100kmh.text = "Accel 0-100km/h:" + result_100kmh.ToString (".0 s");
			laMaxSpeed.text = "Max Speed:" + result_maxspeed.ToString ("0. km/h");
			la400m.text = "Time 0-400m:" + result_400m.ToString (".0 s");
			la1000m.text = "Time 0-1000m:" + result_1000m.ToString (".0 s");
		}

		if (lang == "RU") {
			la100kmh.text = "Разгон 0-100km/h:" + result_100kmh.ToString (".0 с");
			laMaxSpeed.text = "Макс. скорость:" + result_maxspeed.ToString ("0. км/ч");
			la400m.text = "Время 0-400m:" + result_400m.ToString (".0 с");
			la1000m.text = "Время 0-1000m:" + result_1000m.ToString (".0 с");
		}

	}

	private void SubmitScore100kmh(){
		// Only a faster time is saved. The 1000000 default means the first run always sets the
		// record.
		if (ObscuredPrefs.GetFloat("result_100kmh", 1000000f) > result_100kmh){
			ObscuredPrefs.SetFloat("result_100kmh", result_100kmh);
			ObscuredPrefs.SetBool("b_result_100mkh", true);
			ObscuredPrefs.Save();
		}
	}

}
