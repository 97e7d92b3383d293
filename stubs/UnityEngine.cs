// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only what the game's scripts, the
// example and the tests call. No physics and no drawing: the host builds the level, sets
// velocities, holds keys and buttons, sends the physics messages (GameObject.SendMessage) and runs
// frames (Application.RunFrame). Transforms turn about z only; children move with their parent but
// neither turn about it nor scale with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public enum KeyCode { Escape }

	public record struct Vector2(float x, float y) {
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
			float length = MathF.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);
			return length > maxLength ? vector * (maxLength / length) : vector;
		}
	}

	// A rotation by angle degrees about z: the game is 2D.
	public record struct Quaternion(float angle) {
		public static Quaternion identity => new Quaternion(0);
	}

	public struct Color {}

	public static class Mathf {
		/// <summary>
		/// Math.Clamp throws when min is above max; Unity's Mathf.Clamp does not throw.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public class Object {
		public string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		static bool Alive(Object o) => o is not null && !o.destroyed;

		/// <summary>
		/// Destroys at once; Unity defers destruction until after the current frame's updates.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			Transform top = ((GameObject)obj).transform;
			foreach (Transform item in top.Hierarchy()) {
				GameObject.all.Remove(item.gameObject);
				item.gameObject.destroyed = true;
				item.gameObject.components.ForEach(c => c.destroyed = true);
			}
			top.parent?.children.Remove(top);
		}

		// Copies the object with its children and its components' field values; the copy is active.
		public static GameObject Instantiate(GameObject original) {
			// Unity gives the copy its original's active state; this stub always makes it active.
			GameObject copy = original.Copy(null);
			copy.SetActive(true);
			return copy;
		}

		public static T FindObjectOfType<T>() =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws for a tag not defined in its tag
		/// list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public void SetActive(bool value) => _active = value;

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		/// <summary>
		/// Includes components on inactive children; Unity skips inactive objects unless asked to
		/// include them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => transform.Hierarchy().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

		public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		// Calls the method of that name, private ones too, on every script of the object.
		public void SendMessage(string methodName, object value = null) {
			// With no receiving method nothing happens here; Unity's default logs an error.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				script.Send(methodName, value);
			}
		}

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(name) { tag = tag, layer = layer, _active = _active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components.Where(c => c is not Transform)) {
				component.CopyTo(copy);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void CopyTo(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour script) {
				script.awoken = script.started = false;
			}
			owner.components.Add(copy);
		}
	}

	public class Transform : Component {
		Transform _parent;
		float _localAngle;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform root => _parent == null ? this : _parent.root;

		// Setting it keeps the world position and rotation.
		public Transform parent {
			get => _parent;
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Quaternion rotation {
			get => new Quaternion(_localAngle + (_parent == null ? 0 : _parent.rotation.angle));
			set => _localAngle = value.angle - (_parent == null ? 0 : _parent.rotation.angle);
		}

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		/// <summary>
		/// The x and y angles are ignored here; Unity rotates about all three axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => _localAngle += zAngle;

		internal IEnumerable<Transform> Hierarchy() => children.ToList().SelectMany(c => c.Hierarchy()).Prepend(this);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void Send(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public static class Application {
		public static int loadedLevel { get; private set; }
		// The host builds level i here, as Unity loads it from its scene.
		public static Action<int> buildLevel;

		public static void LoadLevel(int index) {
			foreach (GameObject item in GameObject.all.Where(g => g.transform.parent == null).ToList()) {
				Object.Destroy(item);
			}
			loadedLevel = index;
			buildLevel?.Invoke(index);
		}

		// One frame: new scripts get Awake and OnEnable, then Start once, then Update, for enabled
		// scripts on active objects. Keys are down for one frame.
		public static void RunFrame() {
			foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken)) {
				script.awoken = true;
				script.Send("Awake", null);
				if (script.enabled) {
					script.Send("OnEnable", null);
				}
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started)) {
				script.started = true;
				script.Send("Start", null);
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.started)) {
				script.Send("Update", null);
			}
			Input.keysDown.Clear();
		}

		static IEnumerable<MonoBehaviour> Scripts() => GameObject.all.ToList()
			.SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
			.Where(s => !s.destroyed && s.gameObject.activeInHierarchy);
	}

	public static class Input {
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	// Kept in memory for the run; DeleteAll starts empty.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		/// <summary>
		/// GetInt and GetFloat throw on a missing key here; Unity returns 0.
		/// </summary>
		public static int GetInt(string key) => (int)values[key];
		public static float GetFloat(string key) => (float)values[key];
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
	}

	public class Collider2D : Behaviour {}

	public class PolygonCollider2D : Collider2D {}

	// What the host sends with OnCollisionEnter2D: the other object and the impact.
	public class Collision2D {
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}

	public class Joint2D : Behaviour {
		public Rigidbody2D connectedBody;
	}

	public class FixedJoint2D : Joint2D {}

	public class HingeJoint2D : Joint2D {}

	public class DistanceJoint2D : Joint2D {}

	public struct JointMotor2D {
		public float motorSpeed;
	}

	public class WheelJoint2D : Joint2D {
		public JointMotor2D motor;
	}

	public class SliderJoint2D : Joint2D {
		public bool useMotor;
	}

	public class Sprite : Object {}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class MeshRenderer : Component {
		public int sortingOrder;
		public Material material = new Material();
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class LineRenderer : Component {
		Vector3[] _positions = new Vector3[0];
		public int positionCount { get => _positions.Length; set => Array.Resize(ref _positions, value); }

		public void SetPosition(int index, Vector3 position) => _positions[index] = position;
		public Vector3 GetPosition(int index) => _positions[index];
	}
}

namespace UnityEngine.UI {
	public class Slider : Behaviour {
		public float value;
	}
}
