/*
 * Runs a highway level. Start shows an ad, creates the saved player car, builds the first road
 * sectors, and wires the car into the controls, measure, upgrade buttons and view blocker. Each
 * frame, Update recycles one road sector the car has left behind, moves the sky and camera with
 * the car, refreshes the distance and clock labels, and advances the saved level at the finish.
 * FixedUpdate spawns traffic ahead each time the car covers vehicle_density metres, and the
 * lighting scripts poll isNight.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//Скрипт, управляющий генерацией дорожных отрезков и попутных машин. Вешается на dummy объект highway.
public class Highway : MonoBehaviour {


	/// <summary>
	/// A ring of road_length live segments, each 100 m long, recycled forward in turn.
	/// </summary>
	private Transform[] sector;
	public Transform[] pattern;
	public Transform pattern_so;
	/// <summary>
	/// Forward distance in metres the car must travel between traffic spawn attempts.
	/// </summary>
	public float vehicle_density;
	/// <summary>
	/// Traffic is only spawned at z below this value.
	/// </summary>
	public float vehicles_gen_distance = 5500f;
	public Transform[] vehicle_sample;
	public bool  UseSpecialVehicle;
	[HideInInspector] public GameObject car;
	public int road_length =3; 
	private int sectorIndex=0;
	public Transform sky;
	private string DebugInfoFPS;
	public bool showFps = false;
	private float FPSdeltaCheck = 0f;
	private float LastFPSTimeCheck;
	private float lastFPS;
	private float fps = 0f;
	public TOD_Sky ts;
	public bool isNight = false;
	public string text;

	private Transform cam;
	private Transform carcam;
	private float distanceSinceSpawn = 0f; 

	/// <summary>
	/// Number of lane markers per direction, named vp1..vpN and ovp1..ovpN.
	/// </summary>
	public int rowNum =0;

	public bool useHyro = false;

	public int wayLength;
	private int p;
	private UILabel ld;
	private UILabel lt;

	/// <summary>
	/// The z at which the next special segment replaces a recycled one; it doubles after each use.
	/// </summary>
	public int SO_distance;

	private int SO_generated;

	//-BUTTONS CONT--
	public GameObject[] upgButtons;

	// Use this for initialization
	void Start () {

		ExiAppoDeal appdeal = GameObject.Find ("ExiAppodeal").GetComponent <ExiAppoDeal> ();
		
		// Range(0, 10) returns 0–9, so the values 0 and 1 give a 2 in 10 chance of the
		// non-skippable ad.
		if (UnityEngine.Random.Range(0, 10) < 2)
		{
			appdeal.ShowNonSkippable();
		}
		else
		{
			appdeal.ShowSkippable();
		}

		useHyro = ObscuredPrefs.GetBool ("UseGyro", true);

		GameObject.Find ("HyroPanel").SetActive (useHyro);
		GameObject.Find ("NoHyroPanel").SetActive (!useHyro);

		cam = GameObject.Find ("Cam").transform; 

		ts = (TOD_Sky)sky.gameObject.GetComponent (typeof(TOD_Sky));
		ts.Cycle.Hour = ObscuredPrefs.GetFloat("Hour", 12f);

		string playercar = ObscuredPrefs.GetString("PlayerCar","Vaz2107"); 

		// The car prefab is loaded from Resources by the saved name, Vaz2107 by default, so the
		// name must match a prefab there.
		car = (GameObject)Instantiate (Resources.Load(playercar, typeof(GameObject)));
		car.name = playercar;

		sector = new Transform[road_length];

		carcam = GameObject.Find ("CarCam").transform;
		//начальный состав дорожного покрытия, 100 метров вперед.

		if (playercar == "Brabus"){
			if (GameObject.Find ("gclass_static"))
			GameObject.Find ("gclass_static").SetActive(false);
		}

		// Sectors start at z = 0, 100, 200 and so on, each built from a random pattern.
		for (int i = 0; i < road_length; i++) {
			int r = UnityEngine.Random.Range(0,pattern.Length);
			sector[i] = Instantiate(pattern[r]) as Transform;
			sector[i].position = new Vector3(0, 0, 100 * i); 
		}

		if (GameObject.Find ("view_obtacle")){
			far_forest_obtacle ffo = (far_forest_obtacle)GameObject.Find ("view_obtacle").GetComponent (typeof(far_forest_obtacle));
			ffo.car = car.transform;
		}

		BrakeButton bb = (BrakeButton)GameObject.Find ("brake_button").GetComponent (typeof(BrakeButton));
		AccelButton ab = (AccelButton)GameObject.Find ("accel_button").GetComponent (typeof(AccelButton));

		GearButton gup = (GearButton)GameObject.Find ("gear_up_button").GetComponent (typeof(GearButton));
		gup.SetPcar ();

		GearButton gdn = (GearButton)GameObject.Find ("gear_down_button").GetComponent (typeof(GearButton));
		gdn.SetPcar ();

		ld = (UILabel)GameObject.Find ("label_distance").GetComponent (typeof(UILabel));
		lt = (UILabel)GameObject.Find ("label_time").GetComponent (typeof(UILabel));

		car.transform.position = GameObject.Find ("CarStartPos").transform.position;
		car.transform.rotation = GameObject.Find ("CarStartPos").transform.rotation;

		// Buttons read upgrade state through the scene Upgradable, so they are initialised here
		// once per level.
		foreach (GameObject go2 in upgButtons){
			UpgradeButton b = (UpgradeButton) go2.GetComponent (typeof(UpgradeButton));
			b.Init();
		}

		if (GameObject.Find ("measure")){
			Measure measure = (Measure)GameObject.Find ("measure").GetComponent (typeof(Measure));
			measure.Init(car);
		}

		// The pedal buttons and, without gyro, the touch rule area drive the car through its
		// AxisCarController. Their loaded flags are set only after ac is assigned.
		AxisCarController ac = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		ac.useHyro = useHyro;

		ab.ac = ac;
		ab.loaded = true;
		bb.ac = ac;
		bb.loaded = true;

		if (!useHyro){
			RuleArea ra = (RuleArea) GameObject.Find ("rule_area").GetComponent (typeof(RuleArea));
			ra.ac = ac;
			ra.loaded = true;
			ra.carBody = car.rigidbody;

		}

	}

	void  Update() {
		// Only one sector is checked per frame, cycling through the ring.
		if (road_length > 0) {
			sectorIndex++;
			if (sectorIndex > road_length-1) {
				sectorIndex = 0;
			}



			// A sector more than 200 m behind the car is recycled.
			if (car.transform.position.z - sector [sectorIndex].position.z > 200f) {
				// A special segment is swapped back to the first pattern at the same spot before
				// it is moved on.
				if (sector[sectorIndex].gameObject.tag == "segment_special"){
					Vector3 pp = new Vector3(sector[sectorIndex].position.x,sector[sectorIndex].position.y,sector[sectorIndex].position.z);
					Destroy (sector[sectorIndex].gameObject);
					sector[sectorIndex] = null;
					sector[sectorIndex] = Instantiate(pattern[0]) as Transform;
					sector[sectorIndex].position = pp; 
				}

				// Moves the sector past the rest of the ring; with road_length 3, a sector at 0
				// moves to 300.
				sector [sectorIndex].position += new Vector3 (0, 0, road_length* 100);

				// Doubling gives growing gaps between special segments: 1000, then 2000, then
				// 4000.
				if (car.transform.position.z > SO_distance){
					SO_distance = SO_distance + SO_distance;
					Vector3 pp2 = new Vector3(sector[sectorIndex].position.x,sector[sectorIndex].position.y,sector[sectorIndex].position.z);
					Destroy (sector[sectorIndex].gameObject);
					sector[sectorIndex] = null;
					sector[sectorIndex] = Instantiate(pattern_so) as Transform;
					sector[sectorIndex].position = pp2; 
				}
            
			}


		}
		sky.position = car.transform.position;
		if (showFps)
			fps++;
		// Night is before 8:00 or after 18:00.
		isNight = ts.Cycle.Hour < 8 || ts.Cycle.Hour > 18;
		cam.transform.position = carcam.transform.position;
		cam.transform.rotation = carcam.transform.rotation;

		// wayLength is in metres, so 5500 shows as 5.5 km.
		ld.text = Mathf.Round(car.transform.position.z) + " m / " + (wayLength / 1000f).ToString() + " km";
		// Fractional hours become minutes, so 13.5 shows as 13:30.
		lt.text = Mathf.Floor(ts.Cycle.Hour)+":"+ (string.Format ("{0:00}", Mathf.RoundToInt (60f * (ts.Cycle.Hour - Mathf.Floor (ts.Cycle.Hour)))));

		//для финиша
		if (car.transform.position.z > wayLength){

			// On the level named highway8, the game is marked completed and the next highway scene
			// loads directly. Otherwise the hour is saved and the map is shown. Both paths add one
			// to the saved Level.
			if (Application.loadedLevelName == "highway8"){
				ObscuredPrefs.SetInt("GameCompleted", 1);
				int k = ObscuredPrefs.GetInt("Level", 1);
				k++;
				ObscuredPrefs.SetInt("Level", k);
				Application.LoadLevel ("highway" + k.ToString());


			}else{
				ObscuredPrefs.SetFloat("Hour", ts.Cycle.Hour);
				int k = ObscuredPrefs.GetInt("Level", 1);
				k++;
				ObscuredPrefs.SetInt("Level", k);
				Application.LoadLevel ("map");
			}

		}

	}

	void FixedUpdate(){
		// fps counts Update calls and is sampled once about a second of fixed time has built up.
		if (showFps) {
			FPSdeltaCheck += Time.deltaTime;

			if (FPSdeltaCheck > 1) {

				LastFPSTimeCheck = Time.realtimeSinceStartup;

				lastFPS = fps;
				fps = 0f;
				FPSdeltaCheck = 0;
			}

			DebugInfoFPS = "FPS:" + lastFPS.ToString ("00.00");
		}
		// Only forward travel builds up the spawn distance; driving backwards reduces it.
		distanceSinceSpawn += car.rigidbody.velocity.z * Time.deltaTime;
		if (distanceSinceSpawn > vehicle_density) {
			distanceSinceSpawn =0f;

			AddVehicle ();
		}
	}


	void AddVehicle() {

		float r;
		float x;

		// Half the time, traffic uses the vp lanes with direction -1; otherwise it uses the ovp
		// lanes with direction 1. Lane numbers run from 1 to rowNum because the upper bound is
		// exclusive.
		if (UnityEngine.Random.Range(0,10) < 5 ){
			r = -1f;
			x = GameObject.Find ("vp"+UnityEngine.Random.Range(1,rowNum+1).ToString()).transform.position.x;
		}else{
			x = GameObject.Find ("ovp"+UnityEngine.Random.Range(1,rowNum+1).ToString()).transform.position.x;
			r = 1f;
		}

		RaycastHit hitInfo;
		float z = car.transform.position.z + 400f;

		// Casts 20 m along the lane, from z + 10r toward z - 10r, and skips the spawn if anything
		// is hit.
		if (!Physics.Raycast (new Vector3(x,0.5f,z+r*10f), new Vector3 (0f,0f,-r), out hitInfo, 20f)) {
			if (z-car.transform.position.z < 500f && z < vehicles_gen_distance) {

				Vector3 p = new Vector3(x,0f,z);

				Transform tr_new = (Transform)Instantiate (vehicle_sample [newVehNumber()]);
				// A random sideways offset of up to half a metre keeps traffic from lining up
				// exactly.
				tr_new.position = p + Vector3.up * 0.1f + Vector3.left*UnityEngine.Random.Range(-0.5f,0.5f);
				// Direction -1 faces 0 degrees, and direction 1 faces 180 degrees.
				tr_new.rotation = Quaternion.Euler(0f,90f+r*90f,0f);
				Vehicle v = (Vehicle)tr_new.gameObject.GetComponent(typeof(Vehicle));
				v.start_x = tr_new.transform.position.x;
				v.direction = r;
				v.Init();
			}
		}
	}

	int  newVehNumber() {
		int v ;

		if (UseSpecialVehicle) {
			//0-->сначала только обычные машинки,получше
			v =  UnityEngine.Random.Range (0,vehicle_sample.Length-1);
			// A value above 19.3 in Range(0, 20) is a 0.7 in 20 (3.5 %) chance of picking the last
			// sample.
			if (UnityEngine.Random.Range(0f,20f)>19.3f){
				v = vehicle_sample.Length-1;
			}
		}else{
			//0-->все машины
		v = UnityEngine.Random.Range(0, vehicle_sample.Length);
		}

		return v;
	}


}
