/*
 * Runs the upgrades screen. It pulls cash and five upgrade tracks from the SaveControl object,
 * lets the player buy levels, refreshes the labels, and pushes the values back to be saved. Start
 * must find the object tagged SaveControl before getLevels or saveLevels runs, since both use sc.
 * Purchases change only this object's copies, so nothing is written until saveLevels is called.
 * Each upgrade unlocks at level 1, then rises one level per purchase up to a cap, and each
 * purchase raises its price by one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesManagerScript : MonoBehaviour {
	public SaveControl sc;
	public GameObject saveControl;

	public Text cashText;

	public Text damageCostText;
	public Text projectilesCostText;
	public Text fireRrateCostText;
	public Text shieldCostText;
	public Text livesCostText;

	public Text damageText;
	public Text projectilesText;
	public Text fireRateText;
	public Text shieldText;
	public Text livesText;

	public int cash;

	public bool damageUnlocked;
	public bool projectilesUnlocked;
	public bool fireRateUnlocked;
	public bool shieldUnlocked;
	public bool livesUnlocked;

	public int damageLevel;
	public int projectilesLevel;
	public int fireRateLevel;
	public int shieldLevel;
	public int livesLevel;

	/// <summary>
	/// Defaults only until getLevels replaces them with the values held by SaveControl.
	/// </summary>
	public int damageCost = 10;
	public int projectilesCost = 20;
	public int fireRateCost = 30;
	public int shieldCost = 5;
	public int livesCost = 50;

	// Use this for initialization
	public void Start () {
		saveControl = GameObject.FindWithTag ("SaveControl");
		sc = saveControl.GetComponent<SaveControl> ();
	}

	/// <summary>
	/// Reloads the save file into SaveControl first, so when the file exists any values changed in
	/// memory but not saved are replaced by the file's values.
	/// </summary>
	public void getLevels() {

		sc.Load ();
		cash = sc.cash;
		cashText.text = "Cash: " + cash;

		damageUnlocked = sc.damageUnlocked;
		projectilesUnlocked = sc.projectilesUnlocked;
		fireRateUnlocked = sc.fireRateUnlocked;
		shieldUnlocked = sc.shiledUnlocked;
		livesUnlocked = sc.livesUnlocked;

		damageLevel = sc.damageLevel;
		projectilesLevel = sc.projectilesLevel;
		fireRateLevel = sc.fireRateLevel;
		shieldLevel = sc.shieldLevel;
		livesLevel = sc.livesLevel;

		damageCost = sc.damageCost;
		projectilesCost = sc.projectilesCost;
		fireRateCost = sc.fireRateCost;
		shieldCost = sc.shieldCost;
		livesCost = sc.livesCost;

		// Each cost label reads price, then current level; the update methods replace the price
		// with MAX once the level reaches its cap.
		damageCostText.text = "" + damageCost +" : "+ damageLevel;
		projectilesCostText.text = "" + projectilesCost +" : "+projectilesLevel;
		fireRrateCostText.text = "" + fireRateCost+" : "+fireRateLevel;
		shieldCostText.text = "" + shieldCost+" : "+shieldLevel;
		livesCostText.text = "" + livesCost+" : "+livesLevel;

		updateDamageText ();
		updateProjectilesText ();
		updateFireRateText ();
		updateShieldText ();
		updateLivesText ();
	}

	/// <summary>
	/// Copies the local values into SaveControl and writes them to disk at once.
	/// </summary>
	public void saveLevels() {
		sc.cash = cash;

		sc.damageUnlocked = damageUnlocked;
		sc.projectilesUnlocked = projectilesUnlocked;
		sc.fireRateUnlocked = fireRateUnlocked;
		sc.shiledUnlocked = shieldUnlocked;
		sc.livesUnlocked = livesUnlocked;

		sc.damageLevel = damageLevel;
		sc.projectilesLevel = projectilesLevel;
		sc.fireRateLevel = fireRateLevel;
		sc.shieldLevel = shieldLevel;
		sc.livesLevel = livesLevel;

		sc.damageCost = damageCost;
		sc.projectilesCost = projectilesCost;
		sc.fireRateCost = fireRateCost;
		sc.shieldCost = shieldCost;
		sc.livesCost = livesCost;

		sc.Save ();
	}

	/// <summary>
	/// Caps at level 3: the first purchase unlocks level 1, and later ones add a level while
	/// damageLevel is below 3. With 10 cash and a price of 10, the first purchase leaves 0 cash,
	/// level 1 and a price of 11. If cash is short or the cap is reached, nothing changes.
	/// </summary>
	public void upgradeDamage() {
		if (!damageUnlocked && cash >= damageCost) {
			damageUnlocked = true;
			damageLevel = 1;
			cash -= damageCost;
			damageCost++;
			updateDamageText ();
		} else if(damageUnlocked && cash >= damageCost && damageLevel < 3){
			cash -= damageCost;
			damageLevel++;
			damageCost++;
			updateDamageText ();
		}
	}

	/// <summary>
	/// Same pattern as upgradeDamage, with a cap of level 4.
	/// </summary>
	public void upgradeProjectiles() {
		if (!projectilesUnlocked && cash >= projectilesCost) {
			projectilesUnlocked = true;
			projectilesLevel = 1;
			cash -= projectilesCost;
			projectilesCost++;
			updateProjectilesText ();
		} else if(projectilesUnlocked && cash >= projectilesCost && projectilesLevel < 4){
			cash -= projectilesCost;
			projectilesLevel++;
			projectilesCost++;
			updateProjectilesText ();
		}
	}

	/// <summary>
	/// Same pattern as upgradeDamage, with a cap of level 4.
	/// </summary>
	public void upgradeFireRate() {
		if (!fireRateUnlocked && cash >= fireRateCost) {
			fireRateUnlocked = true;
			fireRateLevel = 1;
			cash -= fireRateCost;
			fireRateCost++;
			updateFireRateText ();
		} else if(fireRateUnlocked && cash >= fireRateCost && fireRateLevel < 4){
			cash -= fireRateCost;
			fireRateLevel++;
			fireRateCost++;
			updateFireRateText ();
		}
	}

	/// <summary>
	/// Same pattern as upgradeDamage, with a cap of level 5.
	/// </summary>
	public void upgradeShield() {
		if (!shieldUnlocked && cash >= shieldCost) {
			shieldUnlocked = true;
			shieldLevel = 1;
			cash -= shieldCost;
			shieldCost++;
			updateShieldText ();
		} else if(shieldUnlocked && cash >= shieldCost && shieldLevel < 5){
			cash -= shieldCost;
			shieldLevel++;
			shieldCost++;
			updateShieldText ();
		}
	}

	/// <summary>
	/// Same pattern as upgradeDamage, with a cap of level 4.
	/// </summary>
	public void upgradeLives() {
		if (!livesUnlocked && cash >= livesCost) {
			livesUnlocked = true;
			livesLevel = 1;
			cash -= livesCost;
			livesCost++;
			updateLivesText ();
		} else if(livesUnlocked && cash >= livesCost && livesLevel < 4){
			cash -= livesCost;
			livesLevel++;
			livesCost++;
			updateLivesText ();
		}
	}


	public void updateDamageText() {
		// Integer division makes boost 1 for levels 0 to 2 and 2 at level 3; duration is 8, 10, 12
		// and 14 for levels 0 to 3.
		int boost = 1 + damageLevel/3;
		int duration = 7 + (damageLevel*2+1);
		damageText.text = "Damage: " + damageLevel + "\nDuration: "+ duration +"\nDamage Boost: "+boost;
		// Both branches refresh the cash label because a purchase changes cash; only the cost
		// label differs at the cap.
		if (damageLevel < 3) {
			cashText.text = "Cash: " + cash;
			damageCostText.text = "" + damageCost + " : " + damageLevel;
		} else if (damageLevel >= 3) {
			cashText.text = "Cash: " + cash;
			damageCostText.text = "MAX : " + damageLevel;
		}
	}

	public void updateProjectilesText() {
		// Boost is 1 below level 3 and 2 at levels 3 and 4; duration runs 5, 8, 11, 14, 17 for
		// levels 0 to 4.
		int boost = 1 + projectilesLevel/3;
		int duration = 6 + (projectilesLevel*3-1);
		projectilesText.text = "Projectiles: " + projectilesLevel + "\nDuration: "+ duration +"\nProjectiles N: "+ boost;
		if (projectilesLevel < 4) {
			cashText.text = "Cash: " + cash;
			projectilesCostText.text = "" + projectilesCost+ " : " +projectilesLevel;
		} else if (projectilesLevel >= 4) {
			cashText.text = "Cash: " + cash;
			projectilesCostText.text = "MAX : " + projectilesLevel;
		}
	}

	public void updateFireRateText() {
		// Divides the level by 20 in total, so the boost falls by 0.05 per level, from 0.35 at
		// level 0 to 0.15 at level 4.
		float boost = 0.35f-fireRateLevel/2f/5f/2f;
		int duration = 5 + (fireRateLevel*2);
		fireRateText.text = "FireRate: " + fireRateLevel +"\nDuration: "+ duration +"\nBoost: "+boost;
		if (fireRateLevel < 4) {
			cashText.text = "Cash: " + cash;
			fireRrateCostText.text = "" + fireRateCost + " : " + fireRateLevel;
		} else if (fireRateLevel >= 4) {
			cashText.text = "Cash: " + cash;
			fireRrateCostText.text = "MAX : " + fireRateLevel;
		}
	}

	public void updateShieldText() {
		// Duration is three times the level plus 4: 4 at level 0, 19 at level 5.
		int duration = 3 + (shieldLevel*3+1);
		shieldText.text = "Shield: " + shieldLevel +"\nDuration: "+ duration;
		if (shieldLevel < 5) {
			cashText.text = "Cash: " + cash;
			shieldCostText.text = "" + shieldCost + " : " + shieldLevel;
		} else if (shieldLevel >= 5) {
			cashText.text = "Cash: " + cash;
			shieldCostText.text = "MAX : " + shieldLevel;
		}
	}

	public void updateLivesText() {
		// livesLevel/2 is integer division done before the conversion to float, so the rate moves
		// in whole steps: 1x at levels 0 and 1, 2x at 2 and 3, 3x at 4.
		float dropRate = 1 + livesLevel/2;
		livesText.text = "Lives: " + livesLevel +"\nDrop Rate: "+ dropRate + "x";
		if (livesLevel < 4) {
			cashText.text = "Cash: " + cash;
			livesCostText.text = "" + livesCost + " : " + livesLevel;
		} else if (livesLevel >= 4) {
			cashText.text = "Cash: " + cash;
			livesCostText.text = "MAX : " + livesLevel;
		}
	}
}
