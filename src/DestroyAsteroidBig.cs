using UnityEngine;

/// <summary>
/// Runs the big asteroid's trigger logic. It has three hit points; plain bolts remove one point
/// each, and red bolts remove the controller's damage value. On a plain-bolt kill it may split,
/// spawning a small asteroid one time in three. Any kill that does not split rolls for a power-up
/// drop as the small asteroid does. Every kill then spawns an explosion, removes the asteroid and
/// adds 3 to the score. Start must run before any hit, since it caches the GameController, counts
/// unlocked powers and copies damage.
/// </summary>
public class DestroyAsteroidBig : MonoBehaviour {
    
    /// <summary>
    /// Remaining hit points, 3 unless the prefab sets otherwise; the value carries over between
    /// hits until the asteroid is destroyed.
    /// </summary>
    public int health = 3;
    /// <summary>
    /// Red-bolt damage copied once in Start, so a later change on the controller does not reach big
    /// asteroids already in play.
    /// </summary>
    public int damage;
    public GameObject explosion;
    public GameObject controller;
    public GameObject bomb;
    public GameObject asteroidSmall;
    public PlayerController pc;
    GameController gameController;
    private int pwrNum;
    private int bombNum;
    /// <summary>
    /// Points added per kill.
    /// </summary>
    private int score = 3;
    /// <summary>
    /// Split roll result; only the value 1 spawns a small asteroid.
    /// </summary>
    private int spawnSmall;
    /// <summary>
    /// Count of unlocked powers built in Start; it is the exclusive upper bound of the powerSelect
    /// roll.
    /// </summary>
    public int powerValues;
    public int powerSelect;
    
    void Start () 
    {
        controller = GameObject.FindWithTag ("GameController");
        // If no object has the GameController tag, controller is null and this line throws,
        // leaving damage and powerValues unset.
        gameController = controller.GetComponent <GameController>();
        // One slot per unlocked power: five unlocks make powerValues 5, so powerSelect ranges 0 to
        // 4.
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
        damage = gameController.damage;
    }

    void OnTriggerEnter (Collider other)
    {
        // Boundary contact is ignored, so the asteroid keeps its health.
        if(other.tag == "Boundary")
        {
            return;
        }
        // A shielded player leaves the asteroid intact; an unshielded one removes it without
        // explosion, drop or score, whatever health remains.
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
            // Plain bolts always subtract 1, regardless of the damage upgrade, and the bolt is
            // removed on every hit, not only the killing one.
            health = health - 1;
            Destroy (other.gameObject);
            // From 3, the third plain bolt brings health to 0 and kills.
            if(health == 0)
            {
                // Range(0, 3) yields 0, 1 or 2, so one plain-bolt kill in three spawns a small
                // asteroid and skips the power roll; the other two roll for a drop.
                spawnSmall = Random.Range (0, 3);
                if(spawnSmall == 1)
                {
                    Instantiate (asteroidSmall, transform.position, Quaternion.Euler (0, 0, 0));
                }
                else
                {
                    // Picks one unlocked power prefab uniformly; with powerValues 0, Range(0, 0)
                    // returns 0.
                    powerSelect = Random.Range (0, powerValues);
                    // Matched by reference against the controller's power fields; an unmatched
                    // prefab drops nothing.
                    if(gameController.unlockedPowers [powerSelect] == gameController.damagePwr)
                    {
                        // Non-life powers spawn when the 0-to-5 roll is 3, one kill in six, turned
                        // 90 degrees about z.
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
                        // Extra lives roll 0 to 24; livesLevel 1, 2, or 3 and above accept one,
                        // two or three values, giving 1, 2 or 3 in 25. Levels below 1 never drop.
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
                }
                
                // Destroy is deferred to frame end, so AddScore still runs after it.
                Instantiate (explosion, transform.position, transform.rotation);
                Destroy (other.gameObject);
                Destroy (gameObject);
                gameController.AddScore(score);
            }
        }
        else if(other.tag == "Bolt Red")
        {
            // Example with damage 2: health 3 becomes 1, then -1, so the second red bolt kills.
            // With damage 0 health never falls, so red bolts cannot kill.
            health = health - damage;
            Destroy (other.gameObject);
            // Only the hit that takes health to zero or below kills, so a shot landing before the
            // destroy applies scores nothing more.
            if(health <= 0 && health + damage > 0)
            {
                // Red-bolt kills never split; they go straight to the power roll.
                powerSelect = Random.Range (0, powerValues);
                // Same reference match and chances as the plain-bolt kill: one in six for these
                // powers, 1 to 3 in 25 for lives by level.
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
                // Deactivation is immediate, unlike Destroy, so the bolt cannot trigger another
                // hit before the frame ends.
                other.gameObject.SetActive (false);
                Destroy (gameObject);
                gameController.AddScore(score);
            }
        }
    }
}
