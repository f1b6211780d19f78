/*
 * Serializable holder for x and z limits, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Done_Boundary 
{
	public float xMin, xMax, zMin, zMax;
}
