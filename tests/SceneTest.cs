using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in holds one static scene: each test begins from an empty one, as a newly
// loaded level would, and sets the prefs it reads.
public abstract class SceneTest {
	protected SceneTest () {
		GameObject.scene.Clear();
		Resources.objects.Clear();
		Input.keysUp.Clear();
		Input.touches = new Touch[0];
		Time.timeSinceLevelLoad = 0f;
		Time.deltaTime = 0.02f;
		Application.loadedLevelName = "";
	}

	protected static T Make<T> (string name, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// A prefab is made by the host and deactivated; Instantiate's copies are active.
	protected static T Prefab<T> (string name) where T : Component, new() {
		T c = Make<T>(name);
		c.gameObject.SetActive(false);
		return c;
	}

	// A car's Upgradable (77 bhp, 116 Nm) with the named upgrades as children, each raising power
	// and torque by 1.2 and saved as not installed.
	protected static Upgradable Car (string name, string carName, Transform parent, params string[] upgrades) {
		Upgradable car = Make<Upgradable>(name, parent);
		car.car_name = carName;
		car.powa = 77f;
		car.powa_rpm = 5600f;
		car.moment = 116f;
		car.moment_rpm = 3400f;
		car.max_rpm = 6000f;
		car.upgrades = new GameObject[upgrades.Length];
		for (int i = 0; i < upgrades.Length; i++) {
			Upgrade up = Make<Upgrade>(upgrades[i], car.transform);
			up.kind = upgrades[i];
			up.cap_eng = "Upgrade " + upgrades[i];
			up.cap_rus = "Деталь " + upgrades[i];
			up.k_powa = up.k_moment = 1.2f;
			up.k_powa_rmp = up.k_moment_rmp = up.k_max_rmp = 1f;
			car.upgrades[i] = up.gameObject;
			ObscuredPrefs.SetInt(carName + "_" + upgrades[i], 0);
		}
		return car;
	}

	// An upgrade button with its labels, not yet initialised.
	protected static UpgradeButton Button (string upgrade, params string[] exclude) {
		UpgradeButton button = Make<UpgradeButton>("btn_" + upgrade);
		button.gameObject.AddComponent<UIPlaySound>();
		Make<UILabel>("Label", button.transform);
		Make<UILabel>("LabelAlready", button.transform);
		button.upgrade_caption = upgrade;
		button.exclude = exclude;
		return button;
	}

	protected static UILabel Label (Component owner, string name) {
		return (UILabel)owner.transform.FindChild(name).GetComponent(typeof(UILabel));
	}

	protected static string Text (string name) {
		return ((UILabel)GameObject.Find(name).GetComponent(typeof(UILabel))).text;
	}

	protected static void Click (Component button) {
		button.gameObject.SendMessage("OnClick");
	}

	// A UILabel with a LangLabel, as the menu's labels are built.
	protected static UILabel LangText (string name, Transform parent, string en, string ru) {
		UILabel label = Make<UILabel>(name, parent);
		LangLabel lang = label.gameObject.AddComponent<LangLabel>();
		lang.text_EN = en;
		lang.text_RU = ru;
		return label;
	}
}
