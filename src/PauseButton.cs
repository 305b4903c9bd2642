/*
 * Each click toggles the assigned menu panel on or off.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	public GameObject MenuPanel;
	
	void OnClick()
	{
		MenuPanel.SetActive(!MenuPanel.activeSelf);
	}
}
