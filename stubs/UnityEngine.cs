// A plain stand-in for the Unity engine: only what src/ calls, and the player loop (Engine.Frame) that the host runs.
// Nothing is drawn: a texture or clip is a named placeholder, and the GUI collects its text for the host to print.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class Material {
		public Texture mainTexture;
	}

	public class GUIStyle {
		public TextAnchor alignment;
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle();
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public struct Vector3 {
		public float x, y, z;
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a) {
		public static Color red => new Color(1, 0, 0, 1);
		public static Color grey => new Color(0.5F, 0.5F, 0.5F, 1);
		public override string ToString() => this == red ? "red" : this == grey ? "grey" : $"rgba({r}, {g}, {b}, {a})";
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Mathf {
		public static float Abs(float f) => System.Math.Abs(f);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static float value => (float)random.NextDouble();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 600 in this stub, where Unity reports the real screen size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> down = new HashSet<string>();
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
	}

	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel(int level) {
			loadedLevel = level;
			Engine.scene.Clear();
			Engine.routines.Clear();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public virtual T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public virtual T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public virtual void SendMessage(string methodName, object value = null) {
			foreach (var component in components.ToList()) {
				Engine.Call(component, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
		// No hierarchy: the object's own components are all its children.
		public virtual T GetComponentInChildren<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position, localEulerAngles;
		public Quaternion rotation;
		public Transform root => this;
		// Moves along the world axes.
		public virtual void Translate(float x, float y, float z) {
			position.x += x;
			position.y += y;
			position.z += z;
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioSource : Component {
		public virtual void PlayOneShot(AudioClip clip) => System.Console.WriteLine("sound: " + clip.name);
	}

	public class GUITexture : Component {
		public Color color;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public virtual void Play() => isPlaying = true;
	}

	// A box on x only: its width is its extent along x.
	public class Collider : Component {
		public bool isTrigger;
		public float width = 1;
		internal HashSet<Collider> inside = new HashSet<Collider>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public virtual void StartCoroutine(IEnumerator routine) => Engine.Start(routine);
	}

	public static class GUI {
		public static GUISkin skin;
		public static Rect area;
		public static List<string> lines = new List<string>();
		public static string pressed;
		public static void Box(Rect position, string text) {
			if (text != "") {
				lines.Add(text);
			}
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) => GUI.area = screenRect;
		public static void EndArea() {
		}
		public static void Box(string text) => GUI.lines.Add(text);
		public static void Label(string text) => GUI.lines.Add(text);
		public static bool Button(string text) {
			GUI.lines.Add("[" + text + "]");
			// Returns true only when the host has set GUI.pressed to this text, instead of on a
			// real click as in Unity.
			return GUI.pressed == text;
		}
	}

	// The player loop: one Frame call a frame of dt seconds.
	public static class Engine {
		internal class Routine {
			public IEnumerator steps;
			public int frame;
			public float due;
		}

		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static int frame;

		// Runs the routine to its next yield; null resumes next frame, WaitForSeconds once that time is past.
		internal static void Start(IEnumerator steps) {
			var routine = new Routine { steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine) {
			if (!routine.steps.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			routine.frame = frame;
			routine.due = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		internal static void Call(Component component, string methodName, object value) {
			// GetMethod finds only public methods, so a private Start, Update or message handler
			// is never called here, though Unity calls it.
			var method = component.GetType().GetMethod(methodName);
			var result = method?.Invoke(component, method.GetParameters().Length > 0 ? new[] { value } : null);
			if (result is IEnumerator steps) {
				Start(steps);
			}
		}

		public static void Frame(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			frame++;
			var components = scene.SelectMany(o => o.components).ToList();
			var behaviours = components.OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			foreach (var behaviour in behaviours) {
				Call(behaviour, "Update", null);
			}
			// The small margin keeps float sums of dt from missing a due frame.
			foreach (var routine in routines.ToList()) {
				if (routine.frame < frame && Time.time + 0.0001F >= routine.due) {
					Step(routine);
				}
			}
			var colliders = components.OfType<Collider>().ToList();
			foreach (var trigger in colliders.Where(c => c.isTrigger)) {
				foreach (var other in colliders.Where(c => c.gameObject != trigger.gameObject)) {
					// Overlap is tested on x alone, and only the trigger's object gets
					// OnTriggerEnter, unlike Unity, which sends it to both objects.
					if (Mathf.Abs(other.transform.position.x - trigger.transform.position.x) >= (other.width + trigger.width) / 2) {
						trigger.inside.Remove(other);
					} else if (trigger.inside.Add(other)) {
						trigger.gameObject.SendMessage("OnTriggerEnter", other);
					}
				}
			}
			GUI.lines.Clear();
			foreach (var behaviour in behaviours) {
				Call(behaviour, "OnGUI", null);
			}
			Input.down.Clear();
			GUI.pressed = null;
		}
	}
}
