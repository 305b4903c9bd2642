/*
 * Reloads the current scene by name, restarting it from scratch.
 */
using UnityEngine;

public class RefreshButton : MonoBehaviour {
	
	void OnClick()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}
}
