/*
 * Sets one constant forward velocity on the Rigidbody at start.
 */
using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;
    
	void Start ()
	{
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
}
