/*
 * Runs the round: it spawns ever-larger waves of hazards and keeps score, lives and the wave
 * number on the UI. It also loads upgrade levels from the SaveControl object into the values the
 * player and hazards read. On game over it moves the score into saved cash and waits for a restart
 * key. Other components find it by the GameController tag and call AddScore, CallRespawn and
 * UpdateLives. The gameOver flag set by GameOver stops the spawn loop and enables the restart
 * input.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{       
    public Vector3 spawnValues;
    public float spawnWait;
    public float startWait;
    public float waveWait;
    public int lives;
    public int cash; 
    public GameObject[] asteroids;
    public GameObject[] powers;
    public GameObject player;
    public GameObject deathBtns;
    public GameObject saveControl;
    public GameObject[] unlockedPowers;
    public GameObject damagePwr;
    public GameObject projectilesPwr;
    public GameObject fireRatePwr;
    public GameObject shieldPwr;
    public GameObject livesPwr;
    public int pwrAmount;
    public SaveControl sc;
    public PlayerController pc;
    public Transform spawnPoint;

    private int score;
    public int powerCounter;
    /// <summary>
    /// Hazards in the first wave; grows by 5 after each wave.
    /// </summary>
    private int hazardCount = 20;
    public Text scoreText;
    public Text gameOverText;
    public Text restartText;
    public Text livesText;
    public Text cashText;
    private bool gameOver;
    public float wave = 1.0f;

    //powers upgrades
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

    public int damage;
    public float fireRate; 

    void Start()
    {
        Debug.Log("Start");
        // The coroutine starts before spawnWait and the save data are set, but its first step
        // waits startWait, so those assignments land before any hazard spawns.
        StartCoroutine (SpawnWaves ());
        gameOverText.text = string.Empty;
        spawnWait = 0.5f;
        saveControl = GameObject.FindWithTag("SaveControl");
        // loadStuff reads sc, so this lookup must come first.
        sc = saveControl.GetComponent<SaveControl>();
        cash = sc.cash;
        cashText.text = string.Empty;
        loadStuff();
    }

    [RuntimeInitializeOnLoadMethod]
    void loadStuff()
    {
        Debug.Log("Load");
        // Rebuilds the unlock flags and levels from the save, derives damage and fireRate, and
        // packs unlocked power prefabs into the front of a fresh five-slot array; pwrAmount ends
        // as the count of filled slots and later slots stay null. damage = 2 + damageLevel / 3
        // with integer division, so level 5 gives 3; fireRate = 0.35 - fireRateLevel / 20, so
        // level 2 gives 0.25 seconds between shots.
        unlockedPowers = new GameObject[5];
        cash = sc.cash;
        pwrAmount = 0;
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

        //formula for increasing power up damage
        damage = 2 + (damageLevel / 3);
        //formula for faster firerate
        fireRate = 0.35f - ((fireRateLevel / 2.0f) / 5.0f / 2.0f);

        //put the powerups inside of an array [fill array with powers]
        if (damageUnlocked == true)
        {
            // This fixed order packs without gaps, e.g. with only projectiles and shield unlocked
            // they fill slots 0 and 1.
            unlockedPowers[pwrAmount] = damagePwr;
            pwrAmount++;
        }
        if (projectilesUnlocked == true)
        {
            unlockedPowers[pwrAmount] = projectilesPwr;
            pwrAmount++;
        }
        if (fireRateUnlocked == true)
        {
            unlockedPowers[pwrAmount] = fireRatePwr;
            pwrAmount++;
        }
        if (shieldUnlocked == true)
        {
            unlockedPowers[pwrAmount] = shieldPwr;
            pwrAmount++;
        }
        if (livesUnlocked == true)
        {
            unlockedPowers[pwrAmount] = livesPwr;
            pwrAmount++;
        }
    }

    void Awake()
    {
        // Awake runs before Start, so the lives count and its label are set before the round
        // begins.
        lives = 1;
        livesText.text = "Lives: " + lives;
    }

    void Update()
    {
        //if player loses and wants to restart game_____________________________________________
        if (gameOver == true)
        {
            gameOverText.text = "Game Over!";
            if (Input.GetKeyDown(KeyCode.R))
            {
                // Reloading the active scene by build index restarts the round with fresh objects;
                // the Jump button below does the same.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else if (Input.GetButtonDown ("Jump"))
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }

    IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true)
		{
			for (int i = 0; i < hazardCount; i++)
			{
				// Spawn x is uniform across plus or minus spawnValues.x; y and z are fixed.
				Vector3 spawnPosition = new Vector3 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
				Quaternion spawnRotation = Quaternion.identity;

                // Later waves widen the prefab pool; integer Random.Range excludes its maximum, so
                // waves 3-4 use indices 0-1, 5-6 use 0-2, 7-9 use 0-3 and wave 10 onward the whole
                // array.
                if (wave <= 2f)
                {
                    Instantiate(asteroids[0], spawnPosition, spawnRotation);
                }
                else if (wave <= 4f)
                {
                    Instantiate(asteroids[Random.Range(0, 2)], spawnPosition, spawnRotation);
                }
                else if (wave <= 6f)
                {
                    Instantiate(asteroids[Random.Range(0, 3)], spawnPosition, spawnRotation);
                }
                else if (wave < 10f)
                {
                    Instantiate(asteroids[Random.Range(0, 4)], spawnPosition, spawnRotation);
                }
                else if (wave >= 10f)
                {
                    Instantiate(asteroids[Random.Range(0, asteroids.Length)], spawnPosition, spawnRotation);
                }
				yield return new WaitForSeconds (spawnWait);
			}

			//speed up asteroid spawn rate every 5 waves
			if (wave % 5 == 0)
			{
				// Checked before wave is incremented, so the interval shrinks after waves 5, 10,
				// 15 and so on, by 0.1 seconds each time while above 0.1, e.g. 0.5 to 0.4 after
				// wave 5.
				if (spawnWait > 0.1f)
				{
					spawnWait = spawnWait - 0.1f;
				}
			}

            yield return new WaitForSeconds (waveWait);

			// The check follows the between-wave pause, so after a game over the current pause
			// finishes before the loop ends.
			if (gameOver)
			{
				break;
			}

			hazardCount = hazardCount + 5;
			wave += 1;

			// Refreshes the label so the new wave number shows.
			UpdateScore ();
		}            
    }

    public void AddScore (int newScore)
	{
		score = score + newScore; 
        // powerCounter cycles 0 to 5, returning to 0 on every sixth score.
        powerCounter = powerCounter + 1;

        if (powerCounter == 6)
        {
            powerCounter = 0;
        }

		UpdateScore ();
    }

    public void UpdateLives ()
	{
		livesText.text = "Lives: " + lives;
	}

	public void UpdateScore ()
	{
        scoreText.text = "Score: " + score + "\nWave: " + wave;
    }

    public void GameOver ()
	{
        // The round's score is added to cash and written back to SaveControl before Save, so the
        // shop sees the new total.
        cash = cash + score;
        sc.cash = cash;
        sc.Save();
        cashText.text = "Cash: " + cash;
        deathBtns.SetActive (true);
		gameOver = true;
    }

    public void CallRespawn()
    {
        // The player is hidden either way; with lives left it reappears after five seconds,
        // otherwise the game ends, so starting with 1 life allows one respawn.
        player.SetActive(false);
		if (lives > 0)
		{
			lives -= 1;
			UpdateLives ();
			// Runs on this controller; the player object was just deactivated, and Unity cannot
			// start coroutines on an inactive object.
			StartCoroutine (RespawnPlayer (5));
		}
		else 
		{
			GameOver ();
		}
    }

    IEnumerator RespawnPlayer(int wait)
    {
		yield return new WaitForSeconds (wait);
		player.transform.position = spawnPoint.position;
        player.SetActive(true);
        // Called after reactivation so the player's components can start the respawn shield.
        pc.RespawnSetup();
    }

    public void ManagePowers()
    {
    }

    public void ManageDamage()
    {
    }

    public void ManageProjectiles()
    {
    }

    public void ManageFireRate()
    {
    }

    public void ManageShield()
    {
    }

    public void ManageLives()
    {
    }
}
