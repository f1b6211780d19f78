/*
 * Spins the power-up about its local x axis at 90 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotatePwr : MonoBehaviour
{
    private Rigidbody rb;
    float rotateSpeed = 90;

	void Update ()
    {
        transform.Rotate(rotateSpeed * Time.deltaTime, 0, 0);
    }
}
