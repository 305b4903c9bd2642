/*
 * Xunit tests of the garage, upgrade and timing scripts, each building its objects through
 * SceneTest's helpers and sending Start, FixedUpdate, Update or OnClick by hand instead of through
 * a game loop. Preferences set with ObscuredPrefs before Start decide what a script reads, and the
 * assertions read the results back from labels, car fields and saved values. GarageTests follows
 * upgrades from the saved key through the listed spec to the drivetrain and sound; TimingTests
 * moves a car frame by frame and checks Measure's labels and best-time saving.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest {
	[Theory]
	[InlineData("EN", "POWER:92bhp/5600rpm\nTORQUE:139NM/3400rpm\nWEIGHT:1045kg\nDRIVE:RWD", "\nUpgrade turbo", "full stock")]
	[InlineData("RU", "МОЩЬ:92л.с/5600об\nМОМЕНТ:139НМ/3400об\nВЕС:1045кг\nПРИВОД:ЗАДНИЙ", "\nДеталь turbo", "полный сток")]
	public void GarageListsInstalledUpgradesAndTheRaisedSpec (string lang, string spec, string list, string stock) {
		ObscuredPrefs.SetString("Lang", lang);
		Garage garage = Make<Garage>("Garage");
		foreach (string car in new string[] { "2107", "2115", "Uaz", "2101", "2106" }) {
			Make<UILabel>("l" + car);
			Make<UILabel>("l" + car + "u");
		}
		garage.u2107 = Car("u2107", "Vaz2107", null, "turbo");
		garage.u2115 = Car("u2115", "Vaz2115", null, "turbo");
		garage.uUaz = Car("uUaz", "Uaz", null, "turbo");
		garage.u2101 = Car("u2101", "Vaz2101", null, "turbo");
		garage.u2106 = Car("u2106", "Vaz2106", null, "turbo");
		ObscuredPrefs.SetInt("Vaz2106_turbo", 1);

		garage.gameObject.SendMessage("Start");

		Assert.Equal(spec, Text("l2106"));
		Assert.Equal(list, Text("l2106u"));
		Assert.Equal(stock, Text("l2107u"));
	}

	[Fact]
	public void UpgradesTriggerShowsThePanelWhileInside () {
		UpgradesTrigger trigger = Make<UpgradesTrigger>("garage_trigger");
		trigger.UpgradesPanel = new GameObject("UpgradesPanel");
		trigger.UpgradesPanel.SetActive(false);
		trigger.gameObject.SendMessage("OnTriggerEnter");
		Assert.True(trigger.UpgradesPanel.activeSelf);
		trigger.gameObject.SendMessage("OnTriggerExit");
		Assert.False(trigger.UpgradesPanel.activeSelf);
	}

	[Fact]
	public void UpgradeButtonInstallsAndUninstallsOneUpgradeOfAKind () {
		ObscuredPrefs.SetString("Lang", "EN");
		Upgradable car = Car("Upgradable", "Vaz2107", null, "turbo", "compressor");
		// Both upgrades now share the kind turbo while their keys keep their own names, so
		// installing one of them replaces the other.
		car.upgrades[1].GetComponent<Upgrade>().kind = "turbo";
		UpgradeButton turbo = Button("turbo");
		UpgradeButton compressor = Button("compressor");
		turbo.Init();
		compressor.Init();

		// Trace: turbo raises 77 to 92 and 116 to 139 and saves its key; compressor then swaps in
		// with power still at 92; clicking compressor again uninstalls it, clearing its label and
		// key and returning power to 77.
		Click(turbo);
		Assert.Equal("installed", Label(turbo, "LabelAlready").text);
		Assert.Equal(92f, car.powa);
		Assert.Equal(139f, car.moment);
		Assert.Equal(1, ObscuredPrefs.GetInt("Vaz2107_turbo", 0));

		Click(compressor);
		Assert.Equal(0, ObscuredPrefs.GetInt("Vaz2107_turbo", 0));
		Assert.Equal(1, ObscuredPrefs.GetInt("Vaz2107_compressor", 0));
		Assert.Equal(92f, car.powa);

		Click(compressor);
		Assert.Equal("", Label(compressor, "LabelAlready").text);
		Assert.Equal(77f, car.powa);
		Assert.Equal(0, ObscuredPrefs.GetInt("Vaz2107_compressor", 0));
	}

	[Fact]
	public void UpgradeButtonExcludedByAnObjectInTheSceneInstallsNothing () {
		ObscuredPrefs.SetString("Lang", "EN");
		Upgradable car = Car("Upgradable", "Uaz", null, "turbo");
		new GameObject("uaz_body");
		// The second argument names an object that excludes the upgrade; because an object of that
		// name was just made, Init marks the button red with the refusal text and mutes its sound,
		// and the click changes neither power nor the key.
		UpgradeButton button = Button("turbo", "uaz_body");
		button.Init();

		Assert.Equal("cant be installed to this car", Label(button, "LabelAlready").text);
		Assert.Equal(Color.red, Label(button, "LabelAlready").color);
		Assert.Equal(0f, button.GetComponent<UIPlaySound>().volume);
		Click(button);
		Assert.Equal(77f, car.powa);
		Assert.Equal(0, ObscuredPrefs.GetInt("Uaz_turbo", 0));
	}

	[Fact]
	public void UpgradesOnTheDrivenCarTuneItsDrivetrainAndSound () {
		ObscuredPrefs.SetString("Lang", "EN");
		Drivetrain dt = Make<Drivetrain>("Vaz2107");
		SoundController sound = dt.gameObject.AddComponent<SoundController>();
		dt.maxPower = 77f;
		dt.maxTorque = 116f;
		dt.maxPowerRPM = dt.maxTorqueRPM = dt.maxRPM = 5000f;
		dt.shiftTime = 0.5f;
		dt.finalDriveRatio = 4f;
		Upgradable car = Car("Upgradable", "Vaz2107", dt.transform, "turbo", "dudki", "shifter", "shortgear", "tacho");
		car.isReal = true;
		car.tacho = new GameObject("tacho_needle");
		car.tacho.SetActive(false);
		ObscuredPrefs.SetInt("Vaz2107_turbo", 1);

		// Start applies the saved turbo to the drivetrain: 77 × 1.2 = 92.4 power and 116 × 1.2 =
		// 139.2 torque, not rounded as the garage figures are, and hi4volume should be 0.3 × 15 /
		// 77, about 0.0584.
		car.gameObject.SendMessage("Start");
		Assert.Equal(92.4f, dt.maxPower, 3);
		Assert.Equal(139.2f, dt.maxTorque, 3);
		Assert.True(sound.hasTurbo);
		Assert.Equal(0.3f * 15f / 77f, sound.hi4volume, 5);

		foreach (GameObject up in car.upgrades) if (up.name != "turbo") car.InstallUpgrade(up);
		Assert.True(sound.hasDrossels);
		Assert.Equal(0.1f, dt.shiftTime, 5);
		Assert.Equal(5f, dt.finalDriveRatio, 5);
		Assert.True(car.tacho.activeSelf);

		// Uninstalling every upgrade restores each figure the test set: shift 0.5 s, final drive
		// 4, power 77, both sound flags off and the tacho hidden.
		foreach (GameObject up in car.upgrades) car.UnistallUpgrade(up);
		Assert.False(sound.hasTurbo);
		Assert.False(sound.hasDrossels);
		Assert.Equal(0.5f, dt.shiftTime, 5);
		Assert.Equal(4f, dt.finalDriveRatio, 5);
		Assert.False(car.tacho.activeSelf);
		Assert.Equal(77f, dt.maxPower, 3);
	}
}

public class TimingTests : SceneTest {
	Rigidbody car;
	Measure measure;

	// The car and its Measure, as Highway.Start joins them, timing from the car's start at 3 s.
	void Drive (string lang, float best) {
		ObscuredPrefs.SetString("Lang", lang);
		ObscuredPrefs.SetFloat("result_100kmh", best);
		ObscuredPrefs.SetBool("b_result_100mkh", false);
		car = Make<Rigidbody>("Vaz2107");
		measure = Make<Measure>("measure");
		measure.laMaxSpeed = Make<UILabel>("laMaxSpeed");
		measure.la1000m = Make<UILabel>("la1000m");
		measure.la400m = Make<UILabel>("la400m");
		measure.la100kmh = Make<UILabel>("la100kmh");
		measure.gameObject.SendMessage("Start");
		measure.Init(car.gameObject);
		// 10 m/s is 36 km/h, the max speed the label must show after the first frame.
		car.velocity = new Vector3(0f, 0f, 10f);
		At(1f, 10f);
		Assert.Contains(":36 ", measure.laMaxSpeed.text);
		At(3f, 20f);
	}

	/// <summary>
	/// Sets the time and car position, then sends Measure alone its FixedUpdate and Update, as one
	/// frame would.
	/// </summary>
	void At (float time, float z) {
		Time.timeSinceLevelLoad = time;
		car.transform.position = new Vector3(0f, 0f, z);
		measure.gameObject.SendMessage("FixedUpdate");
		measure.gameObject.SendMessage("Update");
	}

	[Fact]
	public void MeasureTimesTheRunAndSavesTheFirstBestTime () {
		Drive("EN", 1000000f);
		At(4.5f, 100f);
		Assert.Equal("Accel 0-100km/h:1.5 s", measure.la100kmh.text);
		Assert.Equal("Time 0-400m:1.5 s", measure.la400m.text);
		Assert.Equal("Time 0-1000m:1.5 s", measure.la1000m.text);
		Assert.Equal("Max Speed:36 km/h", measure.laMaxSpeed.text);
		Assert.False(ObscuredPrefs.GetBool("b_result_100mkh", false));

		car.velocity = new Vector3(0f, 0f, 30f);
		// 30 m/s is 108 km/h, past 100 at 6 s: 6 − 3 = 3 s beats the stored 1000000 and is saved
		// along with the flag.
		At(6f, 300f);
		Assert.Equal(3f, ObscuredPrefs.GetFloat("result_100kmh"), 3);
		Assert.True(ObscuredPrefs.GetBool("b_result_100mkh", false));

		At(7f, 500f);
		At(8f, 1200f);
		// 400 m and 1000 m read 3.0 and 4.0, the times of the frame before each crossing (6 and 7
		// s, minus 3).
		Assert.Equal("Accel 0-100km/h:3.0 s", measure.la100kmh.text);
		Assert.Equal("Time 0-400m:3.0 s", measure.la400m.text);
		Assert.Equal("Time 0-1000m:4.0 s", measure.la1000m.text);

		car.velocity = new Vector3(0f, 0f, 20f);
		At(9f, 1400f);
		Assert.Equal("Max Speed:108 km/h", measure.laMaxSpeed.text);
	}

	[Fact]
	public void BestTimeIsKeptWhenNotBeatenOrWithTheBrabus () {
		Drive("EN", 2f);
		car.velocity = new Vector3(0f, 0f, 30f);
		// 3 s does not beat the stored 2 s, so the 2 s result stays.
		At(6f, 500f);
		Assert.Equal(2f, ObscuredPrefs.GetFloat("result_100kmh"));

		GameObject.scene.Clear();
		Drive("EN", 1000000f);
		// With an object of this name in the scene, no result is saved, even one that would beat
		// 1000000.
		new GameObject("brabus");
		car.velocity = new Vector3(0f, 0f, 30f);
		At(6f, 500f);
		Assert.Equal(1000000f, ObscuredPrefs.GetFloat("result_100kmh"));
		Assert.False(ObscuredPrefs.GetBool("b_result_100mkh", false));
	}

	[Fact]
	public void MeasureInRussianAndACollisionEndsTheRun () {
		Drive("RU", 1000000f);
		At(4.5f, 100f);
		Assert.Equal("Разгон 0-100km/h:1.5 с", measure.la100kmh.text);
		Assert.Equal("Макс. скорость:36 км/ч", measure.laMaxSpeed.text);

		measure.gameObject.SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("EN", false, "My time: no result yet")]
	[InlineData("EN", true, "My time: 07.50")]
	[InlineData("RU", true, "Мое время: 07.50")]
	public void BestTimeBoardShowsTheStoredResult (string lang, bool any, string shown) {
		ObscuredPrefs.SetString("Lang", lang);
		ObscuredPrefs.SetBool("b_result_100mkh", any);
		ObscuredPrefs.SetFloat("result_100kmh", 7.5f);
		TextMesh text = Make<TextMesh>("MyTime");
		text.gameObject.AddComponent<lbResult100kmh>();
		GameObject submit = new GameObject("Button_SubmitScore");

		text.gameObject.SendMessage("Start");

		Assert.Equal(shown, text.text);
		Assert.Equal(any, submit.activeSelf);
	}
}
