// Stand-in of the Unity engine, no real engine: only the members that the scripts call and what the
// start needs to set them going. It keeps named objects with children and components, calls the
// scripts' Main, Update, OnGUI and coroutines frame by frame, takes the input that the start sets
// for each frame, casts rays at sphere colliders and writes the GUI as lines of text. Nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public record struct Vector2(float x, float y) {
		public static Vector2 zero => new Vector2(0, 0);
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 forward => new Vector3(0, 0, 1);
	}

	public record struct Rect(float x, float y, float width, float height) {
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public class GameObject {
		internal static List<GameObject> all = new List<GameObject>();
		public string name;
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name);
	}

	public class Component {
		public GameObject gameObject;
		public string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public Camera camera => (Camera) GetComponent(typeof(Camera));
		public Animation animation => (Animation) GetComponent(typeof(Animation));
		public Renderer renderer => (Renderer) GetComponent(typeof(Renderer));

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public Component GetComponent(string type) => gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
	}

	public class Transform : Component {
		public Vector3 position;
		List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent) => parent.children.Add(this);

		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		// The view does not turn, so a direction is the same in the object's space and the world's.
		public Vector3 TransformDirection(Vector3 direction) => direction;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class AnimationState {
		public float length;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		// The clip last played, for the start to show.
		public string played;

		public void AddClip(string name, float length) => clips[name] = new AnimationState { length = length };

		public bool Play(string name) {
			played = name;
			return clips.ContainsKey(name);
		}

		public AnimationState this[string name] => clips[name];
	}

	public class GUIElement : Behaviour {
	}

	public class GUITexture : GUIElement {
		public Rect pixelInset;
	}

	public class Texture {
		public int width;
		public int height;

		public Texture(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	// A sphere centred on its object.
	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public float distance;
		public Transform transform;
	}

	public static class Physics {
		// Hits the nearest sphere within maxDistance in front of the origin, skipping objects whose
		// layer bit is not in layerMask; the distance is to the sphere's surface.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default;
			float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			foreach (GameObject g in GameObject.all) {
				SphereCollider sphere = (SphereCollider) g.GetComponent(typeof(SphereCollider));
				if (sphere == null || (layerMask & (1 << g.layer)) == 0) continue;
				Vector3 c = g.transform.position;
				float x = c.x - origin.x, y = c.y - origin.y, z = c.z - origin.z;
				float along = (x * direction.x + y * direction.y + z * direction.z) / length;
				float apart = x * x + y * y + z * z - along * along;
				if (apart > sphere.radius * sphere.radius) continue;
				float distance = along - MathF.Sqrt(sphere.radius * sphere.radius - apart);
				if (distance < 0 || distance > maxDistance || (hit.transform != null && distance >= hit.distance)) continue;
				hit = new RaycastHit { distance = distance, transform = g.transform };
			}
			return hit.transform != null;
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
		public static bool lockCursor;
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Input {
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector2? click;

		// Set by the start once a frame: the buttons held, the axis values and a mouse click, if any.
		public static void SetFrame(IEnumerable<string> buttons, Dictionary<string, float> axisValues, Vector2? clickAt) {
			before = held;
			held = new HashSet<string>(buttons);
			axes = axisValues;
			click = clickAt;
		}

		public static bool GetButton(string name) => held.Contains(name);

		public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);

		public static bool GetButtonUp(string name) => !held.Contains(name) && before.Contains(name);

		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
	}

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	public class GUIStyle {
		public string name;

		// Every character takes a cell of 10 by 20 pixels.
		public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * 10, 20);
	}

	// The screen is text: each call writes one line.
	public static class GUI {
		public static void Label(Rect position, Texture image) => Console.WriteLine($"Label {position} texture {image.width}x{image.height}");

		public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine($"Label {position} \"{text}\" {style.name}");

		public static bool Button(Rect position, string text) {
			Console.WriteLine($"Button {position} \"{text}\" button");
			return Input.click is Vector2 p && p.x >= position.x && p.x < position.x + position.width && p.y >= position.y && p.y < position.y + position.height;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			Console.WriteLine($"BeginScrollView {position} at ({scrollPosition.x}, {scrollPosition.y}) of {viewRect}");
			return scrollPosition;
		}

		public static void EndScrollView() => Console.WriteLine("EndScrollView");
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine("Log: " + message);
	}

	// The engine's part: sends the scripts their messages and runs their coroutines.
	public static class Engine {
		static List<(IEnumerator routine, Func<bool> due)> waiting = new List<(IEnumerator, Func<bool>)>();
		static int frame;

		// Forgets the scene, the coroutines, the time and the input, before a scene is built.
		public static void Reset() {
			GameObject.all.Clear();
			waiting.Clear();
			frame = 0;
			Time.time = 0;
			Input.SetFrame(new string[0], new Dictionary<string, float>(), null);
			Input.SetFrame(new string[0], new Dictionary<string, float>(), null);
		}

		// Calls Main() once on each script.
		public static void Start() => Send("Main", false);

		// One frame: Update() on each enabled script, the coroutines that are due, then OnGUI().
		public static void Frame(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Send("Update", true);
			foreach (var w in waiting.ToList()) {
				if (!w.due()) continue;
				waiting.Remove(w);
				Run(w.routine);
			}
			Send("OnGUI", true);
		}

		// Runs a coroutine up to its next yield; WaitForSeconds resumes it once that much time has
		// passed, anything else on the next frame.
		internal static void Run(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			int started = frame;
			Func<bool> due = () => frame > started;
			if (routine.Current is WaitForSeconds wait) {
				float at = Time.time + wait.seconds;
				due = () => Time.time >= at;
			}
			waiting.Add((routine, due));
		}

		static void Send(string message, bool onlyEnabled) {
			foreach (MonoBehaviour script in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
				if (onlyEnabled && !script.enabled) continue;
				script.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
