// Stand-in for the Unity engine's player loop (not an engine class): it calls the scripts as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public static Action<int> loadScene;
		public static List<string> drawn = new List<string>();
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resume;
		}

		internal static object Call ( Component c, string method ) {
			MethodInfo m = c.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes );
			return null == m ? null : m.Invoke( c, BindingFlags.DoNotWrapExceptions, null, null, null );
		}

		internal static List<T> Live<T> () {
			return objects.Where( g => g.activeInHierarchy ).SelectMany( g => g.components.OfType<T>() ).ToList();
		}

		internal static void StartCoroutine ( MonoBehaviour owner, IEnumerator body ) {
			Routine r = new Routine { owner = owner, body = body };
			if (Step( r )) routines.Add( r );
		}

		// runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time
		static bool Step ( Routine r ) {
			if (!r.body.MoveNext()) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resume = frame + (null == wait ? 1 : Math.Max( 1, (int)Math.Round( wait.seconds / Time.deltaTime ) ));
			return true;
		}

		static void Each ( List<MonoBehaviour> live, Action<MonoBehaviour> act ) {
			foreach (MonoBehaviour b in live) {
				if (b && b.enabled && b.gameObject.activeInHierarchy) act( b );
			}
		}

		// one frame of 0.02 s; objects created during it join the next one
		public static void Frame () {
			frame++;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> live = Live<MonoBehaviour>();
			List<Rigidbody> bodies = Live<Rigidbody>();
			Each( live, b => {
				if (!started.Add( b )) return;
				IEnumerator start = Call( b, "Start" ) as IEnumerator;
				if (null != start) b.StartCoroutine( start );
			} );
			// FixedUpdate runs exactly once before each Update, unlike Unity, where the number of
			// fixed steps per frame varies with frame time.
			Each( live, b => Call( b, "FixedUpdate" ) );
			foreach (Rigidbody body in bodies) {
				if (body) body.Step();
			}
			Each( live, b => Call( b, "Update" ) );
			foreach (Routine r in routines.ToList()) {
				if (!r.owner || (frame >= r.resume && !Step( r ))) routines.Remove( r );
			}
			drawn.Clear();
			Each( live, b => Call( b, "OnGUI" ) );
			Input.last = new HashSet<KeyCode>( Input.held );
		}

		public static void Run ( float seconds ) {
			for (int n = (int)Math.Round( seconds / Time.deltaTime ); n > 0 && !quit; n--) Frame();
		}
	}
}
