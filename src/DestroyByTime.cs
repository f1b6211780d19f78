/*
 * Removes its object a fixed lifetime in seconds after it starts, using Unity's delayed Destroy.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour 
{
	public float lifetime;

	void Start () 
	{
		Destroy (gameObject, lifetime);
    }        
}
