/*
 * Handles a small asteroid's trigger contacts. It ignores the boundary and is removed by a player
 * without an active shield. When shot by either bolt kind, it rolls for a power-up drop, spawns an
 * explosion, removes both objects and adds 1 to the score. Start must run first: it caches the
 * GameController found by tag and counts the unlocked powers that bound the drop roll. Each drop
 * picks one entry of the controller's unlockedPowers array and then rolls a second, power-specific
 * chance, so at most one pickup appears per kill.
 */
using UnityEngine;

public class DestroyAsteroid : MonoBehaviour {
    public GameObject explosion;
    public GameObject controller;
    public GameObject bomb;
    public PlayerController pc;
    /// <summary>
    /// Cached in Start from the object tagged GameController; both bolt branches read its unlock
    /// flags, power prefabs, livesLevel and AddScore.
    /// </summary>
    GameController gameController;
    private int pwrNum;
    private int bombNum;
    /// <summary>
    /// Points passed to AddScore per kill; the medium and big asteroids use 2 and 3.
    /// </summary>
    private int score = 1;

    /// <summary>
    /// Upper bound for powerSelect, built in Start from the serialized value plus one per true
    /// unlock flag, so five unlocks on a 0 start give 5.
    /// </summary>
    public int powerValues;
    public int powerSelect;
    
    void Start () 
    {
        // If no object carries the GameController tag, FindWithTag returns null and the next line
        // throws.
        controller = GameObject.FindWithTag ("GameController");
        gameController = controller.GetComponent <GameController>();
        // The flags are read only once, so powers unlocked after this asteroid starts are not
        // counted by it.
        if(gameController.damageUnlocked == true)
        {
            powerValues++;
        }
        if(gameController.projectilesUnlocked == true)
        {
            powerValues++;
        }
        if(gameController.fireRateUnlocked == true)
        {
            powerValues++;
        }
        if(gameController.shieldUnlocked == true)
        {
            powerValues++;
        }
        if(gameController.livesUnlocked == true)
        {
            powerValues++;
        }
    }

    void OnTriggerEnter (Collider other)
    {
        // Touching the boundary volume neither removes nor scores the asteroid.
        if(other.tag == "Boundary")
        {
            return;
        }
        // With the player's shield up the asteroid is left alone; otherwise only the asteroid is
        // removed, with no explosion, drop or score.
        if(other.tag == "Player")
        {
            pc = other.GetComponent<PlayerController> ();
            if (pc.shieldActive)
            {
                
            }
            else
            {
                Destroy (gameObject);
            }
        }
        if(other.tag == "Bolt")
        {
            // Integer Random.Range excludes the upper bound, so three unlocked powers give 0, 1 or
            // 2; with powerValues 0, Range(0, 0) returns 0.
            powerSelect = Random.Range (0, powerValues);
            // The picked prefab is matched by reference against the controller's named power
            // prefabs to choose its drop chance; a prefab matching none of them drops nothing.
            if(gameController.unlockedPowers [powerSelect] == gameController.damagePwr)
            {
                // Range(0, 6) yields 0 to 5, so this power spawns one time in six, turned 90
                // degrees about z.
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }

            else if (gameController.unlockedPowers [powerSelect] == gameController.projectilesPwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }

            else if (gameController.unlockedPowers [powerSelect] == gameController.fireRatePwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }

            else if (gameController.unlockedPowers [powerSelect] == gameController.shieldPwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }
            else if (gameController.unlockedPowers [powerSelect] == gameController.livesPwr)
            {
                // Extra-life drops roll 0 to 24 and widen with livesLevel: 1 in 25 at level 1, 2
                // in 25 at level 2, 3 in 25 at level 3 or above, none below level 1. They spawn
                // unrotated.
                pwrNum = Random.Range (0, 25);
                if (gameController.livesLevel == 1)
                {
                    if (pwrNum == 5)
                    {
                        Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,0));
                    }
                }
                else if (gameController.livesLevel == 2)
                {
                    if (pwrNum == 5 || pwrNum == 6)
                    {
                        Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,0));
                    }
                }

                else if (gameController.livesLevel >= 3)
                {
                    if (pwrNum == 5 || pwrNum == 6 || pwrNum == 7)
                    {
                        Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,0));
                    }
                }

                else
                {
                }
                
            }
            else
            {
                
            }
            // Destroy is deferred to the end of the frame, so AddScore still runs after the
            // asteroid is marked for removal.
            Instantiate (explosion, transform.position, transform.rotation);
            Destroy (other.gameObject);
            Destroy (gameObject);
            gameController.AddScore(score);
        }
        else if(other.tag == "Bolt Red")
        {
            // Red bolts get the same drop and scoring as plain ones; only the removal of the bolt
            // differs.
            Destroy (other.gameObject);
            powerSelect = Random.Range (0, powerValues);
            if(gameController.unlockedPowers [powerSelect] == gameController.damagePwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }

            else if (gameController.unlockedPowers [powerSelect] == gameController.projectilesPwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }

            else if (gameController.unlockedPowers [powerSelect] == gameController.fireRatePwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }

            else if (gameController.unlockedPowers [powerSelect] == gameController.shieldPwr)
            {
                pwrNum = Random.Range (0, 6);
                if (pwrNum == 3)
                {
                    Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,90));
                }
                else
                {
                    
                }
            }
            else if (gameController.unlockedPowers [powerSelect] == gameController.livesPwr)
            {
                pwrNum = Random.Range (0, 25);
                if (gameController.livesLevel == 1)
                {
                    if (pwrNum == 5)
                    {
                        Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,0));
                    }
                }
                else if (gameController.livesLevel == 2)
                {
                    if (pwrNum == 5 || pwrNum == 6)
                    {
                        Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,0));
                    }
                }

                else if (gameController.livesLevel >= 3)
                {
                    if (pwrNum == 5 || pwrNum == 6 || pwrNum == 7)
                    {
                        Instantiate (gameController.unlockedPowers [powerSelect], transform.position, Quaternion.Euler(0,0,0));
                    }
                }

                else
                {
                }
                
            }
            else
            {
                
            }
            Instantiate (explosion, transform.position, transform.rotation);
            // Destroy above only takes effect at frame end; deactivating the bolt now keeps it
            // from triggering anything else this frame.
            other.gameObject.SetActive (false);
            Destroy (gameObject);
            gameController.AddScore(score);
        }
    }
}
