/*
 * Sets a random spin once at start: a random axis with speed up to tumble radians per second.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
	public float tumble;
	private Rigidbody rb;

	void Start ()
	{
		rb = GetComponentInParent<Rigidbody>();
		rb.angularVelocity = Random.insideUnitSphere * tumble;
    }
}
