/*
 * Destroys its object once it falls below y = -10.
 */
using UnityEngine;

public class OutOfBoundsDestroyer : MonoBehaviour {

	void Update () {
		if (transform.position.y < -10.0f) Destroy( gameObject );
	}
}
