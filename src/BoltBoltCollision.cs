/*
 * Destroys both this object and any object tagged Bolt or Bolt Red that enters its trigger.
 */
using UnityEngine;

public class BoltBoltCollision : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bolt") || other.CompareTag("Bolt Red"))
        {
            Destroy(gameObject);
            Destroy(other.gameObject);
        }
    }
}
