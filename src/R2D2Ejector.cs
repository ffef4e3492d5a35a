/*
 * Scatters a copy of each chunks entry around this object at start, giving each copy a new
 * Rigidbody with a random upward velocity and spin, plus a sphere collider of radius 0.5.
 */
using UnityEngine;

public class R2D2Ejector : MonoBehaviour {

	public GameObject[] chunks;

	// Use this for initialization
	void Start () {
		foreach (GameObject g in chunks) {
			GameObject c = Instantiate( g ) as GameObject;
			c.transform.position = transform.position + new Vector3( Random.Range( -2.0f, 2.0f ), Random.Range( -1.0f, 1.0f ), Random.Range( -2.0f, 2.0f ) );
			c.AddComponent<Rigidbody>();
			c.rigidbody.velocity = new Vector3( Random.Range( -5.0f, 5.0f ), Random.Range( 5.0f, 25.0f ), Random.Range( -5.0f, 5.0f ) );
			c.rigidbody.angularVelocity = Random.insideUnitSphere * Random.Range( 50, 300 );
			c.rigidbody.useGravity = true;
			SphereCollider sphere = c.AddComponent<SphereCollider>();
			sphere.radius = 0.5f;
		}
	}
}
