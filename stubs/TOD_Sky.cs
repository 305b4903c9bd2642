// Stand-in of the sky dome asset: it holds the hour of the day and does not advance it or draw a sky.
using UnityEngine;

public class TOD_Sky : MonoBehaviour {
	public TOD_CycleParameters Cycle = new TOD_CycleParameters();
}

public class TOD_CycleParameters {
	public float Hour = 12f;
}
