/*
 * Opens the lb100kmh scene when this widget is clicked.
 */
using UnityEngine;

public class BtnLeaders : MonoBehaviour {
	
	void OnClick()
	{
		Application.LoadLevel ("lb100kmh");
	}
}
