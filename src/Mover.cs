/*
 * Gives the body a constant velocity of speed along its forward axis once, at start.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
	public float speed;

	void Start ()
	{
		Rigidbody rb = GetComponentInParent<Rigidbody> ();
		rb.velocity = transform.forward * speed;
    }
}
