/*
 * On click, writes its gear delta to the player car's controller, found through the highway
 * object.
 */
using UnityEngine;

public class GearButton : MonoBehaviour {
	public int GearDelta;
	Transform pcar;
	AxisCarController ac;

	void OnClick () {
		// The first click only locates and caches the car; the delta is written from the next
		// click on.
		if(!pcar) {
			SetPcar ();
		}
		else {
			ac.gearDelta = GearDelta;
		}
	}

	public void SetPcar () {
			Highway h = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));
			pcar = h.car.transform;
			ac = (AxisCarController)pcar.gameObject.GetComponent(typeof(AxisCarController));	
	}
}
