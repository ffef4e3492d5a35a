// Stand-in for the Unity engine: rigid bodies moved by their forces and gravity, colliders and ray casts. Bodies do not collide.
using System;

namespace UnityEngine {

	public class Rigidbody : Component {
		public float mass = 1.0f, drag = 0.0f, angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity = Vector3.zero, angularVelocity = Vector3.zero;
		Vector3 force = Vector3.zero, torque = Vector3.zero;

		public void AddForce ( Vector3 f ) { force = force + f; }
		public void AddTorque ( Vector3 t ) { torque = torque + t; }

		public void AddForceAtPosition ( Vector3 f, Vector3 position ) {
			AddForce( f );
			AddTorque( Vector3.Cross( position - transform.position, f ) );
		}

		internal void Step () {
			float dt = Time.deltaTime;
			velocity = (velocity + (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt) * Math.Max( 0.0f, 1.0f - drag * dt );
			// Torque is divided by mass alone, unlike Unity, which uses the body's inertia tensor.
			angularVelocity = (angularVelocity + torque / mass * dt) * Math.Max( 0.0f, 1.0f - angularDrag * dt );
			force = torque = Vector3.zero;
			transform.position = transform.position + velocity * dt;
			float degrees = angularVelocity.magnitude * dt * 180.0f / (float)Math.PI;
			if (degrees > 0.0f) transform.rotation = Quaternion.AngleAxis( degrees, angularVelocity ) * transform.rotation;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public PhysicMaterial material;
	}

	public class MeshCollider : Collider {
		public bool convex;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class PhysicMaterial : Object {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray ( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class LayerMask {
		/// <summary>
		/// Knows only these two names, unlike Unity, where built-in layers such as Water also
		/// resolve.
		/// </summary>
		public static int NameToLayer ( string name ) { return "Default" == name ? 0 : "Ignore Raycast" == name ? 2 : -1; }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3( 0.0f, -9.81f );

		// the nearest hit on the triangles of the enabled mesh colliders whose layer is in the mask
		public static bool Raycast ( Ray ray, out RaycastHit hit, float maxDistance, int layerMask ) {
			float nearest = float.MaxValue;
			// Only mesh colliders are tested, with the mesh of the object's MeshFilter; Unity also
			// hits sphere and other colliders.
			foreach (MeshCollider mc in Object.FindObjectsOfType<MeshCollider>()) {
				MeshFilter mf = mc.GetComponent<MeshFilter>();
				if (!mc.enabled || 0 == (layerMask & (1 << mc.gameObject.layer)) || null == mf) continue;
				Vector3[] v = mf.mesh.vertices;
				int[] t = mf.mesh.triangles;
				Transform tr = mc.transform;
				for (int i = 0; i + 2 < t.Length; i += 3) {
					float d = Distance( ray, tr.position + tr.rotation * v[t[i]], tr.position + tr.rotation * v[t[i + 1]], tr.position + tr.rotation * v[t[i + 2]] );
					if (d >= 0.0f && d < nearest) nearest = d;
				}
			}
			hit = new RaycastHit { point = ray.origin + ray.direction * nearest };
			return nearest <= maxDistance;
		}

		// along the ray to the triangle abc, or -1 for a miss
		static float Distance ( Ray ray, Vector3 a, Vector3 b, Vector3 c ) {
			Vector3 e1 = b - a, e2 = c - a, s = ray.origin - a;
			Vector3 p = Vector3.Cross( ray.direction, e2 ), q = Vector3.Cross( s, e1 );
			float det = Vector3.Dot( e1, p );
			if (Math.Abs( det ) < 1e-9f) return -1.0f;
			float u = Vector3.Dot( s, p ) / det, w = Vector3.Dot( ray.direction, q ) / det;
			if (u < 0.0f || w < 0.0f || u + w > 1.0f) return -1.0f;
			return Vector3.Dot( e2, q ) / det;
		}
	}
}
