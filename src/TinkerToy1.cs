/*
 * Spawns a random model or prefab every 0.2 seconds and drops it from 15 to 25 units up with a
 * random tilt and heading. Entries under Models are built from a separate collider mesh, which
 * becomes the parent and gets a convex MeshCollider with a bouncy material; the visible model is
 * attached to it at zero offset. Other entries are instantiated as they are.
 */
using UnityEngine;
using System.Collections;

public class TinkerToy1 : MonoBehaviour {
	string[] ModelAndPrefabNames = { 
		"Models/20141002_cog3/20141002_tinker_cog3_cut",
		"Models/20141002_pole4/20141002_tinker_pole4_cut",
		"Models/20141002_pole6/20141002_tinker_pole6_cut",
		"Models/20141002_pole8/20141002_tinker_pole8_cut",
		"Prefabs/CogCombo1" 
	};
	PhysicMaterial _Bounce1;
	/// <summary>
	/// Loads the physics material on first use and reuses it afterwards.
	/// </summary>
	PhysicMaterial Bounce1 { get {
		if (null == _Bounce1)
			_Bounce1 = Resources.Load<PhysicMaterial>( "PhysicMaterial/Bounce1" );
		return _Bounce1;
	} }

	GameObject CreateRandomlyFromModelOrPrefab( int n ) {
		string s = ModelAndPrefabNames[n];
		// we need different methods to create a simple model vs a prefab
		if (s.StartsWith( "Models" )) {
			GameObject collider = Instantiate( Resources.Load( s + "_collider" ) ) as GameObject;
			// The collider mesh's renderer is removed so that only the attached model is drawn.
			Destroy( collider.renderer );
			MeshCollider mcollider = collider.AddComponent<MeshCollider>();
			mcollider.convex = true;
			collider.collider.material = this.Bounce1;
			GameObject model = Instantiate( Resources.Load( s ) ) as GameObject;
			model.transform.parent = collider.transform;
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
			return collider;
		}
		GameObject prefab = Instantiate( Resources.Load( s ) ) as GameObject;
		return prefab;
	}
	GameObject CreateRandomSimpleModel() {
		int n = Random.Range( 0, ModelAndPrefabNames.Length );

		GameObject thing = CreateRandomlyFromModelOrPrefab( n );
		thing.AddComponent<OutOfBoundsDestroyer>();
		thing.transform.position = 
			Vector3.up * Random.Range( 15.0f, 25.0f ) +
			Vector3.right * Random.Range( -3.0f, 3.0f ) +
			Vector3.forward * Random.Range( -3.0f, 3.0f );
		thing.transform.localRotation =
			Quaternion.Euler(
				Random.Range( -45, 45 ),
				Random.Range( 0, 360 ),
				Random.Range( -45, 45 )
				);
		// Prefabs may already carry a Rigidbody, so one is added only when it is missing.
		if (null == thing.rigidbody)
			thing.AddComponent<Rigidbody>();
		return thing;
	}

	// Use this for initialization
	IEnumerator Start () {
		AUDIO.Purge();
		gameObject.AddComponent<Escape>();
		gameObject.AddComponent<ReloadScene>();
		while (true) {
			yield return new WaitForSeconds( 0.2f );
			CreateRandomSimpleModel();
		}
	}

}
