/*
 * Keeps the player's cash and upgrade state in one object that survives scene loads, and writes it
 * to or reads it from a JSON file in the persistent data folder. Awake keeps only the first
 * instance in the static sc. Start then resets every value to its default, so Load must run after
 * Start or the reset will overwrite the loaded values. Save copies the fields into PlayerData
 * before serializing, and Load copies them back.
 */
using System.IO;
using UnityEngine;

public class SaveControl : MonoBehaviour {
	/// <summary>
	/// Shared instance, set by the first Awake; later copies destroy their own objects.
	/// </summary>
	public static SaveControl sc;
	public GameObject menuManager;
	public MenuManagerScript menuScript;

	public int cash;

	public bool damageUnlocked;
	public bool projectilesUnlocked;
	public bool fireRateUnlocked;
	public bool shiledUnlocked;
	public bool livesUnlocked;

	public int damageLevel;
	public int projectilesLevel;
	public int fireRateLevel;
	public int shieldLevel;
	public int livesLevel;

	public int damageCost;
	public int projectilesCost;
	public int fireRateCost;
	public int shieldCost;
	public int livesCost;

	// Use this for initialization
	void Start() {
		menuManager = GameObject.FindWithTag("MenuManager");
		menuScript = menuManager.GetComponent<MenuManagerScript>();

		cash = 0;

		damageUnlocked = false;
		projectilesUnlocked = false;
		fireRateUnlocked = false;
		shiledUnlocked = false;
		livesUnlocked = false;

		damageLevel = 0;
		projectilesLevel = 0;
		fireRateLevel = 0;
		shieldLevel = 0;
		livesLevel = 0;

		// Prices for each upgrade's first purchase; UpgradesManagerScript raises a price by one
		// after every purchase.
		damageCost = 10;
		projectilesCost = 20;
		fireRateCost = 30;
		shieldCost = 5;
		livesCost = 50;
	}
	
	void Awake () {
		// The first instance is kept across scenes; any other instance, such as one placed in a
		// reloaded scene, removes its own object.
		if (sc == null) {
			DontDestroyOnLoad (gameObject);
			sc = this;
		} else if(sc != this) {
			Destroy (gameObject);
		}
	}

	public void Save() {
		PlayerData data = new PlayerData ();

		data.cash = cash;

		data.damageUnlocked = damageUnlocked;
		data.projectilesUnlocked = projectilesUnlocked;
		data.fireRateUnlocked = fireRateUnlocked;
		data.shiledUnlocked = shiledUnlocked;
		data.livesUnlocked = livesUnlocked;

		data.damageLevel = damageLevel;
		data.projectilesLevel = projectilesLevel;
		data.fireRateLevel = fireRateLevel;
		data.shieldLevel = shieldLevel;
		data.livesLevel = livesLevel;

		data.damageCost = damageCost;
		data.projectilesCost = projectilesCost;
		data.fireRateCost = fireRateCost;
		data.shieldCost = shieldCost;
		data.livesCost = livesCost;

		// Overwrites playerInfo.dat with the whole state as JSON. PlayerData field names become
		// the JSON keys, so a renamed field reads back as its default from older saves.
		File.WriteAllText (Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson (data));
	}


	public void Load() {

		// Without a save file nothing changes, and the defaults set in Start remain.
		if (File.Exists (Application.persistentDataPath + "/playerInfo.dat")) {
			PlayerData data = JsonUtility.FromJson<PlayerData> (File.ReadAllText (Application.persistentDataPath + "/playerInfo.dat"));
			// Stops without touching any field if deserialization yields no object.
			if (data == null) {
				return;
			}

			cash = data.cash;
			damageUnlocked = data.damageUnlocked;
			projectilesUnlocked = data.projectilesUnlocked;
			fireRateUnlocked = data.fireRateUnlocked;
			shiledUnlocked = data.shiledUnlocked;
			livesUnlocked = data.livesUnlocked;

			damageLevel = data.damageLevel;
			projectilesLevel = data.projectilesLevel;
			fireRateLevel = data.fireRateLevel;
			shieldLevel = data.shieldLevel;
			livesLevel = data.livesLevel;

			damageCost = data.damageCost;
			projectilesCost = data.projectilesCost;
			fireRateCost = data.fireRateCost;
			shieldCost = data.shieldCost;
			livesCost = data.livesCost;
		}

	}
}

/// <summary>
/// Serializable copy of SaveControl's saved fields, used as the JSON shape of the save file.
/// </summary>
[System.Serializable]
class PlayerData {
	public int cash;

	public bool damageUnlocked;
	public bool projectilesUnlocked;
	public bool fireRateUnlocked;
	public bool shiledUnlocked;
	public bool livesUnlocked;

	public int damageLevel;
	public int projectilesLevel;
	public int fireRateLevel;
	public int shieldLevel;
	public int livesLevel;

	public int damageCost;
	public int projectilesCost;
	public int fireRateCost;
	public int shieldCost;
	public int livesCost;
}
