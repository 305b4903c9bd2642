/*
 * Loads the carselect scene when this widget is clicked.
 */
using UnityEngine;

public class BtnMenuCarSelect : MonoBehaviour {
	
	void OnClick()
	{
		Application.LoadLevel ("carselect");
	}
}
