/*
 * Sends an asteroid along its negative forward axis at a speed that grows with the wave: -5 - wave
 * / 8, e.g. -5.5 on wave 4.
 */
using UnityEngine;

public class MoverAsteroid : MonoBehaviour
{
	private float speed = -5;
    private GameController gameController;

	void Start ()
	{
        GameObject controller = GameObject.FindWithTag ("GameController");
        gameController = controller.GetComponent <GameController> ();
        speed = speed - (gameController.wave / 8);
        Rigidbody rb = GetComponentInParent<Rigidbody> ();
		rb.velocity = transform.forward * speed;
	}
}
