/*
 * Spawns an explosion at the player's position and removes this bomb when a player without an
 * active shield enters its trigger; while the shield is up the bomb stays and nothing happens.
 */
using UnityEngine;

public class BombScript : MonoBehaviour {
    public PlayerController pc;
    public GameObject playerExplosion;

    void OnTriggerEnter (Collider other)
    {
        if(other.tag == "Player")
        {
            pc = other.GetComponent<PlayerController> ();
            if (pc.shieldActive)
            {
                
            }
            else
            {
                Instantiate (playerExplosion, other.transform.position, other.transform.rotation);
                Destroy (gameObject);
            }
        }
    }
}
