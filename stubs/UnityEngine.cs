// A plain stand-in for the Unity engine, which does not run here: only the members that the game's
// scripts, the example and the tests call. No renderer, audio device or physics engine: the host (the
// example) builds the scene, sets the touch and runs the frames; a sound played is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Only a null check; Unity's conversion is also false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object o) => o is not null;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject (original.name + "(Clone)") { tag = original.tag };
			// Components are shallow copies, so the clone's Transform keeps the original's parent,
			// whereas Unity's Instantiate with a position and rotation leaves the clone with no
			// parent; children are not copied.
			clone.components = original.components.Select (c => c.CloneTo (clone)).ToList ();
			clone.transform = clone.GetComponent<Transform> ();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneHost.objects.Add (this);
		}

		public static GameObject Find (string name) => SceneHost.objects.Find (o => o.activeSelf && o.name == name);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		/// <summary>
		/// A message no component handles is dropped silently; Unity's SendMessage by default
		/// reports an error when there is no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToList ()) c.Receive (methodName, value);
		}

		public override string ToString () => name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		public T GetComponentInParent<T> () where T : Component {
			for (Transform t = transform; t; t = t.parent) {
				T found = t.GetComponent<T> ();
				if (found) return found;
			}
			return null;
		}

		// Calls the method of that name, public or private, if this component has one.
		internal void Receive (string methodName, object value = null) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new [] { value });
		}

		internal Component CloneTo (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public static void print (object message) => Console.WriteLine (message);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public override string ToString () => "position " + position + " rotation " + rotation;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		internal System.Numerics.Vector3 n => new System.Numerics.Vector3 (x, y, z);
		internal static Vector3 of (System.Numerics.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => of (a.n - b.n);
		public static Vector3 operator * (Vector3 a, float d) => of (a.n * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		const float toRad = MathF.PI / 180;
		internal System.Numerics.Quaternion q;
		public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };

		// Turns z degrees about z, then x about x, then y about y.
		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll (y * toRad, x * toRad, z * toRad) };

		public static Quaternion LookRotation (Vector3 forward) {
			System.Numerics.Vector3 f = System.Numerics.Vector3.Normalize (forward.n);
			return Euler (-MathF.Asin (f.Y) / toRad, MathF.Atan2 (f.X, f.Z) / toRad, 0);
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = 2 * MathF.Acos (Math.Min (1, Math.Abs (System.Numerics.Quaternion.Dot (from.q, to.q)))) / toRad;
			if (angle <= maxDegreesDelta) return to;
			return new Quaternion { q = System.Numerics.Quaternion.Slerp (from.q, to.q, maxDegreesDelta / angle) };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 v) => Vector3.of (System.Numerics.Vector3.Transform (v.n, rotation.q));
		public override string ToString () => $"({q.X:F3}, {q.Y:F3}, {q.Z:F3}, {q.W:F3})";
	}

	public struct Color {
		/// <summary>
		/// All zero, not Unity's yellow.
		/// </summary>
		public static Color yellow => new Color ();
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = Vector3.of (System.Numerics.Vector3.Normalize (direction.n));
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
		public Rigidbody rigidbody;
	}

	public struct Touch {
		public int fingerId;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component { }

	public class SphereCollider : Component {
		public float radius;
	}

	public class Camera : Component {
		// One screen height spans one unit at one unit's distance; the centre is the camera's forward.
		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position,
			transform.rotation * new Vector3 ((position.x - Screen.width / 2f) / Screen.height, (position.y - Screen.height / 2f) / Screen.height, 1));
	}

	public class Animator : Component {
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => bools [name] = value;
		public override string ToString () => "animator " + string.Join (" ", bools);
	}

	public class AudioSource : Component {
		public void Play () => Console.WriteLine ("sound: " + name);
	}

	public class Material {
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		public void SetFloat (string name, float value) => floats [name] = value;
		public float GetFloat (string name) => floats.GetValueOrDefault (name);
		public override string ToString () => string.Join (" ", floats);
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class Physics {
		// The nearest active sphere collider that the ray enters within maxDistance; a miss leaves hitInfo empty.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			foreach (GameObject o in SceneHost.objects) {
				SphereCollider sphere = o.GetComponent<SphereCollider> ();
				if (!o.activeSelf || !sphere) continue;
				System.Numerics.Vector3 toCentre = o.transform.position.n - ray.origin.n;
				float along = System.Numerics.Vector3.Dot (toCentre, ray.direction.n);
				float inside = sphere.radius * sphere.radius - toCentre.LengthSquared () + along * along;
				float distance = along - MathF.Sqrt (inside);
				if (inside < 0 || distance < 0 || distance > maxDistance) continue;
				maxDistance = distance;
				hitInfo = new RaycastHit { point = Vector3.of (ray.origin.n + ray.direction.n * distance), transform = o.transform, rigidbody = o.GetComponent<Rigidbody> () };
			}
			return hitInfo.transform;
		}
	}

	public static class Input {
		// The touch as the host sets it before a frame; down and up last one frame.
		public static bool down, held, up;
		public static bool GetMouseButtonDown (int button) => down;
		public static bool GetMouseButton (int button) => held;
		public static bool GetMouseButtonUp (int button) => up;
		public static Touch GetTouch (int index) => new Touch ();
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1080 by 1920 screen; Unity reports the real window size.
		/// </summary>
		public const int width = 1080, height = 1920;
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		/// <summary>
		/// Draws nothing; Unity draws the line in the editor's scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Only ints, kept in memory for the process; Unity's PlayerPrefs also hold floats and
		/// strings and persist to disk.
		/// </summary>
		public static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints [key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj) => JsonSerializer.Serialize (obj, obj.GetType (), options);

		public static T FromJson<T> (string json) {
			try {
				return JsonSerializer.Deserialize<T> (json, options);
			} catch (JsonException e) {
				throw new ArgumentException (e.Message);
			}
		}
	}

	public static class Application {
		/// <summary>
		/// A settable field here; in Unity it is read-only.
		/// </summary>
		public static string persistentDataPath;
	}
}

namespace UnityEngine.SceneManagement {
	// The host's side: the scene's objects (prefabs left out) and the frame loop.
	public static class SceneHost {
		public static List<GameObject> objects = new List<GameObject> ();
		static HashSet<Component> awake = new HashSet<Component> (), started = new HashSet<Component> ();

		// Awake for scripts not yet awake on active objects, then Start for those not yet started, then every Update.
		public static void RunFrame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> scripts = objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour m in scripts.Where (awake.Add)) m.Receive ("Awake");
			foreach (MonoBehaviour m in scripts.Where (started.Add)) m.Receive ("Start");
			foreach (MonoBehaviour m in scripts) m.Receive ("Update");
			Input.down = Input.up = false;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount = 1;
		public override string ToString () => "fill " + fillAmount.ToString ("F2");
	}

	public class Text : Component {
		public string text;
		public override string ToString () => "text " + text;
	}

	public class Toggle : Component {
		public bool isOn;
		public override string ToString () => "isOn " + isOn;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current = new EventSystem ();
		// Whether the host put the touch over a UI element.
		public bool overUI;
		public bool IsPointerOverGameObject () => overUI;
		public bool IsPointerOverGameObject (int pointerId) => overUI;
	}
}
