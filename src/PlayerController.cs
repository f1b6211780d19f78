/*
 * Moves and fires the player ship. FixedUpdate turns axis input into clamped velocity with a bank.
 * Update fires automatically every fireRate seconds, with a shot prefab and pattern chosen from
 * flags set by PickupPlayer, and triggers a stored shield with the Shield button. Contact with an
 * enemy or enemy bolt while unshielded spawns an explosion and hands the death to
 * GameController.CallRespawn, which later calls RespawnSetup.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Boundary 
{
	/// <summary>
	/// Limits on x and z used to clamp positions; serializable so they can be set in the inspector.
	/// </summary>
	public float xMin, xMax, zMin, zMax;
}

public class PlayerController : MonoBehaviour
{
	public float speed;
	public float tilt;
	public Boundary boundary;

	public GameObject shotInst;
	public GameObject shot;
	public GameObject shotBig;
	public GameObject shield;
	public GameObject shotRed;
	public GameObject shotBigRed;
	public GameObject player;
	public Transform spawnPoint;
	public GameObject playerExplosion;
	public Transform shotSpawn;
	public float fireRate;
	private float nextFire;
	public PickupPlayer pickpl;
    public GameController gameController;
    public Transform shotSpawnLeft2;
    public Transform shotSpawnRight2;
    public Transform shotSpawnLeft1;
    public Transform shotSpawnRight1;
    public float pwrTimerSize;
    public int lives;
    public int damage;
    public bool shieldActive;
    public bool multiShot;
    public bool damageActive;
    public bool sizeActive;
    public bool autoFire;
    public Image shieldImage;

    void Start ()
	{
        GameObject controller = GameObject.FindWithTag("GameController");
        gameController = controller.GetComponent<GameController>();
        pickpl = GetComponent <PickupPlayer>();
		shotInst = shot;
		// 0.35 seconds between shots is the base that the fire rate power-up restores.
		fireRate = 0.35f;
		shield.SetActive (false);
		shieldActive = false;
		multiShot = false;
		damageActive = false;
		sizeActive = false;
		autoFire = false;
        lives = 1;
    }
		
	void Update ()
	{
		//pick the shot for the active power-ups
		if (damageActive == true) 
		{			
			if (sizeActive == true) 
			{
				shotInst = shotBigRed;
			}
			else if (sizeActive == false) 
			{
				shotInst = shotRed;
			}
		} 
		else if (damageActive == false) 
		{
			if (sizeActive == true) 
			{
				shotInst = shotBig;
			}
			else if (sizeActive == false) 
			{
				shotInst = shot;
			}
		}

		//fire automatically at the fire rate
		if (Time.time > nextFire)
		{
			// Scheduling from the current time gives one volley per fireRate, e.g. about 2.9 per
			// second at 0.35.
			nextFire = Time.time + fireRate;

			if (multiShot == false) 
			{
				Instantiate (shotInst, shotSpawn.position, shotSpawn.rotation);
			}
			else if (multiShot == true) 
			{			
                // Multi-shot fires two shots from the inner side spawns up to projectilesLevel 2,
                // and from level 3 a centre shot plus two from the outer spawns.
                if(gameController.projectilesLevel <= 2)
                {
                    Instantiate(shotInst, shotSpawnLeft1.position, shotSpawnLeft1.rotation);
                    Instantiate(shotInst, shotSpawnRight1.position, shotSpawnRight1.rotation);
                }
                else if (gameController.projectilesLevel >= 3)
                {
                    Instantiate(shotInst, shotSpawn.position, shotSpawn.rotation);
                    Instantiate(shotInst, shotSpawnLeft2.position, shotSpawnLeft2.rotation);
                    Instantiate(shotInst, shotSpawnRight2.position, shotSpawnRight2.rotation);
                }
			}
		}

		// Only a held shield with none already running can be used; the held flag and green icon
		// are cleared as it starts.
		if (Input.GetButtonDown("Shield") && pickpl.shieldPicked == true && pickpl.pwrShieldActive == false)
		{
			pickpl.StartShield ();
			shieldImage.GetComponent<Image>().color = Color.white;
			pickpl.shieldPicked = false;
        }


    }

	void FixedUpdate ()
	{ 
		float moveHorizontal = Input.GetAxis ("Horizontal");
		float moveVertical = Input.GetAxis ("Vertical");

		Vector3 movement = new Vector3 (moveHorizontal, 0.0f, moveVertical);

		Rigidbody rb = GetComponentInParent<Rigidbody>();
		// Velocity is set directly from input each step, so the ship stops when the axes return to
		// zero.
		rb.velocity = movement * speed;
		rb.position = new Vector3 
			(
				Mathf.Clamp(rb.position.x, boundary.xMin, boundary.xMax), 
				0.0f, 
				Mathf.Clamp (rb.position.z, boundary.zMin, boundary.zMax)
			);
		// Roll is proportional to sideways speed and opposite in sign scaled by tilt.
		rb.rotation = Quaternion.Euler (0.0f, 0.0f, rb.velocity.x * -tilt);
	}

	//take damage by hitting enemy
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Enemy" || other.tag == "BoltEnemy") 
		{
			if (shieldActive == false) 
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);
                // CallRespawn deactivates this object, so no further triggers arrive until
                // respawn.
                gameController.CallRespawn();

            }
		}
	}

	//set up for respawning
	public void RespawnSetup ()
	{
        // Grants a shield for shieldDuration seconds after respawn, then clears the leftover timed
        // effects and any held shield.
        pickpl.StartShield ();
        pickpl.StopRoutines ();
    }
}
