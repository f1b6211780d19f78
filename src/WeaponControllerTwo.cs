/*
 * Fires two copies of shot per tick, one at each spawn point, starting after delay seconds and
 * repeating every fireRate seconds.
 */
using UnityEngine;

public class WeaponControllerTwo : MonoBehaviour {
	public GameObject shot;
	public Transform shotSpawn;
	public Transform shotSpawn2;
	public float fireRate;
	public float delay;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("Fire", delay, fireRate);
	}

	void Fire(){
		Instantiate (shot, shotSpawn.position, shotSpawn.rotation);
		Instantiate (shot, shotSpawn2.position, shotSpawn2.rotation);
	}
}
