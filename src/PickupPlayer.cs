/*
 * Applies power-up pickups to the player. Timed effects flip flags or values on the
 * PlayerController, and a coroutine per effect reverts them after a duration. A shield pickup is
 * only stored until the player triggers it, and a life pickup goes straight to the
 * GameController's lives. Each timed effect keeps an active flag plus its coroutine handle, so a
 * repeat pickup can stop the running timer and start a full one. Durations come from the upgrade
 * levels in SaveControl. StopRoutines, called on respawn, cancels the timed effects and drops a
 * stored shield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickupPlayer : MonoBehaviour
{
    private PlayerController pc;
    public Coroutine PwrSizeTimeRef;
    public Coroutine PwrFireRateTimeRef;
    public Coroutine PwrShieldRef;
    public Coroutine PwrMultiShotRef;
    public Coroutine pwrDamageRef;
    public bool pwrSizeActive;
    public bool pwrFireRateActive;
    public bool pwrShieldActive;
    public bool pwrMultiShotActive;
    public bool shieldPicked;
    public bool pwrDamageActive;
    public GameObject controller;
    private GameController gameController;
    public int damageDuration;
    public int projectilesDuration;
    public int fireRateDuration;
    public int shieldDuration;
    public Image shieldImage;
    public GameObject saveControl;
    public SaveControl sc;

    [RuntimeInitializeOnLoadMethod]
    void Start()
    { 
        pc = GetComponent<PlayerController>();
        controller = GameObject.FindWithTag("GameController");
        gameController = controller.GetComponent<GameController>();
        saveControl = GameObject.FindWithTag("SaveControl");
        sc = saveControl.GetComponent<SaveControl>();
        // Durations in seconds grow with the saved levels: damage 8 + 2 per level, projectiles 5 +
        // 3, fire rate 5 + 2, shield 4 + 3; e.g. damageLevel 2 gives 7 + 5 = 12.
        damageDuration = 7 + (sc.damageLevel * 2 + 1);
        projectilesDuration = 6 + (sc.projectilesLevel * 3 - 1);
        fireRateDuration = 5 + (sc.fireRateLevel * 2);
        shieldDuration = 3 + (sc.shieldLevel * 3 + 1);
    }
	
	//pick up item
	void OnTriggerEnter(Collider other)
	{
        if (other.tag == "PwrSize")
        {
            Destroy(other.gameObject);
            // A first pickup starts the timer; a repeat stops the saved handle and starts a fresh
            // one, so the effect lasts a full period from the latest pickup rather than stacking.
            if (pwrSizeActive == false)
            {
                PwrSizeTimeRef = StartCoroutine(PwrSizeTime());
                pwrSizeActive = true;
            }
            else if (pwrSizeActive == true)
            {
                StopCoroutine(PwrSizeTimeRef);
                PwrSizeTimeRef = StartCoroutine(PwrSizeTime());
            }
        }
        else if (other.tag == "PwrFireRate")
        {
            Destroy(other.gameObject);
            if (pwrFireRateActive == false)
            {
                PwrFireRateTimeRef = StartCoroutine(pwrFireRateTime());
                pwrFireRateActive = true;
            }
            else if (pwrFireRateActive == true)
            {
                StopCoroutine(PwrFireRateTimeRef);
                PwrFireRateTimeRef = StartCoroutine(pwrFireRateTime());
            }
        }
        else if (other.tag == "PwrShield")
        {
            // Only one shield can be held; while one is, the pickup is left in place.
            if (shieldPicked == true)
            {
                return;
            }
            else if (shieldPicked == false)
            {
                Destroy(other.gameObject);
                // A green icon marks a held shield; PlayerController turns it white when it is
                // used.
                shieldImage.GetComponent<Image>().color = Color.green;
                shieldPicked = true;
            }
        }
        else if (other.tag == "PwrMultiShot")
        {
            Destroy(other.gameObject);
            if (pwrMultiShotActive == false)
            {
                PwrMultiShotRef = StartCoroutine(pwrMultiShot());
                pwrMultiShotActive = true;
            }
            else if (pwrMultiShotActive == true)
            {
                StopCoroutine(PwrMultiShotRef);
                PwrMultiShotRef = StartCoroutine(pwrMultiShot());
            }
        }
        else if (other.tag == "PwrDamage")
        {
            Destroy(other.gameObject);
            if (pwrDamageActive == false)
            {
                pwrDamageRef = StartCoroutine(PwrDamageTime());
                pwrDamageActive = true;
            }
            else if (pwrDamageActive == true)
            {
                StopCoroutine(pwrDamageRef);
                pwrDamageRef = StartCoroutine(PwrDamageTime());
            }
        }
        else if (other.CompareTag ("PwrLife"))
        {
            Destroy (other.gameObject);
            // Lives go to the controller's counter, the one CallRespawn spends.
            gameController.lives++;
            gameController.UpdateLives();
        }
    }

	//activate the shield or restart its timer
	public void StartShield ()
	{
        // Activation restarts the timer the same way as the pickups, so a call during an active
        // shield resets it to a full duration.
        if (pwrShieldActive == false)
        {
            PwrShieldRef = StartCoroutine(pwrShieldTime());
            pwrShieldActive = true;
        }
        else if (pwrShieldActive == true)
        {
            StopCoroutine(PwrShieldRef);
            PwrShieldRef = StartCoroutine(pwrShieldTime());
        }
	}

	//count down for increasing size pwrup
	public IEnumerator PwrSizeTime ()
	{
		pc.sizeActive = true;
		// Size lasts a fixed 30 seconds, not an upgrade-based duration.
		yield return new WaitForSeconds (30);
		pc.sizeActive = false;
        pwrSizeActive = false;
    }

	//count down for fireRate
	public IEnumerator pwrFireRateTime ()
	{        
		// Uses the upgrade-derived interval from GameController, then restores 0.35, the default
		// PlayerController.Start sets.
		pc.fireRate = gameController.fireRate;
		yield return new WaitForSeconds (fireRateDuration);
		pc.fireRate = 0.35f;
        pwrFireRateActive = false;
    }

	//count down for shield
	public IEnumerator pwrShieldTime ()
	{
		pc.shield.SetActive(true);
		// shieldActive is the flag PlayerController and DestroyByContact check to ignore hits.
		pc.shieldActive = true;
		yield return new WaitForSeconds (shieldDuration);
		pc.shieldActive = false;
        pwrShieldActive = false;
        pc.shield.SetActive(false);
	}

	//count down for multishot
	public IEnumerator pwrMultiShot ()
	{
		pc.multiShot = true;
		yield return new WaitForSeconds (projectilesDuration);
		pc.multiShot = false;
        pwrMultiShotActive = false;
    }

	//count down for damage
	public IEnumerator PwrDamageTime ()
	{
		pc.damageActive = true;
		yield return new WaitForSeconds (damageDuration);
		pc.damageActive = false;
        pwrDamageActive = false;
    }

	//If the player gets hit, stop routines affecting powerups
	public void StopRoutines ()
	{
        // Only the non-shield timers are stopped, so a shield started just before this call in
        // RespawnSetup keeps running.
        if(pwrSizeActive == true)
        {
            StopCoroutine(PwrSizeTimeRef);
            pwrSizeActive = false;
            pc.sizeActive = false;
            pwrSizeActive = false;
        }
        if(pwrFireRateActive == true)
        {
            StopCoroutine(PwrFireRateTimeRef);
            pwrFireRateActive = false;
            pc.fireRate = 0.35f;
            pwrFireRateActive = false;
        }
        if(pwrMultiShotActive == true)
        {
            StopCoroutine(PwrMultiShotRef);
            pwrMultiShotActive = false;
            pc.multiShot = false;
        }
        if(pwrDamageActive == true)
        {
            StopCoroutine(pwrDamageRef);
            pwrDamageActive = false;
            pc.damageActive = false;
            pwrDamageActive = false;
        }
        if(shieldPicked == true)
        {
            // A held but unused shield is lost, and its icon is reset to white.
            shieldImage.GetComponent<Image>().color = Color.white;
            shieldPicked = false;
        }
    }
}
