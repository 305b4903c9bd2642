/*
 * Opens the polygon scene when this widget is clicked.
 */
using UnityEngine;

public class BtnPolygon : MonoBehaviour {
	
	void OnClick()
	{
		Application.LoadLevel ("polygon");
	}
}
