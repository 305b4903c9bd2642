/*
 * Fills the garage screen for five cars. For each car, it loads the saved upgrades through its
 * Upgradable component and writes the upgrade list into one label. It writes a stats block in the
 * saved language into a second label. All labels are looked up by scene object name. If an object
 * is missing or renamed, Find returns null and the GetComponent call on it throws.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Garage : MonoBehaviour {
	string lang;
	public Upgradable u2107, u2115, uUaz, u2101, u2106;
	void Start () {
		lang = ObscuredPrefs.GetString("Lang","EN");
		// Names without a trailing u hold the stats block; names ending in u hold the upgrade
		// list.
		UILabel pow2107 = (UILabel)GameObject.Find("l2107").GetComponent(typeof(UILabel));
		UILabel powUaz = (UILabel)GameObject.Find("lUaz").GetComponent(typeof(UILabel));
		UILabel pow2115 = (UILabel)GameObject.Find("l2115").GetComponent(typeof(UILabel));
		UILabel pow2101 = (UILabel)GameObject.Find("l2101").GetComponent(typeof(UILabel));
		UILabel pow2106 = (UILabel)GameObject.Find("l2106").GetComponent(typeof(UILabel));

		UILabel l2107 = (UILabel)GameObject.Find("l2107u").GetComponent(typeof(UILabel));
		UILabel lUaz = (UILabel)GameObject.Find("lUazu").GetComponent(typeof(UILabel));
		UILabel l2115 = (UILabel)GameObject.Find("l2115u").GetComponent(typeof(UILabel));
		UILabel l2101 = (UILabel)GameObject.Find("l2101u").GetComponent(typeof(UILabel));
		UILabel l2106 = (UILabel)GameObject.Find("l2106u").GetComponent(typeof(UILabel));

		// Upgrades are loaded for all five cars before any of their list, power or torque fields
		// are read below.
		u2106.LoadUpgrades();
		u2101.LoadUpgrades();
		u2107.LoadUpgrades();
		u2115.LoadUpgrades();
		uUaz.LoadUpgrades();

		l2106.text = u2106.list;
		l2101.text = u2101.list;
		l2107.text = u2107.list;
		l2115.text = u2115.list;
		lUaz.text = uUaz.list;

		// Weight and drive type are fixed text for each car; only power, torque and their rpm come
		// from the Upgradable. For example, powa 64 and powa_rpm 5600 give a first line of
		// POWER:64bhp/5600rpm. A language other than EN or RU leaves the stats labels with their
		// scene text.
		if (lang=="EN"){
			pow2101.text = "POWER:"+u2101.powa+"bhp/"+u2101.powa_rpm+"rpm\nTORQUE:"+u2101.moment+"NM/"+u2101.moment_rpm+"rpm\nWEIGHT:955kg\nDRIVE:RWD";
			pow2107.text = "POWER:"+u2107.powa+"bhp/"+u2107.powa_rpm+"rpm\nTORQUE:"+u2107.moment+"NM/"+u2107.moment_rpm+"rpm\nWEIGHT:1060kg\nDRIVE:RWD";
			pow2106.text = "POWER:"+u2106.powa+"bhp/"+u2106.powa_rpm+"rpm\nTORQUE:"+u2106.moment+"NM/"+u2106.moment_rpm+"rpm\nWEIGHT:1045kg\nDRIVE:RWD";
			powUaz.text = "POWER:"+uUaz.powa+"bhp/"+uUaz.powa_rpm+"rpm\nTORQUE:"+uUaz.moment+"NM/"+uUaz.moment_rpm+"rpm\nWEIGHT:2070kg\nDRIVE:AWD";
			pow2115.text = "POWER:"+u2115.powa+"bhp/"+u2115.powa_rpm+"rpm\nTORQUE:"+u2115.moment+"NM/"+u2115.moment_rpm+"rpm\nWEIGHT:1100kg\nDRIVE:FWD\nON-BOARD COMP";
		}
		// Same layout as the EN block, with Russian captions and units.
		if (lang=="RU"){
			pow2101.text = "МОЩЬ:"+u2101.powa+"л.с/"+u2101.powa_rpm+"об"+"\nМОМЕНТ:"+u2101.moment+"НМ/"+u2101.moment_rpm+"об"+"\nВЕС:955кг\nПРИВОД:ЗАДНИЙ";
			pow2107.text = "МОЩЬ:"+u2107.powa+"л.с/"+u2107.powa_rpm+"об"+"\nМОМЕНТ:"+u2107.moment+"НМ/"+u2107.moment_rpm+"об"+"\nВЕС:1060кг\nПРИВОД:ЗАДНИЙ";
			pow2106.text = "МОЩЬ:"+u2106.powa+"л.с/"+u2106.powa_rpm+"об"+"\nМОМЕНТ:"+u2106.moment+"НМ/"+u2106.moment_rpm+"об"+"\nВЕС:1045кг\nПРИВОД:ЗАДНИЙ";
			powUaz.text = "МОЩЬ:"+uUaz.powa+"л.с/"+uUaz.powa_rpm+"об"+"\nМОМЕНТ:"+uUaz.moment+"НМ/"+uUaz.moment_rpm+"об"+"\nВЕС:2070кг\nПРИВОД:ПОЛНЫЙ\nБОРТОВОЙ КОМПЬЮТЕР";
			pow2115.text = "МОЩЬ:"+u2115.powa+"л.с/"+u2115.powa_rpm+"об"+"\nМОМЕНТ:"+u2115.moment+"НМ/"+u2115.moment_rpm+"об"+"\nВЕС:1100кг\nПРИВОД:ПЕРЕДНИЙ\nБОРТОВОЙ КОМПЬЮТЕР";
		}
	}
	
}
