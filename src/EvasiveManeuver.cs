/*
 * Moves an enemy down the play area at a wave-scaled speed. A coroutine sets periodic sideways
 * dodges toward the centre, and FixedUpdate eases the velocity toward them, keeps the body inside
 * the boundary and banks it with its lateral speed.
 */
using UnityEngine;
using System.Collections;

public class EvasiveManeuver : MonoBehaviour
{
	public Boundary boundary;        
	public float smoothing;
	public float tilt;
	public Vector2 maneuverTime;
	public Vector2 maneuverWait;

	private float currentSpeed;
	private float targetManeuver;
	private float speed = -5;
	private Rigidbody rb;
    private GameController gameController;

    void Start ()
	{
        GameObject controller = GameObject.FindWithTag ("GameController");
        gameController = controller.GetComponent <GameController> ();
        // Base speed is -5 along z minus the wave number, e.g. wave 3 gives -8.
        speed = speed - gameController.wave;
        rb = GetComponent<Rigidbody>();
		StartCoroutine (Evade());
		currentSpeed = speed;
	}

	IEnumerator Evade()
	{
		yield return new WaitForSeconds (Random.Range(0.3f, 0.8f));
		while (true) 
		{
			// Negating the sign of x aims the dodge toward the centre line; Mathf.Sign returns 1
			// at x = 0, so a centred enemy veers to negative x.
			targetManeuver = Random.Range (1.25f, 5f) * -Mathf.Sign (transform.position.x);
			yield return new WaitForSeconds (Random.Range (maneuverTime.x, maneuverTime.y));
			targetManeuver = 0;
			yield return new WaitForSeconds (Random.Range (maneuverWait.x, maneuverWait.y));
		}
	}

	void FixedUpdate ()
	{        
		// Velocity.x changes by at most smoothing units per second, so dodges ease in and out
		// instead of snapping.
		float newManeuver = Mathf.MoveTowards (rb.velocity.x, targetManeuver, Time.deltaTime * smoothing);
		rb.velocity = new Vector3 (newManeuver, 0.0f, currentSpeed);
		rb.position = new Vector3
			(
				Mathf.Clamp(rb.position.x, boundary.xMin, boundary.xMax), 
				 0.0f, 
				Mathf.Clamp(rb.position.z, boundary.zMin, boundary.zMax)
			);
		rb.rotation = Quaternion.Euler (0.0f, 0.0f, rb.velocity.x * -tilt);
	}     
}
