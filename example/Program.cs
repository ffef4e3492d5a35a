// Does the engine's part: builds the scenes that the engine's scene files would hold, then runs them.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// The index of each name is its level number, which LoadLevel passes back to Build.
	/// </summary>
	public static readonly string[] names = { "landspeeder", "logs", "tinkertoy", "trench", "r2d2", "ocean" };

	/// <summary>
	/// Loads the named scene as Application.LoadLevel does; false for an unknown name.
	/// </summary>
	public static bool Load ( string name ) {
		int level = Array.IndexOf( names, name );
		if (level < 0) return false;
		// Set before LoadLevel, which destroys every object and then calls loadScene with the
		// level; it stays set, so reloading a level rebuilds the same scene.
		Host.loadScene = Build;
		Application.LoadLevel( level );
		return true;
	}

	static void Build ( int level ) {
		switch (names[level]) {
		case "landspeeder": Landspeeder(); break;
		case "logs": new GameObject( "LogTest1" ).AddComponent<LogTest1>(); break;
		case "tinkertoy": new GameObject( "TinkerToy1" ).AddComponent<TinkerToy1>(); break;
		case "trench": new GameObject( "deathstar_trench" ).AddComponent<deathstar_trench>(); break;
		case "r2d2": R2D2(); break;
		case "ocean": Ocean(); break;
		}
	}

	/// <summary>
	/// The parent is set first so that the position counts from the parent.
	/// </summary>
	static GameObject Child ( string name, Transform parent, Vector3 position ) {
		GameObject g = new GameObject( name );
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// A flat n-by-n grid of size-wide cells in the x-z plane, centred on the origin, with rows of
	/// n + 1 vertices.
	/// </summary>
	static Mesh Grid ( int n, float size ) {
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[(n + 1) * (n + 1)];
		for (int i = 0; i < mesh.vertices.Length; i++) {
			// For n = 1 and size 1000, the four corners sit at ±500 on x and z.
			mesh.vertices[i] = new Vector3( (i % (n + 1) - n * 0.5f) * size, 0.0f, (i / (n + 1) - n * 0.5f) * size );
		}
		mesh.triangles = Enumerable.Range( 0, n * n ).SelectMany( q => {
			// Cell q's lower-left vertex: for n = 10 and q = 11, v = 12, giving triangles 12, 23,
			// 24 and 12, 24, 13, wound so they face up along +y.
			int v = q / n * (n + 1) + q % n;
			return new[] { v, v + n + 1, v + n + 2, v, v + n + 2, v + 1 };
		} ).ToArray();
		return mesh;
	}

	static void Landspeeder () {
		GameObject ground = new GameObject( "Ground" );
		ground.AddComponent<MeshFilter>().mesh = Grid( 1, 1000.0f );
		ground.AddComponent<MeshCollider>();

		GameObject speeder = new GameObject( "Landspeeder" );
		speeder.transform.position = new Vector3( 0.0f, 2.0f, 0.0f );
		// Drag 2 keeps 96% of the velocity each 0.02 s step.
		speeder.AddComponent<Rigidbody>().drag = 2.0f;
		speeder.AddComponent<LandspeederAudio>();
		speeder.AddComponent<LandspeederHover>().forceFields = new[] { -1.0f, 1.0f }.SelectMany( x => new[] { -1.5f, 1.5f }.Select(
			z => Child( "repeller", speeder.transform, new Vector3( x, 0.0f, z ) ).transform ) ).ToArray();
		GameObject engines = Child( "engines", speeder.transform, new Vector3( 0.0f, 0.0f, -1.5f ) );
		engines.AddComponent<MeshRenderer>();
		speeder.AddComponent<LandspeederDrive>().engines = engines;
		speeder.AddComponent<LandspeederHUD>();

		GameObject spawns = new GameObject( "pcspawns" );
		// Names and positions pair by index, so both arrays must stay the same length.
		string[] clues = { "straight ahead", "behind the start", "off to the left" };
		Vector3[] places = { new Vector3( 0.0f, 1.0f, 20.0f ), new Vector3( 0.0f, 1.0f, -20.0f ), new Vector3( -20.0f, 1.0f, 5.0f ) };
		for (int i = 0; i < clues.Length; i++) {
			GameObject spawn = Child( clues[i], spawns.transform, places[i] );
			spawn.AddComponent<MeshRenderer>();
			spawn.AddComponent<SphereCollider>();
		}

		LandspeederMain main = new GameObject( "LandspeederMain" ).AddComponent<LandspeederMain>();
		main.pcspawns = spawns.transform;
		main.player = speeder;
	}

	static void R2D2 () {
		R2D2Ejector ejector = new GameObject( "R2D2Ejector" ).AddComponent<R2D2Ejector>();
		ejector.chunks = new GameObject[3];
		for (int i = 0; i < ejector.chunks.Length; i++) {
			ejector.chunks[i] = new GameObject( "chunk" + (i + 1) );
			ejector.chunks[i].AddComponent<MeshRenderer>();
		}
	}

	static void Ocean () {
		GameObject ocean = new GameObject( "Ocean" );
		ocean.AddComponent<MeshFilter>().mesh = Grid( 10, 1.0f );
		ocean.AddComponent<MeshRenderer>();
		new GameObject( "ztestonly_ocean" ).AddComponent<ztestonly_ocean>();
	}
}

public static class Program {

	// dotnet run --project example -- SCENE [SECONDS] [KEY...]
	public static int Main ( string[] args ) {
		// A missing or unknown name prints the list of names and exits with 1.
		if (0 == args.Length || !Scenes.Load( args[0] )) {
			Console.WriteLine( "scenes: " + string.Join( " ", Scenes.names ) );
			return 1;
		}
		// At 0.02 s each, 50 frames make a second, so the default of 3 runs 150 frames; Host.quit
		// ends the loop early.
		int seconds = args.Length > 1 ? int.Parse( args[1] ) : 3;
		for (int frame = 1; frame <= seconds * 50 && !Host.quit; frame++) {
			Host.Frame();
			// the keys go down once the scene has started
			if (1 == frame) foreach (string key in args.Skip( 2 )) Input.held.Add( Enum.Parse<KeyCode>( key ) );
			// Once per simulated second, prints what OnGUI recorded in that frame.
			if (0 != frame % 50) continue;
			Console.WriteLine( "t=" + frame / 50 );
			foreach (string drawn in Host.drawn) Console.WriteLine( "  " + drawn.Replace( "\n", " / " ) );
		}
		// Lists the active root objects with their world positions.
		foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where( t => null == t.parent )) {
			Vector3 p = root.position;
			Console.WriteLine( string.Format( "{0} ({1:0.00}, {2:0.00}, {3:0.00})", root.name, p.x, p.y, p.z ) );
		}
		return 0;
	}
}
