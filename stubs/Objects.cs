// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// a destroyed object compares equal to null and converts to false, as in the engine
		static bool Gone ( Object o ) { return (object)o == null || o.destroyed; }
		public static bool operator == ( Object a, Object b ) { return Gone( a ) ? Gone( b ) : (object)a == (object)b; }
		public static bool operator != ( Object a, Object b ) { return !(a == b); }
		public static implicit operator bool ( Object o ) { return !Gone( o ); }

		public static Object Instantiate ( Object original ) {
			if (null == original) throw new ArgumentException( "The Object you want to instantiate is null." );
			// A Component passed here fails the cast, unlike Unity, which clones the component's
			// whole object and returns the copied component.
			GameObject clone = ((GameObject)original).Clone();
			clone.name = original.name + "(Clone)";
			return clone;
		}

		/// <summary>
		/// Destroys at once, so the object is gone for the rest of the frame, unlike Unity, which
		/// destroys it only after the current Update loop.
		/// </summary>
		public static void Destroy ( Object o ) {
			if (o) o.Kill();
		}

		internal virtual void Kill () { destroyed = true; }

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Host.Live<T>().ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public int layer;
		bool active = true;

		public GameObject () : this( "New Game Object" ) { }
		public GameObject ( string name ) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add( this );
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Attach( new T() );
		}

		Component Attach ( Component c ) {
			c.gameObject = this;
			components.Add( c );
			Host.Call( c, "Awake" );
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive ( bool value ) { active = value; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find ( string name ) {
			return Host.objects.FirstOrDefault( g => g.name == name && g.activeInHierarchy );
		}

		internal GameObject Clone () {
			GameObject g = new GameObject( name );
			g.layer = layer;
			g.active = active;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (Component c in components) {
				if (c != transform) g.Attach( c.Clone() );
			}
			foreach (Transform child in transform) {
				child.gameObject.Clone().transform.Attach( g.transform );
			}
			return g;
		}

		internal override void Kill () {
			base.Kill();
			Host.objects.Remove( this );
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform) child.gameObject.Kill();
			transform.Attach( null );
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// MemberwiseClone copies fields as they are, so references to objects inside the original
		/// still point there, unlike Unity, which redirects them to the copies.
		/// </summary>
		internal Component Clone () { return (Component)MemberwiseClone(); }

		internal override void Kill () {
			base.Kill();
			gameObject.components.Remove( this );
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine ( IEnumerator routine ) { Host.StartCoroutine( this, routine ); }
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return null == parentTransform ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = null == parentTransform ? value : parentTransform.rotation.inverse * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return null == parentTransform ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = null == parentTransform ? value : parentTransform.rotation.inverse * value; }
		}

		// the world pose stays as it was
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Attach( value );
				position = p;
				rotation = r;
			}
		}

		// the local pose stays as it was
		internal void Attach ( Transform newParent ) {
			if (null != parentTransform) parentTransform.children.Remove( this );
			parentTransform = newParent;
			if (null != newParent) newParent.children.Add( this );
		}

		/// <summary>
		/// Matches direct children by name only, unlike Unity, where a slash-separated path reaches
		/// deeper children.
		/// </summary>
		public Transform Find ( string name ) { return children.FirstOrDefault( c => c.name == name ); }
		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }
	}
}
