// Stand-in for the Unity engine, which is not rebuilt: only the types and members that the game's scripts
// call, plus Engine, the frame step with which the example plays the engine's part. Nothing is rendered:
// GUI calls are recorded in GUI.drawn, and Physics knows flat ground only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// This is only a null check; Unity's bool conversion also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeInHierarchy = true;
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		/// <summary>
		/// Searches every object made since Engine.Reset, active or not, and returns the first with
		/// that name; Unity's Find returns active objects only.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		/// <summary>
		/// A script without the method is skipped silently, unlike Unity, whose SendMessage by
		/// default logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => gameObject.guiTexture;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void StartCoroutine(string methodName) => Engine.Resume((IEnumerator)Engine.Call(this, methodName));
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The frame step: Start once before a script's first Update, then Update, due Invokes and coroutines,
	// then OnGUI, each found by name as Unity does.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string methodName, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();

		public static void Reset() {
			objects.Clear(); invokes.Clear(); routines.Clear(); GUI.drawn.Clear();
			Time.time = Time.deltaTime = 0;
			Screen.width = 1280;
			Screen.height = 480;
			GUI.matrix = N.Matrix4x4.Identity;
			Input.touching = Input.touchingBefore = false;
			Application.loadedLevelName = null;
		}

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started)) { behaviour.started = true; Call(behaviour, "Start"); }
			foreach (var behaviour in behaviours) Call(behaviour, "Update");
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList()) { invokes.Remove(invoke); Call(invoke.behaviour, invoke.methodName); }
			foreach (var routine in routines.Where(r => r.due <= Time.time).ToList()) { routines.Remove(routine); Resume(routine.routine); }
			GUI.drawn.Clear();
			// OnGUI runs once per step here; Unity calls it several times a frame, once for each
			// GUI event such as layout and repaint.
			foreach (var behaviour in behaviours) Call(behaviour, "OnGUI");
			Input.touchingBefore = Input.touching;
		}

		internal static object Call(MonoBehaviour behaviour, string methodName, params object[] args) {
			var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		internal static void Resume(IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		Quaternion localRotation = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		// As in Unity, a new parent keeps the child where it is in the world.
		public Transform parent {
			get => parentTransform;
			set { var (worldPosition, worldRotation) = (position, rotation); parentTransform = value; position = worldPosition; rotation = worldRotation; }
		}
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
	}

	public class GUITexture : Component {
		public Rect pixelInset;
		public Texture texture;
		// The object's position is in viewport units (0 to 1, origin bottom left), as Input.mousePosition is.
		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public enum FontStyle { Normal, Bold }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class GUI {
		public static N.Matrix4x4 matrix = N.Matrix4x4.Identity;
		// What OnGUI drew this frame: a label's text or a texture, with the rotation of GUI.matrix in degrees.
		public static List<(Rect rect, string text, Texture texture, float angle)> drawn = new List<(Rect, string, Texture, float)>();
		static float angle => MathF.Atan2(matrix.M12, matrix.M11) * Mathf.Rad2Deg;
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add((position, text, null, angle));
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, null, image, angle));
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
			GUI.matrix = GUI.matrix * N.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad, new N.Vector3(pivotPoint.x, pivotPoint.y, 0));
	}

	public static class Screen { public static int width = 1280, height = 480; }
	public static class Time { public static float time, deltaTime; }

	// The example sets mousePosition and touching (button 0 held) before each frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool touching;
		internal static bool touchingBefore;
		/// <summary>
		/// The button number is ignored, so touching stands for every button at once; Unity tracks
		/// each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => touching && !touchingBefore;
		public static bool GetMouseButton(int button) => touching;
		public static bool GetMouseButtonUp(int button) => !touching && touchingBefore;
	}

	// Kept between runs in a small file in the working folder, as a device keeps them.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> stored;
		static Dictionary<string, int> prefs => stored ??= File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
		/// <summary>
		/// Every SetInt writes the file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
		public static void DeleteAll() {
			stored = new Dictionary<string, int>();
			File.Delete(path);
		}
	}

	public static class Application {
		public static bool isEditor = false;
		public static string loadedLevelName;
		/// <summary>
		/// Only the name is recorded, so the current objects keep running; Unity would replace the
		/// scene.
		/// </summary>
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Debug.Log("Application.LoadLevel(" + name + ")");
		}
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL(" + url + ")");
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion numerics => new N.Quaternion(x, y, z, w);
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		// Unity's order: about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion Inverse(Quaternion q) => new Quaternion(N.Quaternion.Inverse(q.numerics));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.numerics * b.numerics);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.numerics);
			return new Vector3(r.X, r.Y, r.Z);
		}
		public Vector3 eulerAngles => new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin => x;
		public float yMin => y;
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"(x:{x:F1}, y:{y:F1}, width:{width:F1}, height:{height:F1})";
	}

	public class WheelCollider : Component {
		public Vector3 center;
		/// <summary>
		/// Here rpm can be set to drive the wheel; in Unity it is read-only and comes from the
		/// physics.
		/// </summary>
		public float radius, suspensionDistance, rpm, steerAngle;
	}

	// Flat ground: the horizontal plane at the height of its object's position.
	public class Collider : Component { }

	public struct RaycastHit { public Vector3 point; public float distance; }

	public class Collision {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			bool hit = false;
			hitInfo = default;
			foreach (var ground in Engine.objects.Select(o => o.GetComponent<Collider>()).Where(c => c)) {
				// Distance is counted in lengths of direction, not in world units as Unity counts
				// it, so the two agree only when direction has unit length.
				float distance = (ground.transform.position.y - origin.y) / direction.y;
				if (distance >= 0 && distance <= maxDistance && (!hit || distance < hitInfo.distance)) {
					hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance };
					hit = true;
				}
			}
			return hit;
		}
	}
}
