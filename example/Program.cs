// Plays Unity's part for one run through the game: builds each scene's objects in code as a scene
// file would, sends Start to new objects and each frame's messages, and clicks the buttons.
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The car physics is not part of these scripts: this pushes the player's car forward from 2 s on,
// up to 50 m/s.
class Engine : MonoBehaviour {
	/// <summary>
	/// Past 2 s it adds 0.1 to the z velocity on each call while z is below 50, so 500 calls add
	/// 50.
	/// </summary>
	void FixedUpdate () {
		if (Time.timeSinceLevelLoad > 2f && rigidbody.velocity.z < 50f) rigidbody.velocity += new Vector3(0f, 0f, 0.1f);
	}
}

// Prints the drive's labels every 5 s.
class Dashboard : MonoBehaviour {
	public UILabel[] labels;
	int frames;

	void Update () {
		// Counts Update calls, not time: it prints on the 250th call and on every 250th call after
		// that.
		if (++frames % 250 == 0) Console.WriteLine(string.Join(" | ", Array.ConvertAll(labels, l => l.text)));
	}
}

static class Program {
	/// <summary>
	/// Frame sends Start only when Add returns true, so each object gets Start once per scene.
	/// </summary>
	static readonly HashSet<GameObject> started = new HashSet<GameObject>();
	/// <summary>
	/// Counts visits per scene name; Menu and Map click differently from the second visit on.
	/// </summary>
	static readonly Dictionary<string, int> visits = new Dictionary<string, int>();
	static bool quit;

	static void Main () {
		Application.quitting += () => quit = true;
		Application.platform = RuntimePlatform.WindowsPlayer;
		ObscuredPrefs.SetInt("Vaz2106_turbo", 1);
		Application.LoadLevel("menu");
		while (!quit) {
			string level = Application.loadedLevelName;
			Console.WriteLine("== scene " + level);
			// Clears the previous scene's objects, prefabs and Start record before building, so
			// none of them are updated or skipped.
			GameObject.scene.Clear();
			Resources.objects.Clear();
			started.Clear();
			visits[level] = visits.GetValueOrDefault(level) + 1;
			// Any other name, such as highway3, builds the highway scene; the returned step runs
			// after the first frame.
			Action step = level == "menu" ? Menu(visits[level]) : level == "carselect" ? CarSelect() : level == "map" ? Map(visits[level]) : Highway();
			// The first frame runs every Start before the step's clicks.
			Frame();
			step();
			while (!quit && Application.loadedLevelName == level) Frame();
		}
	}

	static void Frame () {
		// Sweeps repeat until none finds a new active object, since a Start may create or activate
		// objects that need Start too.
		for (bool any = true; any; ) {
			any = false;
			foreach (GameObject go in GameObject.scene.ToArray())
				if (go.activeInHierarchy && started.Add(go)) { go.SendMessage("Start"); any = true; }
		}
		Time.timeSinceLevelLoad += Time.deltaTime;
		Time.realtimeSinceStartup += Time.deltaTime;
		// Stands in for physics: active objects with a rigidbody move by velocity × deltaTime
		// before the messages are sent, so Engine's change moves the car from the next frame on.
		foreach (GameObject go in GameObject.scene)
			if (go.activeInHierarchy && go.rigidbody != null) go.transform.position += go.rigidbody.velocity * Time.deltaTime;
		// Each message reaches the whole scene before the next one is sent; the snapshot lets
		// handlers add or destroy objects in the middle of a pass.
		foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
			foreach (GameObject go in GameObject.scene.ToArray())
				if (go && go.activeInHierarchy) go.SendMessage(message);
		// A key release lasts one frame: Map's step adds Space, the next Frame's Update sees it,
		// and then it is cleared.
		Input.keysUp.Clear();
	}

	/// <summary>
	/// A null parent leaves the object at the root; a T the object already has is returned instead
	/// of adding a second one.
	/// </summary>
	static T Add<T> (string name, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// A prefab is made by the host and deactivated; Instantiate's copies are active.
	static T Prefab<T> (string name) where T : Component, new() {
		T c = Add<T>(name);
		// Inactive, so Frame neither starts nor updates the prefab itself.
		c.gameObject.SetActive(false);
		return c;
	}

	static void Click (string name) {
		Console.WriteLine("click " + name);
		// A name not in the scene makes Find give null, and this line then throws.
		GameObject.Find(name).SendMessage("OnClick");
	}

	static Action Menu (int visit) {
		Menu menu = Add<Menu>("Menu");
		menu.EnPanel = new GameObject("EnPanel");
		menu.RuPanel = new GameObject("RuPanel");
		BtnControl control = Add<BtnControl>("BtnControl");
		UILabel label = Add<UILabel>("Label", control.transform);
		// LangLabel sits on the label's own object because UpdateText finds the UILabel with
		// GetComponent.
		LangLabel lang = label.gameObject.AddComponent<LangLabel>();
		lang.text_EN = "Gyro";
		lang.text_RU = "Гироскоп";
		menu.updateButtons = new GameObject[] { control.gameObject };
		menu.LangLabel = new GameObject[0];
		Add<LangButton>("LangRU").lang = "RU";
		Add<LangButton>("LangEN").lang = "EN";
		Add<BtnMenuCarSelect>("BtnMenuCarSelect");
		Add<BtnLoadMap>("BtnLoadMap");
		Action show = () => Console.WriteLine("EnPanel " + menu.EnPanel.activeSelf + ", RuPanel " + menu.RuPanel.activeSelf + ", button label: " + label.text);
		return () => {
			show();
			if (visit > 1) {
				Click("BtnLoadMap");
				return;
			}
			Click("LangRU");
			show();
			Click("LangEN");
			show();
			Click("BtnMenuCarSelect");
		};
	}

	static GameObject Upgrade (string name, Transform parent, float k, string en, string ru) {
		Upgrade up = Add<Upgrade>(name, parent);
		up.kind = name;
		up.cap_eng = en;
		up.cap_rus = ru;
		// Power and torque share k (1.2 for turbo, 1.05 for dudki); the three rpm factors are 1.
		up.k_powa = up.k_moment = k;
		up.k_powa_rmp = up.k_moment_rmp = up.k_max_rmp = 1f;
		return up.gameObject;
	}

	static Upgradable Car (string name, Transform parent, string carName, float powa, float moment) {
		Upgradable u = Add<Upgradable>(name, parent);
		u.car_name = carName;
		u.powa = powa;
		u.powa_rpm = 5600f;
		u.moment = moment;
		u.moment_rpm = 3400f;
		u.max_rpm = 6500f;
		u.upgrades = new GameObject[] { Upgrade("turbo", u.transform, 1.2f, "Turbo", "Турбина"), Upgrade("dudki", u.transform, 1.05f, "Intake trumpets", "Дудки") };
		return u;
	}

	static Action CarSelect () {
		Garage garage = Add<Garage>("Garage");
		string[] cars = { "2107", "2115", "Uaz", "2101", "2106" };
		foreach (string car in cars) {
			Add<UILabel>("l" + car);
			Add<UILabel>("l" + car + "u");
		}
		garage.u2107 = Car("u2107", null, "Vaz2107", 77f, 116f);
		garage.u2115 = Car("u2115", null, "Vaz2115", 81f, 120f);
		garage.uUaz = Car("uUaz", null, "Uaz", 112f, 198f);
		garage.u2101 = Car("u2101", null, "Vaz2101", 64f, 89f);
		garage.u2106 = Car("u2106", null, "Vaz2106", 80f, 121f);
		Add<SelectCarButton>("SelectCarButton").setupCar = "Vaz2106";
		return () => {
			foreach (string car in cars) {
				string spec = ((UILabel)GameObject.Find("l" + car).GetComponent(typeof(UILabel))).text;
				string list = ((UILabel)GameObject.Find("l" + car + "u").GetComponent(typeof(UILabel))).text;
				Console.WriteLine(car + ": " + spec.Replace("\n", ", ") + "; upgrades:" + list.Replace("\n", " "));
			}
			Click("SelectCarButton");
		};
	}

	static Action Map (int visit) {
		Map map = Add<Map>("Map");
		// Nine markers at x = 100 × i, y = 300; for example, Level3 is at (300, 300, 0).
		for (int i = 1; i < 10; i++) Add<Transform>("Level" + i).position = new Vector3(100f * i, 300f, 0f);
		map.youare_en = new Texture2D(234, 71) { name = "youare_en" };
		map.youare_ru = new Texture2D(234, 71) { name = "youare_ru" };
		map.tap_en = new Texture2D(600, 60) { name = "tap_en" };
		map.tap_ru = new Texture2D(600, 60) { name = "tap_ru" };
		map.load_en = new Texture2D(300, 80) { name = "load_en" };
		map.load_ru = new Texture2D(300, 80) { name = "load_ru" };
		Add<BtnExit>("BtnExit");
		return () => {
			Console.WriteLine("Level " + ObscuredPrefs.GetInt("Level", 1));
			// From the second map visit on, the step leaves through BtnExit.
			if (visit > 1) {
				Click("BtnExit");
				return;
			}
			Console.WriteLine("release Space");
			Input.keysUp.Add(KeyCode.Space);
		};
	}

	static Action Highway () {
		TOD_Sky sky = Add<TOD_Sky>("Sky Dome");
		Add<ExiAppoDeal>("ExiAppodeal");
		foreach (string name in new[] { "HyroPanel", "NoHyroPanel", "Cam", "CarCam", "CarStartPos" }) new GameObject(name);
		Add<Transform>("vp1").position = new Vector3(2f, 0f, 0f);
		Add<Transform>("ovp1").position = new Vector3(-2f, 0f, 0f);
		Add<AccelButton>("accel_button");
		Add<BrakeButton>("brake_button");
		Add<GearButton>("gear_up_button").GearDelta = 1;
		Add<GearButton>("gear_down_button").GearDelta = -1;
		Measure measure = Add<Measure>("measure");
		measure.laMaxSpeed = Add<UILabel>("laMaxSpeed");
		measure.la1000m = Add<UILabel>("la1000m");
		measure.la400m = Add<UILabel>("la400m");
		measure.la100kmh = Add<UILabel>("la100kmh");
		Add<Dashboard>("Dashboard").labels = new UILabel[] { Add<UILabel>("label_distance"), Add<UILabel>("label_time"), measure.la100kmh, measure.la400m, measure.la1000m, measure.laMaxSpeed };

		Highway h = Add<Highway>("highway");
		h.sky = sky.transform;
		h.pattern = new Transform[] { Prefab<Transform>("road") };
		h.pattern_so = Prefab<Transform>("road_special");
		h.pattern_so.gameObject.tag = "segment_special";
		Vehicle traffic = Prefab<Vehicle>("traffic");
		traffic.gameObject.AddComponent<Rigidbody>();
		traffic.speed = 15f;
		h.vehicle_sample = new Transform[] { traffic.transform };
		h.vehicle_density = 150f;
		h.rowNum = 1;
		h.wayLength = 1500;
		h.SO_distance = 600;
		h.upgButtons = new GameObject[0];

		string carName = ObscuredPrefs.GetString("PlayerCar", "Vaz2107");
		// Named after the car and registered under that name in Resources.objects, so a lookup by
		// the saved name finds it.
		Rigidbody car = Prefab<Rigidbody>(carName);
		car.gameObject.AddComponent<AxisCarController>();
		car.gameObject.AddComponent<SoundController>();
		car.gameObject.AddComponent<Engine>();
		Drivetrain dt = car.gameObject.AddComponent<Drivetrain>();
		// These equal the figures CarSelect gives setupCar's car, whatever car was saved.
		dt.maxPower = 80f;
		dt.maxPowerRPM = 5600f;
		dt.maxRPM = 6500f;
		dt.maxTorque = 121f;
		dt.maxTorqueRPM = 3400f;
		dt.shiftTime = 0.5f;
		dt.finalDriveRatio = 4.1f;
		Car("Upgradable", car.transform, carName, 80f, 121f).isReal = true;
		Resources.objects[carName] = car.gameObject;
		// Nothing to click: Engine moves the car once 2 s have passed.
		return () => { };
	}
}
