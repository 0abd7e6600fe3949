// A plain stand-in for Unity's vectors and physics, not the engine: nothing simulates or moves a
// body. A force only wakes a rigidbody and adds to its velocities; the start reports contacts and
// puts the bodies to sleep when the balls come to rest.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public static float Dot(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b){ return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 ClampMagnitude(Vector3 v, float maxLength){ return v.magnitude > maxLength ? v.normalized * maxLength : v; }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
		// Equal within Unity's tolerance, so rounding noise does not count as a move.
		public static bool operator ==(Vector3 a, Vector3 b){ Vector3 d = a - b; return Dot(d, d) < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
		public override bool Equals(object o){ return o is Vector3 v && this == v; }
		public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString(){ return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>Only the identity: nothing in the game turns an object but RotateAround.</summary>
	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Bounds {
		public Vector3 center;
	}

	public struct Ray { }

	/// <summary>A sphere of the given radius about the object's position.</summary>
	public class Collider : Component {
		public float radius;
		public Bounds bounds { get { return new Bounds { center = transform.position }; } }
	}

	public enum ForceMode { Force, Acceleration }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		bool sleeping = true;

		public bool IsSleeping(){ return sleeping; }
		public void Sleep(){ sleeping = true; }
		public void AddTorque(Vector3 torque, ForceMode mode){
			angularVelocity += torque;
			sleeping = false;
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position){
			velocity += force;
			angularVelocity += Vector3.Cross(position - transform.position, force);
			sleeping = false;
		}
	}

	public struct RaycastHit {
		public Rigidbody rigidbody;
		public Transform transform;
		public Vector3 normal, point;
	}

	public class Collision {
		public GameObject gameObject;
		public Collision(GameObject gameObject){ this.gameObject = gameObject; }
	}

	public static class Physics {
		/// <summary>The nearest sphere collider of an active object that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (var go in GameObject.all) {
				var col = go.GetComponent<Collider>();
				if (!go.activeSelf || !col) continue;
				Vector3 center = col.bounds.center, m = origin - center;
				float b = Vector3.Dot(m, d), disc = b * b - Vector3.Dot(m, m) + col.radius * col.radius;
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > maxDistance) continue;
				maxDistance = t;
				found = true;
				Vector3 point = origin + d * t;
				hitInfo = new RaycastHit { rigidbody = go.GetComponent<Rigidbody>(), transform = go.transform, normal = (point - center).normalized, point = point };
			}
			return found;
		}
	}
}
