using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaterByNormalsOnly : MonoBehaviour {
	struct Phasor {
		public float theta;
		public float spin;
		public float tilt;
	};

	bool loading;

	/// <summary>
	/// First splits the mesh so no triangles share vertices, then animates the normals forever.
	/// </summary>
	IEnumerator Start () {
		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.mesh;
		// right. this is a simple (!) script whose job is to ensure we don't have sharing of vertices.
		// all triangles are self-contained within their mesh.
		List<Vector3> verts = new List<Vector3>();
		List<int> tris = new List<int>();
		loading = true;
		// Triangle i ends up owning vertices 3i to 3i+2. Yielding every 100 vertices spreads the
		// setup across frames while the loading label shows.
		for (int i = 0; i < mesh.triangles.Length; i++) {
			int n = verts.Count;
			verts.Add( mesh.vertices[mesh.triangles[i]] );
			tris.Add( n );
			if (0 == (n % 100)) yield return null;
		}
		loading = false;
		// Vertices are assigned first so the new triangle indices are in range.
		mesh.vertices = verts.ToArray();
		mesh.triangles = tris.ToArray();

		int numFaces = mesh.triangles.Length / 3;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		Vector3[] normals = new Vector3[mesh.vertices.Length];

		Phasor[] phasors = new Phasor[numFaces];

		while (true) { 
			for (int i = 0; i < phasors.Length; i++) {
				Phasor p = phasors[i];
				// Zero spin marks an unset phasor. Set spins are 40 to 200 degrees per second with
				// a random sign, so they are never zero.
				if (p.spin == 0.0f) {
					p.tilt = Random.Range( 10.0f, 25.0f );
					p.theta = Random.Range( 0.0f, 360.0f ); // around the Y axis
					p.spin = Random.Range( 40.0f, 200f ) * (Random.Range( 0, 2 ) * 2 - 1); // around the Y axis
				}
				p.theta += p.spin * Time.deltaTime;

				// Y is up in a Y-up coordinate scheme....

				// so.. tilt is around the X axis.
				// then we Y-rotate...
				Vector3 normal = Quaternion.Euler( 0.0f, p.theta, 0.0f ) * (Quaternion.Euler( p.tilt, 0.0f, 0.0f ) * Vector3.up);
				// One flat normal per face. This depends on the unshared vertex layout built
				// above.
				normals[i * 3 + 0] = normal; // store the rotated vector
				normals[i * 3 + 1] = normal;
				normals[i * 3 + 2] = normal;
				phasors[i] = p;
			}

			mesh.normals = normals;
			yield return null;
		}
	}

	void OnGUI () {
		if (loading) {
			GUI.color = Color.black;
			GUI.Label( new Rect( Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.6f, Screen.height * 0.1f ), "Setting up water ...", OurStyles.LABELCJ( 25 ) );
		}
	}
}
