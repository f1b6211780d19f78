using UnityEngine;

/// <summary>
/// Handles a medium asteroid with two hit points. Plain bolts remove one point each and red bolts
/// remove the controller's damage value. The hit that ends its health rolls for a power-up, spawns
/// an explosion, removes the asteroid and adds 2 to the score. Start must run first, caching the
/// GameController found by tag, counting the unlocked powers and copying damage. A player without
/// an active shield removes it with no reward; a shielded player and the boundary leave it
/// untouched.
/// </summary>
public class DestroyAsteroidMedium : MonoBehaviour {
    
    /// <summary>
    /// Hit points, 2 by default; the asteroid dies on the hit that ends them.
    /// </summary>
    public int health = 2;
    /// <summary>
    /// Copied from the controller in Start; later upgrades do not reach medium asteroids already in
    /// play.
    /// </summary>
    public int damage;
    public GameObject explosion;
    public GameObject controller;
    public GameObject bomb;
    public PlayerController pc;
    GameController gameController;
    private int pwrNum;
    private int bombNum;
    /// <summary>
    /// Points added per kill, between the small asteroid's 1 and the big one's 3.
    /// </summary>
    private int score = 2;
    /// <summary>
    /// Built in Start, one per unlocked power; it bounds powerSelect.
    /// </summary>
    public int powerValues;
    public int powerSelect;
    
    void Start () 
    {
        controller = GameObject.FindWithTag ("GameController");
        // Throws if no object carries the GameController tag, since FindWithTag then returns null.
        gameController = controller.GetComponent <GameController>();
        // The flags are read once here; powers unlocked later are not counted by this asteroid.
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
        // Boundary contact neither damages nor removes it.
        if(other.tag == "Boundary")
        {
            return;
        }
        // Contact without the shield removes the asteroid with no explosion, drop or score; with
        // the shield up it is left as is.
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
            // Plain bolts subtract 1 regardless of the damage upgrade, and every hit removes the
            // bolt.
            health = health - 1;
            Destroy (other.gameObject);
            // From 2, the second plain bolt brings health to 0 and kills.
            if(health == 0)
            {
                // Range(0, powerValues) excludes the top, so four unlocked powers give 0 to 3;
                // powerValues 0 gives 0.
                powerSelect = Random.Range (0, powerValues);
                // The chosen prefab is matched by reference against the controller's power fields;
                // an unmatched one drops nothing.
                if(gameController.unlockedPowers [powerSelect] == gameController.damagePwr)
                {
                    // Range(0, 6) gives 0 to 5 and only 3 spawns, so each of these four powers
                    // drops one time in six, rotated 90 degrees about z.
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
                    // Lives roll 0 to 24: level 1 accepts 5 only (1 in 25), level 2 adds 6 (2 in
                    // 25), level 3 or more adds 7 (3 in 25); lower levels never drop. The pickup
                    // spawns unrotated.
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
                
                // Explosion, removal and AddScore(2) all run in this frame; Destroy waits for
                // frame end, so AddScore still executes.
                Instantiate (explosion, transform.position, transform.rotation);
                Destroy (other.gameObject);
                Destroy (gameObject);
                gameController.AddScore(score);
            }
        }
        else if(other.tag == "Bolt Red")
        {
            // Example with damage 3: health 2 becomes -1, and -1 + 3 is 2, so one red bolt kills.
            // With damage 0 health never drops and red bolts cannot kill.
            health = health - damage;
            Destroy (other.gameObject);
            // Only the hit that takes health to zero or below kills, so a shot landing before the
            // destroy applies scores nothing more.
            if(health <= 0 && health + damage > 0)
            {
                // Same drop roll as the plain-bolt kill, with no split at this size.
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
                // Unlike the deferred Destroy above, deactivation is immediate, so the bolt stops
                // colliding this frame.
                other.gameObject.SetActive (false);
                Destroy (gameObject);
                gameController.AddScore(score);
            }
        }
    }
}
