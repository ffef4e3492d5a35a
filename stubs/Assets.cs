// Stand-in for the Unity engine: meshes, renderers, sounds and the Resources folder. There is no renderer and no sound device.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public int[] triangles = new int[0];

		// no bounds are kept
		public void RecalculateBounds () { }

		public void RecalculateNormals () {
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 a = vertices[triangles[i]];
				Vector3 n = Vector3.Cross( vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a );
				for (int k = i; k < i + 3; k++) normals[triangles[k]] = normals[triangles[k]] + n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1.0f, pitch = 1.0f;
		public bool loop;

		public void Play () { }

		public void PlayOneShot ( AudioClip clip, float volume ) {
			Debug.Log( string.Format( "audio {0} {1}", clip.name, volume ) );
		}
	}

	public static class Resources {

		// reads Resources/PATH.* beside the program; null when there is none
		public static Object Load ( string path ) {
			string dir = Path.Combine( AppContext.BaseDirectory, "Resources", Path.GetDirectoryName( path ) );
			string file = Directory.Exists( dir ) ? Directory.GetFiles( dir, Path.GetFileName( path ) + ".*" ).FirstOrDefault() : null;
			if (null == file) return null;
			Object asset;
			switch (Path.GetExtension( file )) {
			case ".png": asset = new Texture2D(); break;
			case ".wav": asset = new AudioClip(); break;
			case ".physicMaterial": asset = new PhysicMaterial(); break;
			default: asset = Prefab( file ); break;
			}
			asset.name = Path.GetFileName( path );
			return asset;
		}

		public static T Load<T> ( string path ) where T : Object { return Load( path ) as T; }

		// a Wavefront OBJ file: each "o NAME" line is a child of that name
		static GameObject Prefab ( string file ) {
			int before = Host.objects.Count;
			GameObject prefab = new GameObject();
			prefab.AddComponent<MeshFilter>();
			prefab.AddComponent<MeshRenderer>();
			foreach (string line in File.ReadAllLines( file )) {
				if (line.StartsWith( "o " )) new GameObject( line.Substring( 2 ).Trim() ).transform.parent = prefab.transform;
			}
			// an asset is not in the scene until it is instantiated
			Host.objects.RemoveRange( before, Host.objects.Count - before );
			return prefab;
		}
	}
}
