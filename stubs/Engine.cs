// Stand-in for the Unity engine: time, screen, input, application, settings, log and GUI. The GUI calls record what they draw.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 s in every callback, unlike Unity, where Update sees the measured frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// A fixed, writable 800 by 480 screen, unlike Unity, where these are read-only and report
		/// the real display.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, W, S, A, D, Escape, Mouse0 }

	public struct Touch {
		public Vector2 position;
	}

	// the host holds the keys; KeyCode.Mouse0 held over a point is a click
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> last = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		public static bool GetKey ( KeyCode key ) { return held.Contains( key ); }
		public static bool GetKeyDown ( KeyCode key ) { return held.Contains( key ) && !last.Contains( key ); }
	}

	public static class Application {
		public static bool isMobilePlatform = false;
		public static int loadedLevel { get; private set; }

		public static void LoadLevel ( int level ) {
			foreach (GameObject g in Host.objects.ToArray()) Object.Destroy( g );
			Time.timeSinceLevelLoad = 0.0f;
			loadedLevel = level;
			Host.loadScene( level );
		}

		public static void Quit () { Host.quit = true; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only and lost on exit, unlike Unity, which saves preferences to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt ( string key, int defaultValue ) { return ints.GetValueOrDefault( key, defaultValue ); }
		public static void SetInt ( string key, int value ) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Debug {
		public static void Log ( object message ) { Console.WriteLine( message ); }
		public static void LogError ( object message ) { Console.Error.WriteLine( message ); }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds ( float seconds ) { this.seconds = seconds; }
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;

		public GUIStyle () { }
		public GUIStyle ( GUIStyle other ) { alignment = other.alignment; fontSize = other.fontSize; }
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public static class GUI {
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();

		public static void Label ( Rect position, string text, GUIStyle style ) { Host.drawn.Add( "label " + text ); }
		public static void DrawTexture ( Rect position, Texture image ) { Host.drawn.Add( "texture " + image.name ); }

		// true on the frame the mouse button goes down inside the Rect; GUI coordinates run down from the top
		public static bool Button ( Rect position, string text, GUIStyle style ) {
			Host.drawn.Add( "button " + text );
			return Input.GetKeyDown( KeyCode.Mouse0 ) && position.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) );
		}
	}

	public static class GUIUtility {
		// nothing is drawn, so nothing turns
		public static void RotateAroundPivot ( float angle, Vector2 pivot ) { }
	}
}
