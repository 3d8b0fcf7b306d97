// Stand-in for the Unity engine: objects, components and the assets that the scripts hold.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string ownName = "";
		internal bool destroyed;
		public virtual string name { get => ownName; set => ownName = value; }
		internal virtual bool Alive => !destroyed;

		/// <summary>False for null and, as in the engine, for an object that has been destroyed.</summary>
		public static implicit operator bool(Object o) => o is not null && o.Alive;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
		public static void Destroy(Object obj) => Engine.Doom(obj, 0);
		public static void Destroy(Object obj, float seconds) => Engine.Doom(obj, seconds);
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.Root.keep = true;
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string, null included, is taken here, and a new object's tag is null. In Unity, tags
		/// start as Untagged and an undefined tag is rejected.
		/// </summary>
		public string tag;
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, keep;
		public Transform transform { get; }
		public GameObject gameObject => this;

		/// <summary>
		/// Named GameObject here; Unity names an object made this way New Game Object.
		/// </summary>
		public GameObject() : this("GameObject") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal GameObject Root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }
		/// <summary>In the live scene: not destroyed and not part of a prefab.</summary>
		internal bool InScene => !destroyed && !Root.prefab;

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		internal Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		internal Component AddComponent(Type type) {
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null) AddComponent(need.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Awake(c);
			return c;
		}

		public static GameObject FindWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && g.InScene);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag && g.InScene).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool started;
		internal override bool Alive => !destroyed && gameObject.Alive;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here, so changing it runs no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.InvokeRepeating(this, methodName, time, repeatRate);
		public static void print(object message) => Engine.Print(message?.ToString());
	}

	public sealed class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position; Quaternion r = rotation;
				SetParentKeepingLocal(value);
				position = p; rotation = r;
			}
		}

		internal void SetParentKeepingLocal(Transform value) {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Vector3 position {
			// The parent's scale is ignored here, unlike Unity, where a parent's scale also scales
			// the child's offset.
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set {
				Quaternion q = value.Normalized();
				localRotation = parentTransform == null ? q : (Quaternion.Inverse(parentTransform.rotation) * q).Normalized();
			}
		}

		public void LookAt(Vector3 worldPosition) {
			if (Vector3.Distance(worldPosition, position) > 1e-5f) rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = (localRotation * Quaternion.Euler(xAngle, yAngle, zAngle)).Normalized();

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	}

	public sealed class Material {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		/// <summary>
		/// Kept apart from color here, unlike Unity, where color reads and writes the _Color
		/// property.
		/// </summary>
		public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : color;
		internal Material Clone() {
			Material m = new Material { color = color, mainTextureOffset = mainTextureOffset };
			foreach (KeyValuePair<string, Color> p in colors) m.colors[p.Key] = p.Value;
			return m;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	/// <summary>A box with center and size in the object's space, turned with the object; scale is not applied.</summary>
	public class Collider : Component {
		public bool enabled = true;
		/// <summary>
		/// Unity's Collider base class has no center or size; those belong to BoxCollider there.
		/// </summary>
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>Mass 1, no gravity: forces add to the velocity, and the body moves by it each physics step.</summary>
	public class Rigidbody : Component {
		/// <summary>
		/// Unity turns gravity on for a new Rigidbody by default.
		/// </summary>
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity = velocity + force * Engine.FrameSeconds;
		public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play() => Engine.Print("[sound] " + (clip ? clip.name : "(no clip)"));
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Texture2D : Object { public Texture2D(string name) { this.name = name; } }
	public class Font : Object { public Font(string name) { this.name = name; } }

	public class GUIStyle {
		public Font font;
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal long resumeFrame;
	}
}
