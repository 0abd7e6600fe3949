// A plain stand-in for the Unity engine, not the engine: objects, components, coroutines and the
// frame, with only the members that src/ calls and what the start needs to run frames. No physics
// simulation and no renderer: the start reports contacts and rest, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj){
			obj.destroyed = true;
			if (obj is GameObject go) {
				GameObject.all.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
			}
		}

		/// <summary>An active copy of a prefab, with copies of its components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components) copy.components.Add(c.CopyTo(copy));
			return copy;
		}

		public static Object FindObjectOfType(Type type){
			return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		// Unity's null rule: a destroyed object equals null and is false as a bool.
		public static implicit operator bool(Object o){ return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b){ return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object o){ return o is Object other && this == other; }
		public override int GetHashCode(){ return base.GetHashCode(); }
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object"){
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		public void SetActive(bool value){ activeSelf = value; }
		public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type){
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject owner){
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	/// <summary>No hierarchy: localPosition is position, and only RotateAround moves an object about.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 up { get { return Vector3.up; } }
		public Vector3 right { get { return Vector3.right; } }

		public void Translate(Vector3 translation){ position += translation; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle){
			double a = angle * Math.PI / 180;
			Vector3 k = axis.normalized, v = position - point;
			float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			position = point + v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		internal void Call(string method){
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
		}

		/// <summary>Runs the routine at once to its first yield; the frame goes on with it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine){
			var c = new Coroutine { routine = routine, owner = this };
			c.Step();
			if (!c.done) Coroutine.running.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName){
			return StartCoroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null));
		}
	}

	public class Coroutine {
		internal static List<Coroutine> running = new List<Coroutine>();
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal float until;
		internal bool done;

		internal void Step(){
			done = !routine.MoveNext();
			wait = done ? null : routine.Current;
			if (wait is WaitForSeconds w) until = Time.time + w.seconds;
		}

		internal static void Resume(Func<Coroutine, bool> ready){
			foreach (var c in running.ToArray())
				if (!c.done && c.owner && ready(c)) c.Step();
			running.RemoveAll(c => c.done || !c.owner);
		}
	}

	/// <summary>The engine's player loop, as the start drives it.</summary>
	internal static class Engine {
		/// <summary>
		/// One frame as Unity runs it: Awake and Start of new components on active objects, one
		/// physics step (none in a frame drawn faster than the physics runs), Update, then the
		/// coroutines waiting on null, on time or on another coroutine.
		/// </summary>
		internal static void Frame(bool physicsStep = true){
			var live = GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
			foreach (var b in live.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
			if (physicsStep) Coroutine.Resume(c => c.wait is WaitForFixedUpdate);
			foreach (var b in live) if (b && b.gameObject.activeSelf) b.Call("Update");
			Coroutine.Resume(c => c.wait == null || c.wait is WaitForSeconds && Time.time >= c.until || c.wait is Coroutine d && d.done);
			Input.keys.Clear();
			Time.frame++;
		}

		/// <summary>Destroys every object, so that the start can build a fresh scene.</summary>
		internal static void Reset(){
			foreach (var go in GameObject.all.ToArray()) Object.Destroy(go);
			Coroutine.running.Clear();
			Time.frame = 0;
			Application.quit = false;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public static class Time {
		internal static int frame;
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return frame * deltaTime; } }
	}
}
