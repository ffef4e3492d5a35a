/*
 * These tests cover the other example scenes, reusing SceneTest's reset and Click. The log test
 * first calls the static placement helper directly and then loads a scene. The other tests load a
 * scene and count components with FindObjectsOfType to check spawned pieces, meshes, motion, and
 * the reload and quit controls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TestScenes : SceneTest {

	/// <summary>
	/// Counts the live components of type T that match the predicate.
	/// </summary>
	static int Count<T> ( Func<T, bool> which ) where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().Count( which );
	}

	[Fact]
	public void LogsStackOnTheirGrid () {
		LogTest1.currentY = 1;
		// With currentY at 1, this name string places the log at (2, 0.75, −6) facing +x.
		Transform log = LogTest1.CreateLog( "log=v,1,1,3" ).transform;
		Assert.Equal( new Vector3( 2.0f, 0.75f, -6.0f ), log.position );
		Assert.Equal( 1.0f, (log.rotation * Vector3.forward).x, 3 );
		StringWriter errors = new StringWriter();
		Console.SetError( errors );
		// A bad type letter, a non-number and a missing field each return null and write one
		// "CreateLog: " error, so three errors split into four pieces.
		Assert.Null( LogTest1.CreateLog( "log=x,1,0,0" ) );
		Assert.Null( LogTest1.CreateLog( "log=v,z,0,0" ) );
		Assert.Null( LogTest1.CreateLog( "log=v,1,0" ) );
		Assert.Equal( 4, errors.ToString().Split( "CreateLog: " ).Length );

		Scenes.Load( "logs" );
		Host.Run( 2.0f );
		Assert.Equal( 35, Count<Transform>( t => t.name.StartsWith( "log=" ) ) );
		// The scene builds 35 logs and leaves currentY at 10.
		Assert.Equal( 10, LogTest1.currentY );
	}

	[Fact]
	public void TinkerToyDropsBouncyPiecesAndRemovesFallenOnes () {
		Scenes.Load( "tinkertoy" );
		Host.Run( 1.0f );
		int pieces = Count<OutOfBoundsDestroyer>( p => null != p.rigidbody );
		Host.Run( 1.0f );
		// One more second adds exactly 5 rigidbody pieces.
		Assert.Equal( pieces + 5, Count<OutOfBoundsDestroyer>( p => null != p.rigidbody ) );
		MeshCollider[] colliders = UnityEngine.Object.FindObjectsOfType<MeshCollider>();
		Assert.NotEmpty( colliders );
		Assert.All( colliders, c => Assert.True( c.convex && "Bounce1" == c.material.name && null == c.renderer ) );
		Host.Run( 4.0f );
		// After four more seconds no piece is below −10, so fallen pieces are removed, while 1 to
		// 28 remain.
		Assert.InRange( Count<OutOfBoundsDestroyer>( p => p.transform.position.y >= -10.0f ), 1, 28 );
		Assert.Equal( 0, Count<OutOfBoundsDestroyer>( p => p.transform.position.y < -10.0f ) );
	}

	[Fact]
	public void EjectorThrowsEachChunkOnceUpward () {
		Scenes.Load( "r2d2" );
		Host.Frame();
		Rigidbody[] thrown = UnityEngine.Object.FindObjectsOfType<Rigidbody>();
		// A single frame spawns exactly three chunks in this order, each moving upward faster than
		// 4.5.
		Assert.Equal( new[] { "chunk1(Clone)", "chunk2(Clone)", "chunk3(Clone)" }, thrown.Select( b => b.name ) );
		Assert.All( thrown, b => Assert.True( b.velocity.y > 4.5f && 0.5f == b.GetComponent<SphereCollider>().radius ) );
	}

	[Fact]
	public void OceanSplitsItsMeshAndSwaysTheNormals () {
		Scenes.Load( "ocean" );
		Host.Run( 0.04f );
		// The setup label shows at 0.04 s and is gone by 0.54 s.
		Assert.Contains( "label Setting up water ...", Host.drawn );
		Host.Run( 0.5f );
		Assert.Empty( Host.drawn );
		Mesh mesh = GameObject.Find( "Ocean" ).GetComponent<MeshFilter>().mesh;
		// Indices 0 to 599 over 600 vertices mean each of the 200 triangles has its own three
		// vertices and none are shared.
		Assert.Equal( Enumerable.Range( 0, 600 ), mesh.triangles );
		Assert.Equal( 600, mesh.vertices.Length );
		// Each normal tilts 10 to 25 degrees from up, with a small tolerance.
		Assert.All( mesh.normals, n => Assert.InRange( Math.Acos( Vector3.Dot( n, Vector3.up ) ) * 180.0 / Math.PI, 9.99, 25.01 ) );
		Vector3 before = mesh.normals[0];
		Host.Frame();
		Assert.NotEqual( before, mesh.normals[0] );
	}

	[Fact]
	public void TrenchSpinsAndTheFighterSways () {
		Scenes.Load( "trench" );
		Host.Frame();
		Transform trench = GameObject.Find( "20150619_deathstar_trench1_prefab(Clone)" ).transform;
		Transform pivot = trench.Find( "pivot" ), home = trench.Find( "home" );
		Transform tie = GameObject.Find( "20150619_tie1_prefab(Clone)" ).transform;
		Vector3 before = pivot.rotation * Vector3.forward, start = tie.position;
		for (int i = 0; i < 50; i++) {
			Host.Frame();
			Vector3 offset = tie.position - home.position;
			// Over 50 frames the fighter stays within ±2 in x and ±3 in y of home, always 10 ahead
			// in z.
			Assert.True( Math.Abs( offset.x ) <= 2.0f && Math.Abs( offset.y ) <= 3.0f && Math.Abs( offset.z - 10.0f ) < 0.001f );
		}
		// The pivot turns 50 degrees in 50 frames, which is one degree per frame, checked to one
		// decimal place.
		Assert.Equal( 50.0, Math.Acos( Vector3.Dot( before, pivot.rotation * Vector3.forward ) ) * 180.0 / Math.PI, 1 );
		Assert.True( Vector3.Distance( start, tie.position ) > 0.1f );
	}

	[Fact]
	public void ReloadRestartsTheSceneAndEscapeQuits () {
		Scenes.Load( "logs" );
		Host.Run( 1.0f );
		Assert.True( LogTest1.currentY > 0 );
		// The button at (20, 20) reloads the scene: currentY returns to 0 and only one log is
		// left.
		Click( 20.0f, 20.0f );
		Assert.Equal( 0, LogTest1.currentY );
		Assert.Equal( 1, Count<Transform>( t => t.name.StartsWith( "log=" ) ) );
		Input.held.Add( KeyCode.Escape );
		Host.Run( 1.0f );
		Assert.True( Host.quit );
	}
}
