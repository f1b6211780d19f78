/*
 * Gives the Rigidbody one random spin of at most tumble radians per second.
 */
using UnityEngine;

public class Done_RandomRotator : MonoBehaviour
{
	public float tumble;

	void Start ()
	{
		GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;
	}
}
