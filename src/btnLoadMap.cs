/*
 * Opens the map scene when this widget is clicked.
 */
using UnityEngine;

public class BtnLoadMap : MonoBehaviour {
	
	void OnClick()
	{
		Application.LoadLevel("map");
	}
}
