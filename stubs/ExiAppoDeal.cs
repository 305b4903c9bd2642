// Stand-in of the ad service glue: no ad network; each call writes one console line.
using UnityEngine;

public class ExiAppoDeal : MonoBehaviour {
	public void ShowSkippable () { Debug.Log("ad: skippable"); }
	public void ShowNonSkippable () { Debug.Log("ad: non-skippable"); }
}
