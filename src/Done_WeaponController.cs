/*
 * Spawns shot at shotSpawn after delay seconds, then every fireRate seconds, playing the attached
 * AudioSource each time.
 */
using UnityEngine;

public class Done_WeaponController : MonoBehaviour
{
	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate;
	public float delay;
	
	void Start ()
	{
		InvokeRepeating ("Fire", delay, fireRate);
	}
		
	void Fire ()
	{
		Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
		GetComponent<AudioSource>().Play();
	}
}
