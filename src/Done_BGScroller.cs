/*
 * Moves the object along z from a fixed start, wrapping every tileSizeZ units so a tiled
 * background scrolls endlessly.
 */
using UnityEngine;
 
public class Done_BGScroller : MonoBehaviour
{
	public float scrollSpeed;
	public float tileSizeZ;

	private Vector3 startPosition;

	void Start ()
	{
		startPosition = new Vector3(0f, -10f, -20f);
	}

	void Update ()
	{
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.forward * newPosition;
	}
}
