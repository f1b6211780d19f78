/*
 * Launches an enemy like an asteroid, but speed scales faster with the wave: -5 - wave / 6, e.g.
 * -6 on wave 6.
 */
using UnityEngine;

public class MoverEnemy : MonoBehaviour
{
    private float speed = -5;
    private GameController gameController;

    void Start ()
	{
        GameObject controller = GameObject.FindWithTag("GameController");
        gameController = controller.GetComponent<GameController>();
        speed = speed - (gameController.wave / 6);
        Rigidbody rb = GetComponent<Rigidbody> ();
		rb.velocity = transform.forward * speed;
	}
}
