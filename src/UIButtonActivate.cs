using System;
using UnityEngine;

/// <summary>
/// Simple extension script that will allow you to enable or disable the specified game object when the button gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Object that will be activated or deactivated.
	/// </summary>
	
	public GameObject target;

	/// <summary>
	/// The state that the target object will be set to when the button is clicked.
	/// </summary>

	public bool state = true;

	/// <summary>
	/// With no target set, a click does nothing.
	/// </summary>
	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
