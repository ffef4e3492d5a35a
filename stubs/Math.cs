// Stand-in for the Unity engine: the math types that the scripts call.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 ( float x, float y ) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 ( float x, float y ) : this( x, y, 0.0f ) { }
		public Vector3 ( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public static readonly Vector3 zero = new Vector3( 0.0f, 0.0f ), up = new Vector3( 0.0f, 1.0f ), down = new Vector3( 0.0f, -1.0f );
		public static readonly Vector3 forward = new Vector3( 0.0f, 0.0f, 1.0f ), back = new Vector3( 0.0f, 0.0f, -1.0f ), right = new Vector3( 1.0f, 0.0f );

		public static Vector3 operator + ( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator - ( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator * ( Vector3 a, float f ) { return new Vector3( a.x * f, a.y * f, a.z * f ); }
		public static Vector3 operator / ( Vector3 a, float f ) { return a * (1.0f / f); }
		public static implicit operator Vector2 ( Vector3 v ) { return new Vector2( v.x, v.y ); }

		public static float Dot ( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross ( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static float Distance ( Vector3 a, Vector3 b ) { return (a - b).magnitude; }
		public float magnitude { get { return Mathf.Sqrt( Dot( this, this ) ); } }
		/// <summary>
		/// Gives zero only for an exactly zero vector, unlike Unity, which also gives zero below a
		/// magnitude of 1e-5.
		/// </summary>
		public Vector3 normalized { get { return magnitude > 0.0f ? this / magnitude : zero; } }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion ( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static readonly Quaternion identity = new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f );

		// z is applied first, then x, then y
		public static Quaternion Euler ( float x, float y, float z ) {
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}

		internal static Quaternion AngleAxis ( float degrees, Vector3 axis ) {
			float half = degrees * (float)Math.PI / 360.0f;
			Vector3 v = axis.normalized * Mathf.Sin( half );
			return new Quaternion( v.x, v.y, v.z, Mathf.Cos( half ) );
		}

		internal Quaternion inverse { get { return new Quaternion( -x, -y, -z, w ); } }

		public static Quaternion operator * ( Quaternion a, Quaternion b ) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator * ( Quaternion q, Vector3 v ) {
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2.0f;
			return v + t * q.w + Vector3.Cross( u, t );
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color ( float r, float g, float b ) { this.r = r; this.g = g; this.b = b; a = 1.0f; }

		public static readonly Color white = new Color( 1.0f, 1.0f, 1.0f ), black = new Color( 0.0f, 0.0f, 0.0f ), red = new Color( 1.0f, 0.0f, 0.0f );

		public static Color Lerp ( Color a, Color b, float t ) {
			// Alpha is always 1 here, unlike Unity, which also interpolates the two alphas.
			return new Color( Mathf.Lerp( a.r, b.r, t ), Mathf.Lerp( a.g, b.g, t ), Mathf.Lerp( a.b, b.b, t ) );
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect ( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 center { get { return new Vector2( x + width * 0.5f, y + height * 0.5f ); } }
		public bool Contains ( Vector2 p ) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Matrix4x4 {
		/// <summary>
		/// Holds no values, unlike Unity's identity, which has ones on its diagonal.
		/// </summary>
		public static readonly Matrix4x4 identity = new Matrix4x4();
	}

	public static class Mathf {
		public static float Lerp ( float a, float b, float t ) { return a + (b - a) * Math.Clamp( t, 0.0f, 1.0f ); }
		public static float Sin ( float f ) { return (float)Math.Sin( f ); }
		public static float Cos ( float f ) { return (float)Math.Cos( f ); }
		public static float Sqrt ( float f ) { return (float)Math.Sqrt( f ); }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int seed { set { random = new System.Random( value ); } }

		/// <summary>
		/// Never returns max, since NextDouble stays below 1, unlike Unity, whose float Range can
		/// return max.
		/// </summary>
		public static float Range ( float min, float max ) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range ( int min, int max ) { return min < max ? random.Next( min, max ) : min; }

		public static Vector3 insideUnitSphere { get {
			Vector3 v;
			do v = new Vector3( Range( -1.0f, 1.0f ), Range( -1.0f, 1.0f ), Range( -1.0f, 1.0f ) ); while (v.magnitude > 1.0f);
			return v;
		} }
	}
}
