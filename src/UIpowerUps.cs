/*
 * Shows the boost and shield counts from character_equipment on two labels and spawns a purchase
 * effect beside the label that changed. Start fills both labels and caches the effect positions.
 * UpdateBoost and UpdateShield each refresh one label and spawn buyFxBar there.
 */
using UnityEngine;

public class UIpowerUps : MonoBehaviour {

	public UILabel boostLabel;
	public UILabel shieldLabel;
	public ParticleSystem buyFxBar;
	Vector3 fxBoostPos;
	Vector3 fxShieldPos;

	void Start () {
		UpdatePowerUps();

		// The spawn points are the label positions shifted 0.5 on z. They are cached once in
		// Start, so a label moved later still gets its effect at the old spot.
		fxBoostPos =  new Vector3(boostLabel.transform.position.x, boostLabel.transform.position.y, boostLabel.transform.position.z - 0.5f);
		fxShieldPos =  new Vector3(shieldLabel.transform.position.x, shieldLabel.transform.position.y, shieldLabel.transform.position.z - 0.5f);		
	}

	public void UpdatePowerUps () {
		boostLabel.text = character_equipment.Boosts.ToString();
		shieldLabel.text = character_equipment.Shields.ToString();
	}
	
	public void UpdateBoost () {
		boostLabel.text = character_equipment.Boosts.ToString();
		if (buyFxBar != null) Instantiate (buyFxBar, fxBoostPos, Quaternion.identity);
	}
	
	public void UpdateShield () {
		shieldLabel.text = character_equipment.Shields.ToString();
		if (buyFxBar != null) Instantiate (buyFxBar, fxShieldPos, Quaternion.identity);
	}
}
