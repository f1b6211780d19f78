/*
 * Handles what happens when a hazard's trigger touches something. Boundary contacts are ignored.
 * An unshielded player makes both objects explode and removes the hazard. A player shot destroys
 * both the shot and the hazard, adds score, and may drop a bomb or a power-up. Start counts the
 * unlocked power flags read from the GameController, and that count bounds the random index into
 * GameController.unlockedPowers. loadStuff fills that array with the unlocked prefabs packed at
 * the front, in the same order: damage, projectiles, fire rate, shield, lives.
 */
using UnityEngine;

public class DestroyByContact : MonoBehaviour
{
    public GameObject explosion;              
    public GameObject playerExplosion;
    private GameObject controller;
    public GameObject bomb;
    public PlayerController pc;
    private GameController gameController;
    private int pwrNum;
    private int bombNum;
    public int powerValues;
    public int powerSelect;
    /// <summary>
    /// Points passed to GameController.AddScore for each hazard destroyed by a shot.
    /// </summary>
    private int score = 5;

    void Start ()
    {
        controller = GameObject.FindWithTag ("GameController");
        gameController = controller.GetComponent <GameController> ();

        //count the powers that are unlocked
        if (gameController.damageUnlocked == true)
        {
            // Each unlocked flag adds one on top of the inspector value; with a starting value of
            // zero this matches the count of filled slots at the front of unlockedPowers.
            powerValues = powerValues + 1;
        }
        if (gameController.projectilesUnlocked == true)
        {
            powerValues = powerValues + 1;
        }
        if (gameController.fireRateUnlocked == true)
        {
            powerValues = powerValues + 1;
        }
        if (gameController.shieldUnlocked == true)
        {
            powerValues = powerValues + 1;
        }
        if (gameController.livesUnlocked == true)
        {
            powerValues = powerValues + 1;
        }
    }
    void OnTriggerEnter(Collider other)
    {        
        if (other.tag == "Boundary")
        {
            return; 
        } 
        if (other.tag == "Player")
        {
            pc = other.GetComponent <PlayerController> ();
            // A shielded player passes through without either object being destroyed or exploding.
            if (pc.shieldActive == true)
            {
                return;
            }
            Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }

        if (other.tag == "Bolt" || other.tag == "Bolt Red")
        {
            // The integer Random.Range excludes its maximum, so bombNum is 0 to 4 and a bomb drops
            // on one hit in five.
            bombNum = Random.Range(0, 5);
            if(bombNum == 2)
            {
                Instantiate(bomb, transform.position, Quaternion.identity);
            }
            // Picks an index from 0 to powerValues - 1, e.g. with three unlocked powers one of
            // slots 0, 1 or 2.
            powerSelect = Random.Range(0, powerValues);
            if(gameController.unlockedPowers[powerSelect] == gameController.damagePwr)
            {
                // Values run 0 to 5, so the chosen power drops with a one in six chance; the first
                // four power types share this rule and spawn rotated 90 degrees about z.
                pwrNum = Random.Range(0, 6);
                if (pwrNum == 3)
                {
                    Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 90));
                }
            }
            else if (gameController.unlockedPowers[powerSelect] == gameController.projectilesPwr)
            {
                pwrNum = Random.Range(0, 6);
                if (pwrNum == 3)
                {
                    Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 90));
                }
            }
            else if (gameController.unlockedPowers[powerSelect] == gameController.fireRatePwr)
            {
                pwrNum = Random.Range(0, 6);
                if (pwrNum == 3)
                {
                    Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 90));
                }
            }
            else if (gameController.unlockedPowers[powerSelect] == gameController.shieldPwr)
            {
                pwrNum = Random.Range(0, 6);
                if (pwrNum == 3)
                {
                    Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 90));
                }
            }
            else if (gameController.unlockedPowers[powerSelect] == gameController.livesPwr)
            {
                // The extra-life drop is rarer and scales with livesLevel: out of 25 values, one
                // hits at level 1, two at level 2 and three at level 3 or above (4%, 8%, 12%); at
                // level 0 or below nothing drops.
                pwrNum = Random.Range(0, 25);
                if (gameController.livesLevel == 1)
                {
                    if (pwrNum == 5)
                    {
                        Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 0));
                    }
                }
                else if (gameController.livesLevel == 2)
                {
                    if (pwrNum == 5 || pwrNum == 6)
                    {
                        Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 0));
                    }
                }
                else if (gameController.livesLevel >= 3)
                {
                    if (pwrNum == 5 || pwrNum == 6 || pwrNum == 7)
                    {
                        Instantiate(gameController.unlockedPowers[powerSelect], gameObject.transform.position, Quaternion.Euler(0, 0, 0));
                    }
                }
            }
            Instantiate(explosion, transform.position, transform.rotation);
            // Destroy is deferred to the end of the frame, so AddScore below still runs on this
            // component.
            Destroy (other.gameObject);
            Destroy(gameObject);
            gameController.AddScore (score);
        }
    }
}
