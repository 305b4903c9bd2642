using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	[Fact]
	public void LangButtonSwitchesTheMenuToRussian () {
		ObscuredPrefs.SetString("Lang", "EN");
		Menu menu = Make<Menu>("Menu");
		menu.EnPanel = new GameObject("EnPanel");
		menu.RuPanel = new GameObject("RuPanel");
		BtnControl control = Make<BtnControl>("BtnControl");
		UILabel controlLabel = LangText("Label", control.transform, "Gyro", "Гироскоп");
		UILabel title = LangText("Title", null, "Menu", "Меню");
		menu.updateButtons = new GameObject[] { control.gameObject };
		menu.LangLabel = new GameObject[] { title.gameObject };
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
