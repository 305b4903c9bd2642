/*
 * Xunit tests of the highway scene and its scenery scripts, driven by hand. Open fills the
 * preferences and scene that Highway.Start reads and sends it once; DriveTo moves the car and
 * sends Highway a given number of Updates; and Positions lists the sorted z of every object with a
 * given name, so road recycling shows as a list of segment positions. SceneryTests makes lone
 * objects for the lamps, map, viewport camera, beacon and far forest and checks each one's Start
 * or Update.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class HighwayTests : SceneTest {
	Highway highway;
	Measure measure;

	// The highway1 scene as Highway.Start finds it, with a Vaz2107 prefab in Resources.
	void Open (bool useGyro) {
		ObscuredPrefs.SetBool("UseGyro", useGyro);
		ObscuredPrefs.SetString("PlayerCar", "Vaz2107");
		ObscuredPrefs.SetFloat("Hour", 13.5f);
		ObscuredPrefs.SetString("Lang", "EN");
		Make<ExiAppoDeal>("ExiAppodeal");
		foreach (string name in new string[] { "HyroPanel", "NoHyroPanel", "Cam", "CarCam" }) new GameObject(name);
		Make<Transform>("CarStartPos").position = new Vector3(1f, 0f, 5f);
		Make<Transform>("vp1").position = new Vector3(2f, 0f, 0f);
		Make<Transform>("ovp1").position = new Vector3(-2f, 0f, 0f);
		Make<AccelButton>("accel_button");
		Make<BrakeButton>("brake_button");
		Make<GearButton>("gear_up_button").GearDelta = 1;
		Make<GearButton>("gear_down_button").GearDelta = -1;
		Make<RuleArea>("rule_area");
		Make<far_forest_obtacle>("view_obtacle");
		Make<UILabel>("label_distance");
		Make<UILabel>("label_time");
		measure = Make<Measure>("measure");
		measure.laMaxSpeed = Make<UILabel>("laMaxSpeed");
		measure.la1000m = measure.la400m = measure.la100kmh = Make<UILabel>("la");

		highway = Make<Highway>("highway");
		highway.sky = Make<TOD_Sky>("Sky Dome").transform;
		highway.pattern = new Transform[] { Prefab<Transform>("road") };
		highway.pattern_so = Prefab<Transform>("road_so");
		highway.pattern_so.gameObject.tag = "segment_special";
		Vehicle traffic = Prefab<Vehicle>("traffic");
		traffic.gameObject.AddComponent<Rigidbody>();
		traffic.speed = 10f;
		highway.vehicle_sample = new Transform[] { traffic.transform };
		highway.vehicle_density = 50f;
		highway.rowNum = 1;
		highway.wayLength = 1500;
		highway.SO_distance = 250;
		highway.upgButtons = new GameObject[] { Button("turbo").gameObject };

		Rigidbody car = Prefab<Rigidbody>("Vaz2107");
		car.gameObject.AddComponent<AxisCarController>();
		car.gameObject.AddComponent<Drivetrain>();
		car.gameObject.AddComponent<SoundController>();
		Car("Upgradable", "Vaz2107", car.transform, "turbo").isReal = true;
		Resources.objects["Vaz2107"] = car.gameObject;

		highway.gameObject.SendMessage("Start");
	}

	void DriveTo (float z, int frames) {
		highway.car.transform.position = new Vector3(1f, 0f, z);
		// The car is placed first, so every Update in the batch sees the same position.
		for (int i = 0; i < frames; i++) highway.gameObject.SendMessage("Update");
	}

	static float[] Positions (string name) {
		return GameObject.scene.Where(g => g.name == name).Select(g => g.transform.position.z).OrderBy(z => z).ToArray();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StartMakesTheSavedCarAndJoinsTheControlsToIt (bool useGyro) {
		Open(useGyro);
		GameObject car = highway.car;
		AxisCarController ac = car.GetComponent<AxisCarController>();
		// The car keeps its prefab name without a Clone suffix, is active and stands at
		// CarStartPos; roads start at 0, 100 and 200, three segments 100 apart.
		Assert.Equal("Vaz2107", car.name);
		Assert.True(car.activeSelf);
		Assert.Equal(new Vector3(1f, 0f, 5f), car.transform.position);
		Assert.Equal(new float[] { 0f, 100f, 200f }, Positions("road(Clone)"));
		Assert.Equal(car.transform, GameObject.Find("view_obtacle").GetComponent<far_forest_obtacle>().car);
		Assert.Equal("Upgrade turbo", Label(highway.upgButtons[0].transform, "Label").text);
		Assert.Same(ac, GameObject.Find("accel_button").GetComponent<AccelButton>().ac);
		Assert.True(GameObject.Find("brake_button").GetComponent<BrakeButton>().loaded);
		// The gyro choice splits the controls: with it, HyroPanel can still be found and the rule
		// area stays unloaded; without it, Find no longer sees HyroPanel and the rule area gets
		// the car's Rigidbody.
		Assert.Equal(useGyro, ac.useHyro);
		Assert.Equal(useGyro, GameObject.Find("HyroPanel") != null);
		RuleArea rule = GameObject.Find("rule_area").GetComponent<RuleArea>();
		Assert.Equal(!useGyro, rule.loaded);
		Assert.Equal(useGyro ? null : car.rigidbody, rule.carBody);

		// Here one click already gives -1, unlike the lone button in ButtonTests, whose first
		// click only finds the car.
		Click(GameObject.Find("gear_down_button").transform);
		Assert.Equal(-1, ac.gearDelta);

		car.rigidbody.velocity = new Vector3(0f, 0f, 30f);
		Time.timeSinceLevelLoad = 3f;
		measure.gameObject.SendMessage("FixedUpdate");
		measure.gameObject.SendMessage("Update");
		Assert.Equal("Max Speed:108 km/h", measure.laMaxSpeed.text);
	}

	[Fact]
	public void UpdateShowsTheLabelsAndRecyclesTheRoad () {
		Open(true);
		// At 250.4 the distance label rounds to 250 m of the 1.5 km wayLength, and Hour 13.5 reads
		// 13:30; the segment at 0 is gone, a special one sits at 300, and SO_distance moves from
		// 250 to 500.
		DriveTo(250.4f, 3);
		Assert.Equal("250 m / 1.5 km", Text("label_distance"));
		Assert.Equal("13:30", Text("label_time"));
		Assert.Equal(new float[] { 100f, 200f }, Positions("road(Clone)"));
		Assert.Equal(new float[] { 300f }, Positions("road_so(Clone)"));
		Assert.Equal(500, highway.SO_distance);

		// A far SO_distance stops specials, so at 510 only plain segments at 400, 500 and 600
		// remain.
		highway.SO_distance = 100000;
		DriveTo(510f, 3);
		Assert.Equal(new float[] { 400f, 500f, 600f }, Positions("road(Clone)"));
		Assert.Empty(Positions("road_so(Clone)"));

		// Night is below 8 or above 18; 8 and 18 themselves count as day.
		foreach (float hour in new float[] { 7.9f, 8f, 18f, 18.1f }) {
			highway.ts.Cycle.Hour = hour;
			DriveTo(510f, 1);
			Assert.Equal(hour < 8f || hour > 18f, highway.isNight);
		}
	}

	[Theory]
	[InlineData("highway3", 3, "map", 0, 15f)]
	[InlineData("highway8", 8, "highway9", 1, 13.5f)]
	public void FinishLoadsTheNextLevel (string level, int number, string next, int completed, float savedHour) {
		Open(true);
		Application.loadedLevelName = level;
		ObscuredPrefs.SetInt("Level", number);
		ObscuredPrefs.SetInt("GameCompleted", 0);
		highway.ts.Cycle.Hour = 15f;

		DriveTo(1501f, 1);

		Assert.Equal(next, Application.loadedLevelName);
		Assert.Equal(number + 1, ObscuredPrefs.GetInt("Level", 1));
		Assert.Equal(completed, ObscuredPrefs.GetInt("GameCompleted", 0));
		Assert.Equal(savedHour, ObscuredPrefs.GetFloat("Hour"));
	}

	[Fact]
	public void TrafficAppearsAheadInAFreeLane () {
		Open(true);
		highway.car.rigidbody.velocity = new Vector3(0f, 0f, 30f);
		Time.deltaTime = 2f;
		Rigidbody parked = Make<Rigidbody>("parked");
		parked.transform.position = new Vector3(2f, 0f, 405f);
		Rigidbody oncoming = Make<Rigidbody>("parked");
		oncoming.transform.position = new Vector3(-2f, 0f, 405f);
		// Objects in both lanes at z 405 block spawning; once they are destroyed, a generation
		// distance of 405 still spawns nothing.
		highway.gameObject.SendMessage("FixedUpdate");
		Assert.Empty(Positions("traffic(Clone)"));

		Object.Destroy(parked.gameObject);
		Object.Destroy(oncoming.gameObject);
		highway.vehicles_gen_distance = 405f;
		highway.gameObject.SendMessage("FixedUpdate");
		Assert.Empty(Positions("traffic(Clone)"));

		// At 5500 one vehicle appears at z 405, with x near 2 when direction is -1 and near -2
		// when it is 1, turned 180° for a positive direction, and moving at -direction × its speed
		// of 10.
		highway.vehicles_gen_distance = 5500f;
		highway.gameObject.SendMessage("FixedUpdate");
		Transform vehicle = GameObject.Find("traffic(Clone)").transform;
		Vehicle v = vehicle.GetComponent<Vehicle>();
		Assert.Equal(405f, vehicle.position.z);
		Assert.InRange(vehicle.position.x * -v.direction, 1.5f, 2.5f);
		Assert.Equal(v.direction > 0 ? 180f : 0f, vehicle.rotation.eulerAngles.y);
		Assert.Equal(-v.direction * 10f, vehicle.GetComponent<Rigidbody>().velocity.z);
	}
}

public class SceneryTests : SceneTest {
	[Fact]
	public void LightsFollowTheNight () {
		Highway highway = Make<Highway>("highway");
		Make<TOD_Sky>("Sky Dome").Cycle.Hour = 20f;
		Renderer lamp = Make<Renderer>("lamp");
		lamp.gameObject.AddComponent<Illumination>().NightValue = 3f;
		nstolb pole = Make<nstolb>("pole");
		pole.lights = new Transform[] { Make<Transform>("light", pole.transform) };
		pole.lights[0].gameObject.SetActive(false);
		// At hour 20, Start lights the lamp at its NightValue of 3 and turns the pole light on.
		lamp.gameObject.SendMessage("Start");
		pole.gameObject.SendMessage("Start");
		Assert.Equal(3f, lamp.material.GetFloat("_EmissionLM"));
		Assert.True(pole.lights[0].gameObject.activeSelf);

		// After isNight clears, 400 Updates bring emission to 0 and turn the light off.
		highway.isNight = false;
		for (int i = 0; i < 400; i++) {
			lamp.gameObject.SendMessage("Update");
			pole.gameObject.SendMessage("Update");
		}
		Assert.Equal(0f, lamp.material.GetFloat("_EmissionLM"));
		Assert.False(pole.lights[0].gameObject.activeSelf);
	}

	/// <summary>
	/// Empties the scene first, so each call, including the second in one test, starts a fresh map
	/// with Level 3 saved.
	/// </summary>
	static Map OpenMap (RuntimePlatform platform, int completed) {
		GameObject.scene.Clear();
		Application.platform = platform;
		Application.loadedLevelName = "map";
		ObscuredPrefs.SetInt("GameCompleted", completed);
		ObscuredPrefs.SetInt("Level", 3);
		for (int i = 1; i < 10; i++) Make<Transform>("Level" + i).position = new Vector3(100f * i, 300f, 0f);
		Map map = Make<Map>("Map");
		map.gameObject.SendMessage("Start");
		return map;
	}

	[Fact]
	public void MapOnWindowsStartsTheSavedLevelOnSpace () {
		Map map = OpenMap(RuntimePlatform.WindowsPlayer, 0);
		map.gameObject.SendMessage("Update");
		Assert.Equal("map", Application.loadedLevelName);

		// Space opens the saved level 3; a second Update after the name is reset does not load
		// again.
		Input.keysUp.Add(KeyCode.Space);
		map.gameObject.SendMessage("Update");
		Assert.Equal("highway3", Application.loadedLevelName);

		Application.loadedLevelName = "map";
		map.gameObject.SendMessage("Update");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void MapOnAndroidStartsALevelByTouch () {
		Map map = OpenMap(RuntimePlatform.Android, 0);
		Input.touches = new Touch[] { new Touch { position = new Vector2(10f, 10f) } };
		// A touch 0.5 s after load is ignored, and the same touch at 1.5 s starts level 3.
		Time.timeSinceLevelLoad = 0.5f;
		map.gameObject.SendMessage("Update");
		Assert.Equal("map", Application.loadedLevelName);
		Time.timeSinceLevelLoad = 1.5f;
		map.gameObject.SendMessage("Update");
		Assert.Equal("highway3", Application.loadedLevelName);

		map = OpenMap(RuntimePlatform.Android, 1);
		// With GameCompleted at 1, the touch lands 10 px right of Level5's (500, 300), scaled from
		// a 1037 × 577 layout to the screen with y flipped, and picks level 5.
		Input.touches = new Touch[] { new Touch { position = new Vector2(Screen.width * 500f / 1037f + 10f, Screen.height - Screen.height * 300f / 577f) } };
		map.gameObject.SendMessage("Update");
		Assert.Equal(5, ObscuredPrefs.GetInt("Level", 1));
		Assert.Equal("highway5", Application.loadedLevelName);

		Application.loadedLevelName = "map";
		map.gameObject.SendMessage("Update");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void ViewportCameraFollowsItsCorners () {
		Camera main = Make<Camera>("Main Camera");
		main.gameObject.tag = "MainCamera";
		Camera cam = Make<Camera>("ViewportCam");
		UIViewport viewport = cam.gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Make<Transform>("TopLeft");
		viewport.topLeft.position = new Vector3(-Screen.width / 4f, Screen.height / 4f, 0f);
		viewport.bottomRight = Make<Transform>("BottomRight");
		viewport.bottomRight.position = new Vector3(Screen.width / 4f, -Screen.height / 4f, 0f);

		// Corners a quarter screen either side of the centre give a viewport rect of 0.25, 0.25,
		// 0.5, 0.5 and an orthographic size of 0.5.
		cam.gameObject.SendMessage("Start");
		cam.gameObject.SendMessage("LateUpdate");

		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), cam.rect);
		Assert.Equal(0.5f, cam.orthographicSize);
	}

	[Fact]
	public void BeaconSpinsAndFarForestStaysAhead () {
		Time.deltaTime = 0.5f;
		Migalka beacon = Make<Migalka>("migalka");
		beacon.gameObject.SendMessage("Update");
		// Half a second gives 150°, a rate of 300° per second.
		Assert.Equal(150f, beacon.transform.rotation.eulerAngles.y);

		far_forest_obtacle forest = Make<far_forest_obtacle>("view_obtacle");
		forest.car = Make<Transform>("car");
		forest.car.position = new Vector3(3f, 0f, 100f);
		forest.gameObject.SendMessage("Update");
		// The forest keeps the car's x, sits 2 below it and 150 ahead: (3, 0, 100) gives (3, -2,
		// 250).
		Assert.Equal(new Vector3(3f, -2f, 250f), forest.transform.position);
	}
}
