using UnityEngine;

public class ShieldRotation : MonoBehaviour {

	float lockPos = 0;

	// Update is called once per frame
	void Update () {
		// Rewrites the rotation to zero every frame, so the shield stays unrotated even when its
		// parent turns.
		transform.rotation = Quaternion.Euler (lockPos, lockPos, lockPos);
	}
}
