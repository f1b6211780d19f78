using UnityEngine;

/// <summary>
/// Destroys every object whose collider leaves this trigger, whatever its tag.
/// </summary>
public class DestroyByBoundary : MonoBehaviour {

    void OnTriggerExit (Collider other)
    {
        Destroy (other.gameObject);
    }
}
