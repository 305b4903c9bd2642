/*
 * Quits the application when this widget is clicked.
 */
using UnityEngine;

public class BtnExit : MonoBehaviour {
	
	void OnClick()
	{
		Application.Quit();
	}
}
