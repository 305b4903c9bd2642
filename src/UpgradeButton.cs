/*
 * Drives one upgrade button. Init decides whether the upgrade named by upgrade_caption may go on
 * the current car, clicks toggle it through the scene's Upgradable object, and two child labels
 * show the caption and the install state. Init should run before any click, since it loads the
 * language the labels depend on.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UpgradeButton : MonoBehaviour {


	private string lang;
	/// <summary>
	/// Name of the scene object carrying the Upgrade; it is also the upgrade name used for the
	/// saved flag.
	/// </summary>
	public string upgrade_caption;
	private bool canInstall = true;
	private bool installed = false;
	public string[] exclude;

	// Use this for initialization
	public void Init () {
	
		// The upgrade is blocked if any object named in exclude exists in the scene.
		foreach (string s in exclude){
			if (GameObject.Find (s)){
				canInstall = false;
			}
		}

		lang = ObscuredPrefs.GetString ("Lang", "EN");
		
		CheckInstalled ();

		if (!canInstall) {
			Upgrade up = (Upgrade)GameObject.Find (upgrade_caption).GetComponent (typeof(Upgrade));
		
			UILabel ll = (UILabel)transform.FindChild ("Label").gameObject.GetComponent (typeof (UILabel));

			UILabel lal = (UILabel)transform.FindChild ("LabelAlready").gameObject.GetComponent (typeof (UILabel));

			UIPlaySound ps = (UIPlaySound)GetComponent (typeof(UIPlaySound));
			// Muting the click sound marks a button whose press does nothing.
			ps.volume = 0f;

			if (lang == "EN") {

				ll.text = up.cap_eng;
				lal.text = "cant be installed to this car";
				lal.color = Color.red;
            }
		
			if (lang == "RU")  {
                ll.text = up.cap_rus;
				lal.text = "не устанавливается в это авто";
				lal.color = Color.red;
            }
		}

	}
	
	private void OnClick () {
		
		if (canInstall) {
			
			// installed reflects the saved state read by the last CheckInstalled call.
			if (!installed) {
				Upgradable up = (Upgradable)GameObject.Find ("Upgradable").GetComponent (typeof(Upgradable));
				
				up.InstallUpgrade (GameObject.Find (upgrade_caption));
				CheckInstalled ();
			} else {
				Upgradable up = (Upgradable)GameObject.Find ("Upgradable").GetComponent (typeof(Upgradable));
				
				up.UnistallUpgrade (GameObject.Find (upgrade_caption));
				CheckInstalled ();
				
			}
		}
	}
	
	private void CheckInstalled (){

		if (canInstall) {
			Upgrade up = (Upgrade)GameObject.Find (upgrade_caption).GetComponent (typeof(Upgrade));

			UILabel ll = (UILabel)transform.FindChild ("Label").gameObject.GetComponent (typeof (UILabel));

			UILabel lal = (UILabel)transform.FindChild ("LabelAlready").gameObject.GetComponent (typeof (UILabel));

			Upgradable up2 = (Upgradable)GameObject.Find ("Upgradable").GetComponent (typeof(Upgradable));
			// Reads the saved flag so the next click toggles in the right direction.
			installed = up2.IsInstalled (upgrade_caption);
			
			if (lang == "EN") {
				ll.text = up.cap_eng;
				if (installed) {
					lal.text = "installed";
				} else {
					lal.text = string.Empty;
				}
	        }
			
			if (lang == "RU") 
			{
                ll.text = up.cap_rus;
				if (installed) {
					lal.text = "установлено";
				} else {
					lal.text = string.Empty;
				}
	        }
		}

	}

}
