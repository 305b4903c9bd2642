/*
 * Xunit tests that click lone in-race buttons: a gear button whose car is set on a Highway and
 * which shifts from the second click, a pause button that toggles its panel, and UIButtonActivate
 * setting its target.
 */
using UnityEngine;
using Xunit;

public class InRaceButtonTests : SceneTest {
	[Fact]
	public void GearButtonFindsTheCarOnTheFirstClickThenShifts () {
		Highway highway = Make<Highway>("highway");
		AxisCarController ac = Make<AxisCarController>("Vaz2106");
		highway.car = ac.gameObject;
		GearButton gear = Make<GearButton>("gear_up_button");
		gear.GearDelta = 1;

		Click(gear);
		Assert.Equal(0, ac.gearDelta);
		Click(gear);
		Assert.Equal(1, ac.gearDelta);
	}

	[Fact]
	public void PauseButtonFlipsTheMenuPanel () {
		PauseButton pause = Make<PauseButton>("PauseButton");
		pause.MenuPanel = new GameObject("MenuPanel");
		pause.MenuPanel.SetActive(false);
		Click(pause);
		Assert.True(pause.MenuPanel.activeSelf);
		Click(pause);
		Assert.False(pause.MenuPanel.activeSelf);
	}

	[Fact]
	public void ButtonActivateSetsItsTargetAndWithoutOneDoesNothing () {
		UIButtonActivate button = Make<UIButtonActivate>("Close");
		button.target = new GameObject("Panel");
		button.state = false;
		Click(button);
		Assert.False(button.target.activeSelf);

		// Passes as long as clicking a button with no target throws nothing.
		Click(Make<UIButtonActivate>("Empty"));
	}
}
