/*
 * These tests play the example scenes on a scripted host that steps time frame by frame.
 * SceneTest's constructor resets the shared static state (prefs, held keys, touches, platform
 * flag, GUI visibility, quit flag and random seed) so each test starts from the same point. Its
 * Hold and Click helpers fake input by keeping a key in Input.held while Host.Run advances time.
 * The Landspeeder tests load the scene, run it, and then check the speeder's transform, the GUI
 * strings collected in Host.drawn, PlayerPrefs and audio. Parallel runs are turned off because all
 * tests share these statics.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Runs the scenes that the example builds, as the program runs them.
/// </summary>
public class SceneTest {

	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one and no key,
	/// touch or pref carries over.
	/// </summary>
	public SceneTest () {
		PlayerPrefs.DeleteAll();
		Input.held.Clear();
		Input.touches = new Touch[0];
		Application.isMobilePlatform = false;
		SETTINGS.visible = 1.0f;
		Host.quit = false;
		// With a fixed seed, random draws repeat from run to run, so the assertions on timing and
		// positions stay stable.
		UnityEngine.Random.seed = 7;
	}

	/// <summary>
	/// The object is looked up by name on each access, so after a scene reload this returns the new
	/// speeder.
	/// </summary>
	protected static GameObject Speeder { get { return GameObject.Find( "Landspeeder" ); } }

	/// <summary>
	/// The key counts as pressed only while Host.Run advances, and it is released again afterwards.
	/// </summary>
	protected static void Hold ( KeyCode key, float seconds ) {
		Input.held.Add( key );
		Host.Run( seconds );
		Input.held.Remove( key );
	}

	// a mouse click at x, y in GUI coordinates
	protected static void Click ( float x, float y ) {
		// GUI y grows downward while mouse y grows upward, so the value is flipped: with a screen
		// height H, a click at y 30 becomes mouse y H−30.
		Input.mousePosition = new Vector3( x, Screen.height - y );
		Hold( KeyCode.Mouse0, 0.02f );
		// This extra frame lets the GUI redraw after the release, so Host.drawn shows the new
		// state.
		Host.Frame();
	}
}

public class Landspeeder : SceneTest {

	[Fact]
	public void HoversAboveTheGroundAndFallsWithoutIt () {
		Scenes.Load( "landspeeder" );
		Host.Run( 5.0f );
		Assert.InRange( Speeder.transform.position.y, 2.0f, 3.0f );
		Assert.True( LandspeederHover.RepellersInContactWithGround );
		// Contact still holds 0.9 s after the ground is removed but is gone by 1.1 s, so the flag
		// lags the loss of ground by 0.9 to 1.1 s.
		Object.Destroy( GameObject.Find( "Ground" ) );
		Host.Run( 0.9f );
		Assert.True( LandspeederHover.RepellersInContactWithGround );
		Host.Run( 0.2f );
		Assert.False( LandspeederHover.RepellersInContactWithGround );
		Assert.True( Speeder.transform.position.y < 0.0f );
	}

	[Fact]
	public void RepellerButtonCyclesTheDistanceFunction () {
		Scenes.Load( "landspeeder" );
		Host.Frame();
		Click( 700.0f, 30.0f );
		// One click moves the pref from 0 to 1, shown as QUADRATIC, and a second click wraps back
		// to LINEAR.
		Assert.Equal( 1, PlayerPrefs.GetInt( "RepellerDistanceFunction", 0 ) );
		Assert.Contains( "button Repellers:\nQUADRATIC", Host.drawn );
		Click( 700.0f, 30.0f );
		Assert.Contains( "button Repellers:\nLINEAR", Host.drawn );
		// An out-of-range stored value still shows LINEAR.
		PlayerPrefs.SetInt( "RepellerDistanceFunction", -1 );
		Host.Frame();
		Assert.Contains( "button Repellers:\nLINEAR", Host.drawn );
		// With zero visibility, no button is drawn at all.
		SETTINGS.visible = 0.0f;
		Host.Frame();
		Assert.DoesNotContain( Host.drawn, d => d.StartsWith( "button" ) );
	}

	static Vector3 Forward { get { return Speeder.transform.rotation * Vector3.forward; } }

	[Fact]
	public void KeysDriveAndTurnOnlyWithGroundContact () {
		Scenes.Load( "landspeeder" );
		Host.Run( 2.0f );
		Assert.Contains( "label Arrow keys to move around... be careful!", Host.drawn );
		float z = Speeder.transform.position.z;
		Hold( KeyCode.UpArrow, 1.0f );
		// Driving forward raises z by more than 1 in one second and turns the engines' red channel
		// above half.
		Assert.True( Speeder.transform.position.z > z + 1.0f );
		Assert.True( GameObject.Find( "engines" ).renderer.material.color.r > 0.5f );
		z = Speeder.transform.position.z;
		Hold( KeyCode.DownArrow, 2.0f );
		Assert.True( Speeder.transform.position.z < z );
		Vector3 before = Forward;
		Hold( KeyCode.LeftArrow, 0.3f );
		Host.Run( 1.0f );
		// The sign of the cross product's y tells which way the heading turned: left gives
		// negative, right gives positive.
		Assert.True( Vector3.Cross( before, Forward ).y < -0.1f );
		before = Forward;
		Hold( KeyCode.RightArrow, 0.3f );
		Assert.True( Vector3.Cross( before, Forward ).y > 0.1f );
		// The hint label disappears once the player has driven.
		Assert.DoesNotContain( Host.drawn, d => d.StartsWith( "label Arrow keys" ) );

		Scenes.Load( "landspeeder" );
		Object.Destroy( GameObject.Find( "Ground" ) );
		Host.Run( 0.1f );
		z = Speeder.transform.position.z;
		Hold( KeyCode.UpArrow, 0.5f );
		// Exact equality: without ground, the up key moves the speeder not at all.
		Assert.Equal( z, Speeder.transform.position.z );
	}

	[Fact]
	public void TouchArrowsDriveOnMobile () {
		Application.isMobilePlatform = true;
		Scenes.Load( "landspeeder" );
		Host.Run( 2.0f );
		// On mobile, four copies of the arrow texture are drawn, and a touch at (720, 192) acts as
		// forward.
		Assert.Equal( 4, Host.drawn.Count( d => d == "texture 20141005_half_circle_up" ) );
		float z = Speeder.transform.position.z;
		Input.touches = new[] { new Touch { position = new Vector2( 720.0f, 192.0f ) } };
		Host.Run( 1.0f );
		Assert.True( Speeder.transform.position.z > z + 1.0f );
	}

	[Fact]
	public void ThrustVolumeFollowsTheDrive () {
		Scenes.Load( "landspeeder" );
		Host.Run( 1.0f );
		AudioSource thrust = Speeder.GetComponent<AudioSource>();
		// The thrust volume is near zero at idle, above 0.5 while driving, and under 0.1 one
		// second after release.
		Assert.True( thrust.volume < 0.01f );
		Hold( KeyCode.UpArrow, 1.0f );
		Assert.True( thrust.volume > 0.5f );
		Host.Run( 1.0f );
		Assert.True( thrust.volume < 0.1f );
	}

	// drives onto the converter, which stands at the spawn whose clue shows
	static void PickUp () {
		Transform converter = GameObject.Find( "powerconverter1_prefab(Clone)" ).transform;
		// Single throws unless exactly one spawn lies within 0.01 of the converter, so this also
		// checks that the spawn is unique.
		Transform spawn = GameObject.Find( "pcspawns" ).transform.Cast<Transform>().Single( s => Vector3.Distance( s.position, converter.position ) < 0.01f );
		Assert.Contains( "label Next clue: " + spawn.name, Host.drawn );
		// Teleporting onto the converter and running one frame triggers the pickup.
		Speeder.transform.position = converter.position;
		Host.Frame();
	}

	[Fact]
	public void PowerConverterGameScoresAndKeepsTheBest () {
		StringWriter log = new StringWriter();
		// Console output is captured so the audio line can be checked later.
		System.Console.SetOut( log );
		Scenes.Load( "landspeeder" );
		Host.Run( 0.1f );
		// The spawn markers start hidden and without colliders.
		Assert.All( GameObject.Find( "pcspawns" ).transform.Cast<Transform>(), s => Assert.False( s.renderer.enabled || s.collider.enabled ) );
		Host.Run( 2.0f );
		Assert.Contains( Host.drawn, d => d.StartsWith( "label Collect power converters!\nBest score: 0\nNext clue: " ) );
		PickUp();
		Assert.Contains( "label Score: 1  Time: 0:59  Best: 0", Host.drawn );
		Host.Run( 2.1f );
		PickUp();
		// The clock reads 1:09 after 0:59 even though 2.1 s have passed, so a pickup extends the
		// time.
		Assert.Contains( "label Score: 2  Time: 1:09  Best: 0", Host.drawn );
		// The time runs out, and the score of 2 beats the best of 0 and is stored.
		Host.Run( 72.0f );
		Assert.Contains( "label Last Game Score: 2\nYou beat your best score!", Host.drawn );
		Assert.Equal( 2, PlayerPrefs.GetInt( "PowerConverterHighScore", 0 ) );
		// A new game starts after 7.1 s; its score of 1 stays below the stored best of 2.
		Host.Run( 7.1f );
		PickUp();
		Host.Run( 62.0f );
		Assert.Contains( "label Last Game Score: 1\nBest Game Score: 2", Host.drawn );
		Assert.Contains( "audio 20140901_achieve 0.2", log.ToString() );
		// Once the speeder is gone, the manager is destroyed within the next 7.1 s.
		Object.Destroy( Speeder );
		Host.Run( 7.1f );
		Assert.Empty( Object.FindObjectsOfType<PowerConverterManager>() );
	}
}
