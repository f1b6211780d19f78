/*
 * Spawns shot at shotSpawn after delay seconds, then every fireRate seconds.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {
	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate;
	public float delay;

	// Use this for initialization
	void Start () {
		// Fire is found by its name string, so renaming the method stops the shooting.
		InvokeRepeating ("Fire", delay, fireRate);
	}

	void Fire(){
		Instantiate (shot, shotSpawn.position, shotSpawn.rotation);
	}
}
