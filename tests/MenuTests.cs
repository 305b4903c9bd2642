using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	[Fact]
	public void LangButtonSwitchesTheMenuToRussian () {
		// Lang starts as EN, so the click's switch to RU shows up both in the pref and in the
		// panels.
		ObscuredPrefs.SetString("Lang", "EN");
		Menu menu = Make<Menu>("Menu");
		menu.EnPanel = new GameObject("EnPanel");
		menu.RuPanel = new GameObject("RuPanel");
		BtnControl control = Make<BtnControl>("BtnControl");
		// Both labels must end up with Russian text. This one sits under the button listed in
		// updateButtons, while the title is listed directly in LangLabel.
		UILabel controlLabel = LangText("Label", control.transform, "Gyro", "Гироскоп");
		UILabel title = LangText("Title", null, "Menu", "Меню");
		menu.updateButtons = new GameObject[] { control.gameObject };
		menu.LangLabel = new GameObject[] { title.gameObject };
		// Start runs after every field is assigned. The RU button is made afterwards and reached
		// by name through GameObject.Find.
		menu.gameObject.SendMessage("Start");
		Make<LangButton>("BtnRu").lang = "RU";

		GameObject.Find("BtnRu").SendMessage("OnClick");

		Assert.Equal("RU", ObscuredPrefs.GetString("Lang", "EN"));
		Assert.True(menu.RuPanel.activeSelf);
		Assert.False(menu.EnPanel.activeSelf);
		Assert.Equal("Гироскоп", controlLabel.text);
		Assert.Equal("Меню", title.text);
	}
}

public class OptionsTests : SceneTest {
	[Fact]
	public void LanguagePopupListsKnownLanguagesAndSetsTheChosenOne () {
		// The known languages are expected to replace the popup's scene item. Setting value
		// afterwards must then feed back into Localization.language.
		Localization.knownLanguages = new string[] { "English", "Russian" };
		Localization.language = "English";
		UIPopupList list = Make<UIPopupList>("Popup");
		list.items.Add("Scene item");
		list.gameObject.AddComponent<LanguageSelection>();

		list.gameObject.SendMessage("Start");
		Assert.Equal(new string[] { "English", "Russian" }, list.items);
		Assert.Equal("English", list.value);

		list.value = "Russian";
		Assert.Equal("Russian", Localization.language);
	}

	[Fact]
	public void LanguagePopupKeepsItsItemsWhenNoLanguageIsKnown () {
		// With knownLanguages null, Start must leave the item added from the scene untouched.
		Localization.knownLanguages = null;
		UIPopupList list = Make<UIPopupList>("Popup");
		list.items.Add("Scene item");
		list.gameObject.AddComponent<LanguageSelection>();

		list.gameObject.SendMessage("Start");

		Assert.Equal(new string[] { "Scene item" }, list.items);
	}

	[Fact]
	public void NavigationButtonsLoadTheirScenes () {
		Click(Make<BtnMenuCarSelect>("BtnMenuCarSelect"));
		Assert.Equal("carselect", Application.loadedLevelName);
		Click(Make<BtnLeaders>("BtnLeaders"));
		Assert.Equal("lb100kmh", Application.loadedLevelName);
		Click(Make<BtnPolygon>("BtnPolygon"));
		Assert.Equal("polygon", Application.loadedLevelName);
		Click(Make<BtnLoadMap>("BtnLoadMap"));
		Assert.Equal("map", Application.loadedLevelName);

		// The time is raised to 5 so that RefreshButton's reload of the current level "map"
		// becomes visible as a reset to 0.
		Time.timeSinceLevelLoad = 5f;
		Click(Make<RefreshButton>("RefreshButton"));
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal(0f, Time.timeSinceLevelLoad);

		// The exit button is checked through Application.quitting. The handler is removed before
		// asserting so it does not stay subscribed after this test.
		bool quit = false;
		System.Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Click(Make<BtnExit>("BtnExit"));
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void TimeSelModeOpensTheOptionsAndGoesBack () {
		ObscuredPrefs.SetString("Lang", "RU");
		BtnTimeSelMode button = Make<BtnTimeSelMode>("BtnTimeSelMode");
		button.EnPanel = new GameObject("EnPanel");
		button.RuPanel = new GameObject("RuPanel");
		button.OptionsPanel = new GameObject("OptionsPanel");
		button.OptionsPanel.SetActive(false);

		// showOptions picks the direction. Opening leaves OptionsPanel and EnPanel active and
		// RuPanel hidden. Closing hides the options and shows RuPanel again, since Lang is RU.
		button.showOptions = true;
		Click(button);
		Assert.True(button.OptionsPanel.activeSelf);
		Assert.False(button.RuPanel.activeSelf);
		Assert.True(button.EnPanel.activeSelf);

		button.showOptions = false;
		Click(button);
		Assert.False(button.OptionsPanel.activeSelf);
		Assert.True(button.RuPanel.activeSelf);
	}

	[Fact]
	public void OptionButtonsSaveTheirSettingAndShowTheLanguagePanel () {
		// UseGyro starts true so the false written by the click is visible. RuPanel starts hidden
		// and must be shown because Lang is RU.
		ObscuredPrefs.SetString("Lang", "RU");
		ObscuredPrefs.SetBool("UseGyro", true);
		BtnControl control = Make<BtnControl>("BtnNoGyro");
		control.EnPanel = new GameObject("EnPanel");
		control.RuPanel = new GameObject("RuPanel");
		control.TimePanel = new GameObject("TimePanel");
		control.RuPanel.SetActive(false);

		Click(control);
		Assert.False(ObscuredPrefs.GetBool("UseGyro", true));
		Assert.True(control.RuPanel.activeSelf);
		Assert.False(control.EnPanel.activeSelf);
		Assert.False(control.TimePanel.activeSelf);

		BtnTime time = Make<BtnTime>("BtnTime");
		// 21.5 differs from GetFloat's default of 12, so the assert proves the button actually
		// wrote Hour.
		time.time = 21.5f;
		time.EnPanel = control.EnPanel;
		time.RuPanel = control.RuPanel;
		time.TimePanel = control.TimePanel;
		time.TimePanel.SetActive(true);
		Click(time);
		Assert.Equal(21.5f, ObscuredPrefs.GetFloat("Hour", 12f));
		Assert.False(time.TimePanel.activeSelf);
	}

	[Fact]
	public void MenuWithAnotherLanguageHidesBothPanels () {
		// With a Lang of DE, Start must hide both panels. The empty arrays give it nothing else to
		// update.
		ObscuredPrefs.SetString("Lang", "DE");
		Menu menu = Make<Menu>("Menu");
		menu.EnPanel = new GameObject("EnPanel");
		menu.RuPanel = new GameObject("RuPanel");
		menu.updateButtons = new GameObject[0];
		menu.LangLabel = new GameObject[0];

		menu.gameObject.SendMessage("Start");

		Assert.False(menu.EnPanel.activeSelf);
		Assert.False(menu.RuPanel.activeSelf);
	}

	[Fact]
	public void CarChoiceSavesThePlayerCar () {
		// Vaz2107 is stored first, so saving Vaz2106 is a real change. Choosing a car also loads
		// "menu".
		ObscuredPrefs.SetString("PlayerCar", "Vaz2107");
		SelectCarButton select = Make<SelectCarButton>("Vaz2106");
		select.setupCar = "Vaz2106";
		Click(select);
		Assert.Equal("Vaz2106", ObscuredPrefs.GetString("PlayerCar", ""));
		Assert.Equal("menu", Application.loadedLevelName);

		// The trigger fires on highway3 with the time at 5. It must set PlayerCar to Brabus and
		// reload the same level, which resets the time to 0.
		Application.LoadLevel("highway3");
		Time.timeSinceLevelLoad = 5f;
		Make<BrabusGetScript>("brabus_get").gameObject.SendMessage("OnTriggerEnter");
		Assert.Equal("Brabus", ObscuredPrefs.GetString("PlayerCar", ""));
		Assert.Equal("highway3", Application.loadedLevelName);
		Assert.Equal(0f, Time.timeSinceLevelLoad);
	}

	[Fact]
	public void LevelSelectTitleShowsOnlyOnceTheGameIsCompleted () {
		// The first sprite (not completed, RU) must be hidden with lselect_ru. The second
		// (completed, EN) must be shown with lselect_en.
		ObscuredPrefs.SetInt("GameCompleted", 0);
		ObscuredPrefs.SetString("Lang", "RU");
		UISprite hidden = Make<UISprite>("lselect");
		hidden.gameObject.AddComponent<lselect>();
		hidden.gameObject.SendMessage("Start");
		Assert.False(hidden.gameObject.activeSelf);
		Assert.Equal("lselect_ru", hidden.spriteName);

		ObscuredPrefs.SetInt("GameCompleted", 1);
		ObscuredPrefs.SetString("Lang", "EN");
		UISprite shown = Make<UISprite>("lselect");
		shown.gameObject.AddComponent<lselect>();
		shown.gameObject.SendMessage("Start");
		Assert.True(shown.gameObject.activeSelf);
		Assert.Equal("lselect_en", shown.spriteName);
	}

	[Fact]
	public void VoyageTitleFollowsTheLanguage () {
		UISprite title = Make<UISprite>("voyage");
		title.gameObject.AddComponent<VoyageTitle>();
		// Start is sent twice on one sprite. The name follows the Lang read at each Start, giving
		// "voyage" with no suffix for RU.
		ObscuredPrefs.SetString("Lang", "EN");
		title.gameObject.SendMessage("Start");
		Assert.Equal("voyage_en", title.spriteName);
		ObscuredPrefs.SetString("Lang", "RU");
		title.gameObject.SendMessage("Start");
		Assert.Equal("voyage", title.spriteName);
	}
}
