/*
 * Holds a car's engine figures and applies saved upgrades to them, scaling each figure by the
 * upgrade's coefficients and building a readable list of installed upgrades. Install state lives
 * in ObscuredPrefs under car_name + "_" + upgrade name, as 1 or 0. When isReal is set, Start loads
 * the saved upgrades, and every change is also applied to the root object's Drivetrain and
 * SoundController.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//Кузов класса Upgradable. Сидит на машинке. Содержит хар-ки машины, их количество и реализует их замену
public class Upgradable : MonoBehaviour {
	public string car_name;
	public float powa;
	public float powa_rpm;
	public float moment;
	public float moment_rpm;
	public float max_rpm;
	/// <summary>
	/// These are the candidate upgrade objects. Each needs an Upgrade component, and its object
	/// name is used in the saved key.
	/// </summary>
	public GameObject[] upgrades;
	/// <summary>
	/// Holds the installed upgrade captions, one per line, or a stock phrase when none were
	/// installed.
	/// </summary>
	public string list;
	
	private string lang;
	private int ucount;

	/// <summary>
	/// Gates all Drivetrain, SoundController and tachometer changes. Without it, only the figures,
	/// prefs and list change.
	/// </summary>
	public bool isReal;
	
	//скрипты для реальной машины
	
	public GameObject tacho;
	private float tacho_needle_start_angle;
	private float tacho_needle_start_k;
	
	// Use this for initialization
	public void  Start () {
		if (isReal) {
			LoadUpgrades ();
		}
	}
	
	public void LoadUpgrades() {
		// Kept to compute how much power the saved upgrades added.
		float oldpowa = powa;
		lang = ObscuredPrefs.GetString ("Lang", "EN");
		// Cleared so the captions appended by InstallUpgrade build the list from scratch.
		list = string.Empty;
		
		foreach (GameObject go2 in upgrades) {
			int up = ObscuredPrefs.GetInt (car_name + "_" + go2.name, 0);
			
			if (up == 1) {
				InstallUpgrade (go2);
				ucount ++;
			}
		}
		if (ucount == 0) {
			if (lang == "EN") {
				list = "full stock";
			}
			if (lang == "RU") {
				list = "полный сток";
			}
			
		}
		
		// This is the relative power gain scaled by 0.3. Going from 100 to 120 gives 0.3 * 20 /
		// 100 = 0.06, which becomes the sound controller's hi4volume.
		float sound_k = 0.3f * (powa - oldpowa) / oldpowa;
		if (isReal){
			SoundController sc = (SoundController)transform.root.gameObject.GetComponent (typeof(SoundController));
			sc.hi4volume = sound_k;
			
			Drivetrain dt = (Drivetrain)transform.root.gameObject.GetComponent (typeof(Drivetrain));
			dt.LogCurve();
		}
	}
	
	public void InstallUpgrade (GameObject obj) {
		Upgrade up = (Upgrade)obj.GetComponent (typeof(Upgrade));
		// Removes any other saved upgrade of the same kind first, so obj ends up as the only one
		// of its kind flagged in the prefs.
		UninstallUpgradesKind (up.kind,obj.name);
		// Each figure is multiplied by its coefficient and rounded to a whole number; for example,
		// 150 power with k_powa 1.1 becomes 165.
		powa = Mathf.RoundToInt (powa * up.k_powa);
		powa_rpm = Mathf.RoundToInt (powa_rpm * up.k_powa_rmp);
		moment = Mathf.RoundToInt (moment * up.k_moment);
		moment_rpm = Mathf.RoundToInt (moment_rpm * up.k_moment_rmp);
		max_rpm = Mathf.RoundToInt (max_rpm * up.k_max_rmp);
		
		// Saved immediately, so IsInstalled and a later LoadUpgrades see the change.
		ObscuredPrefs.SetInt(car_name+"_"+obj.name,1);
		ObscuredPrefs.Save ();
		
		if (lang == "EN") {
			list = list + "\n" + up.cap_eng;
		}
		if (lang == "RU") {
			list = list + "\n" + up.cap_rus;
		}
		
		if (isReal){
			InstallUpgradeReal(obj);
		}
		
		// Upgrade names containing these substrings also switch sound options on the root
		// SoundController.
		if (obj.name.Contains ("turbo") && isReal){
			SetTurbo(true);
		}
		
		if (obj.name.Contains ("dudki") && isReal){
			SetDrossels(true);
		}
	}
	
	public void UnistallUpgrade (GameObject obj){
		Upgrade up = (Upgrade)obj.GetComponent (typeof(Upgrade));
		// Reverses InstallUpgrade by dividing by the same coefficients. The list text is not
		// changed here.
		powa = Mathf.RoundToInt (powa / up.k_powa);
		powa_rpm = Mathf.RoundToInt (powa_rpm / up.k_powa_rmp);
		moment = Mathf.RoundToInt (moment / up.k_moment);
		moment_rpm = Mathf.RoundToInt (moment_rpm / up.k_moment_rmp);
		max_rpm = Mathf.RoundToInt (max_rpm / up.k_max_rmp);
		
		ObscuredPrefs.SetInt(car_name+"_"+obj.name,0);
		ObscuredPrefs.Save ();
		
		if (isReal){
			UninstallUpgradeReal(obj);
		}
		
		if (obj.name.Contains ("turbo") && isReal){
			SetTurbo(false);
		}
		
		if (obj.name.Contains ("dudki") && isReal){
			SetDrossels(false);
		}
	}
	
	private void UninstallUpgradesKind (string kind, string exclude) {
		foreach (GameObject go2 in upgrades) {
			
			// Skips the upgrade being installed, so it is not removed as part of its own kind.
			if (go2.name != exclude) {
				int up = ObscuredPrefs.GetInt (car_name + "_" + go2.name, 0);
				
				if (up == 1) {
					Upgrade uup = (Upgrade)go2.GetComponent (typeof(Upgrade));
					if (uup.kind == kind) {
						UnistallUpgrade (go2);
					}
				}
			}
		}
	}
	
	public bool  IsInstalled(string upgradeName){
		int i = ObscuredPrefs.GetInt (car_name + "_" + upgradeName, 0);
		return (i == 1);
	}
	
	
	
	private void InstallUpgradeReal(GameObject obj){
		Upgrade up = (Upgrade)obj.GetComponent (typeof(Upgrade));
		Drivetrain dtrain = (Drivetrain)transform.root.gameObject.GetComponent (typeof(Drivetrain));
		// Drivetrain values are scaled without rounding, unlike the figures on this component.
		dtrain.maxPower = dtrain.maxPower * up.k_powa;
		dtrain.maxPowerRPM = dtrain.maxPowerRPM * up.k_powa_rmp;
		dtrain.maxRPM  = dtrain.maxRPM * up.k_max_rmp;
		dtrain.maxTorque = dtrain.maxTorque * up.k_moment;
		dtrain.maxTorqueRPM = dtrain.maxTorqueRPM * up.k_moment_rmp;
		
		if (obj.name == "shifter"){
			// Shift time drops to a fifth, so 0.5 s becomes 0.1 s. Uninstalling multiplies it
			// back.
			dtrain.shiftTime = dtrain.shiftTime / 5f;
		}
		
		if (obj.name == "shortgear"){
			// The final drive ratio is raised by a factor of 1.25, so 3.2 becomes 4.0.
			// Uninstalling divides it back.
			dtrain.finalDriveRatio = dtrain.finalDriveRatio * 1.25f;
		}
		
		if (obj.name == "tacho") {
			SetTacho (true);
		}
	}
	
	private void UninstallUpgradeReal(GameObject obj){
		Upgrade up = (Upgrade)obj.GetComponent (typeof(Upgrade));
		Drivetrain dtrain = (Drivetrain)transform.root.gameObject.GetComponent (typeof(Drivetrain));
		dtrain.maxPower = dtrain.maxPower / up.k_powa;
		dtrain.maxPowerRPM = dtrain.maxPowerRPM / up.k_powa_rmp;
		dtrain.maxRPM  = dtrain.maxRPM / up.k_max_rmp;
		dtrain.maxTorque = dtrain.maxTorque / up.k_moment;
		dtrain.maxTorqueRPM = dtrain.maxTorqueRPM / up.k_moment_rmp;
		
		if (obj.name == "shifter"){
			dtrain.shiftTime = dtrain.shiftTime * 5f;
		}
		
		if (obj.name == "shortgear"){
			dtrain.finalDriveRatio = dtrain.finalDriveRatio / 1.25f;
		}
		
		if (obj.name == "tacho"){
			SetTacho(false);
		}
		
	}
	
	
	private void SetTurbo (bool turbo){
		
		SoundController sc = (SoundController)transform.root.gameObject.GetComponent (typeof(SoundController));
		sc.hasTurbo = turbo;
	}
	
	private void SetDrossels (bool drossels){
		
		SoundController sc = (SoundController)transform.root.gameObject.GetComponent (typeof(SoundController));
		sc.hasDrossels = drossels;
	}
	
	private void SetTacho(bool stacho){
		// Does nothing when no tachometer object is assigned.
		if (tacho)
			tacho.SetActive (stacho);
	}
}
