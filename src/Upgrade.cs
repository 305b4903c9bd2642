using UnityEngine;

//Тело-контейнер динамической характеристики, которую можно установить на машинку
public class Upgrade : MonoBehaviour {

	/// <summary>
	/// Upgrades with the same kind string replace each other.
	/// </summary>
	public string kind;
	public string cap_rus;
	public string cap_eng;
	
	/// <summary>
	/// Multipliers applied on install and divided out on uninstall; 1 means no change.
	/// </summary>
	public float k_powa;
	public float k_powa_rmp;
	public float k_max_rmp;
	
	public float k_moment;
	public float k_moment_rmp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
