// Stand-in for the Unity engine: only the members that the game's scripts call, with a plain
// frame loop (Engine) in place of the editor's player. No physics, rendering or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The scene and its frame loop: Awake, Start, Update, due invokes, then coroutines.
	/// </summary>
	public static class Engine {
		public static readonly float FRAME = 0.02f;

		public static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
		static int frame;

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		public static void Reset() {
			roots.Clear();
			invokes.Clear();
			routines.Clear();
			frame = 0;
			Time.time = 0;
		}

		/// <summary>
		/// A GameObject kept out of the scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject Prefab(string name) {
			GameObject prefab = new GameObject(name);
			roots.Remove(prefab.transform);
			return prefab;
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds / FRAME); n > 0; n--) {
				Frame();
			}
		}

		static void Frame() {
			frame++;
			// Time moves a fixed 0.02 s per frame, not with the real clock as in Unity.
			Time.time = frame * FRAME;
			Time.deltaTime = FRAME;
			List<MonoBehaviour> live = Walk(roots).SelectMany(t => t.gameObject.GetComponents<MonoBehaviour>()).ToList();
			// Awake waits for the next frame here, while Unity calls it as soon as a component is
			// added or instantiated.
			foreach (MonoBehaviour b in live.Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in live.Where(b => !b.started && InScene(b.transform))) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b.started && InScene(b.transform))) {
				Call(b, "Update");
			}
			foreach (Invocation i in invokes.ToArray()) {
				if (i.time <= Time.time && invokes.Remove(i)) {
					if (i.repeat > 0) {
						i.time += i.repeat;
						invokes.Add(i);
					}
					Call(i.target, i.method);
				}
			}
			foreach (IEnumerator routine in routines.ToArray()) {
				if (!routine.MoveNext()) {
					routines.Remove(routine);
				}
			}
		}

		/// <summary>
		/// Active objects of the scene, parents before children.
		/// </summary>
		internal static IEnumerable<Transform> Walk(IEnumerable<Transform> transforms) {
			foreach (Transform t in transforms.ToArray()) {
				if (t.gameObject.activeSelf) {
					yield return t;
					foreach (Transform child in Walk(t.children)) {
						yield return child;
					}
				}
			}
		}

		internal static bool InScene(Transform t) {
			return t.parent == null ? roots.Contains(t) : InScene(t.parent);
		}

		/// <summary>
		/// Calls a method by name, private ones included; an exception is printed, as the console
		/// shows it, and the game goes on.
		/// </summary>
		internal static bool Call(object target, string method, params object[] args) {
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo[] p = m.GetParameters();
				if (m.Name == method && p.Length == args.Length && p.Zip(args, (q, a) => q.ParameterType.IsInstanceOfType(a)).All(ok => ok)) {
					try {
						m.Invoke(target, args);
					} catch (TargetInvocationException e) {
						Console.WriteLine(e.InnerException);
					}
					return true;
				}
			}
			return false;
		}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Copies the original's whole hierarchy into the scene; fields of the copy that pointed
		/// at parts of the original point at the copy's own parts.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			foreach (Component c in copies.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(c);
						if (value != null && copies.ContainsKey(value)) {
							f.SetValue(c, copies[value]);
						}
					}
				}
			}
			return (T)copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> copies) {
			GameObject copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.awoken = k.started = false;
				copy.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Takes the object and its children out of the scene at once, with their invokes; other
		/// objects, such as textures, are left to the garbage collector.
		/// </summary>
		public static void Destroy(Object obj) {
			// Destroying a component or asset does nothing here, whereas Unity removes the
			// component. The object also leaves the scene at once, not at the end of the frame as
			// in Unity.
			if (!(obj is GameObject)) {
				return;
			}
			Transform t = ((GameObject)obj).transform;
			(t.parent == null ? Engine.roots : t.parent.children).Remove(t);
			Engine.invokes.RemoveAll(i => !Engine.InScene(i.target.transform));
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.roots.Add(transform);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// The first active object of the scene with this name, else null.
		/// </summary>
		public static GameObject Find(string name) {
			// Matches the name only, while Unity also reads a name containing slashes as a path.
			Transform found = Engine.Walk(Engine.roots).FirstOrDefault(t => t.name == name);
			return found == null ? null : found.gameObject;
		}

		public void SendMessage(string methodName, params object[] value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				received |= Engine.Call(c, methodName, value);
			}
			if (!received) {
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken;
		internal bool started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			// Inactive children are included here; Unity's default leaves them out.
			return gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
	}

	public class Transform : Component {
		public readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// The local position is kept, so the world position changes; Unity keeps the world
			// position by default.
			set {
				Siblings().Remove(this);
				parentTransform = value;
				Siblings().Add(this);
			}
		}

		List<Transform> Siblings() {
			return parentTransform == null ? Engine.roots : parentTransform.children;
		}

		public Vector3 position {
			// Parent rotation and scale are ignored, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}

		/// <summary>
		/// Runs to the first yield now, then one step a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			// Whatever a step yields is ignored and the next step comes one frame later, unlike
			// Unity, where WaitForSeconds delays it.
			if (routine.MoveNext()) {
				Engine.routines.Add(routine);
			}
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Mathf {
		public static float PingPong(float t, float length) {
			// For negative t, % keeps the sign: PingPong(-1, 2) gives -1 here and 1 in Unity.
			return length - Math.Abs(t % (2 * length) - length);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static float Range(float minInclusive, float maxInclusive) {
			// NextDouble is below 1, so max is never returned, though Unity's float Range includes
			// it.
			return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
		}

		public static int Range(int minInclusive, int maxExclusive) {
			return random.Next(minInclusive, maxExclusive);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return a + b * -1;
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public override string ToString() {
			// Prints the full float text, such as (3, 0, 0), where Unity rounds to fixed decimals.
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class ColorUtility {
		/// <summary>
		/// Reads #RRGGBB or #RRGGBBAA.
		/// </summary>
		public static bool TryParseHtmlString(string htmlString, out Color color) {
			color = new Color();
			uint v;
			// Unity also accepts #RGB, #RGBA and colour names, which fail here.
			if ((htmlString.Length != 7 && htmlString.Length != 9) || htmlString[0] != '#' || !uint.TryParse(htmlString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out v)) {
				return false;
			}
			if (htmlString.Length == 7) {
				v = v << 8 | 255;
			}
			color = new Color((v >> 24) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
			return true;
		}
	}

	/// <summary>
	/// Adds force times the 0.02 s physics step to velocity; nothing moves the body.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce(Vector3 force) {
			velocity = velocity + force * 0.02f;
		}
	}

	public class Collider : Component {
	}

	public class ParticleSystem : Component {
	}

	public class Animator : Component {
		public string trigger;

		public void SetTrigger(string name) {
			trigger = name;
		}
	}

	/// <summary>
	/// A value, so that every renderer and every copy has its own.
	/// </summary>
	public struct Material {
		public Texture2D mainTexture;
		public Color color;

		/// <summary>
		/// The colour, and the main texture's size and bottom-left pixel.
		/// </summary>
		public override string ToString() {
			return color + (mainTexture == null ? "" : ", texture " + mainTexture.width + "x" + mainTexture.height + " from " + mainTexture.GetPixels(0, 0, 1, 1)[0]);
		}
	}

	public class MeshRenderer : Component {
		public Material material = new Material { color = new Color(1, 1, 1, 1) };
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// There is no sound device: a clip played prints its name.
	/// </summary>
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine(clip.name);
		}
	}

	/// <summary>
	/// Pixels in rows counted from the bottom.
	/// </summary>
	public class Texture2D : Object {
		public int width, height;
		Color[] pixels;

		public Texture2D(int width, int height) {
			Resize(width, height);
		}

		public void Resize(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() {
			return GetPixels(0, 0, width, height);
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors) {
			colors.CopyTo(pixels, 0);
		}

		/// <summary>
		/// The body is empty because pixels are read straight from the array, while Unity uploads
		/// them to the GPU.
		/// </summary>
		public void Apply() {
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			// The pivot is ignored, unlike Unity.
			return new Sprite { texture = texture, rect = rect };
		}
	}

	/// <summary>
	/// Finds the game's Resources/PATH.png beside the program.
	/// </summary>
	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			// Gives an empty T named after the file, not the loaded asset as Unity does; returns
			// null when the file is missing.
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
		}
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt in the working directory.
	/// </summary>
	public static class PlayerPrefs {
		static readonly string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs() {
			if (prefs == null) {
				prefs = new Dictionary<string, string>();
				foreach (string line in File.Exists(FILE) ? File.ReadAllLines(FILE) : new string[0]) {
					int i = line.IndexOf('=');
					if (i > 0) {
						prefs[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
			}
			return prefs;
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Prefs().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return int.TryParse(GetString(key), out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			Prefs()[key] = value;
			// Each SetString rewrites the file at once, while Unity writes on PlayerPrefs.Save or
			// on quit.
			File.WriteAllLines(FILE, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() {
			Prefs().Clear();
			File.Delete(FILE);
		}
	}

	/// <summary>
	/// Downloads in its constructor, so it is done when a coroutine yields it.
	/// </summary>
	public class WWW : IDisposable {
		public string text;
		public string error;

		public WWW(string url) {
			try {
				using (HttpClient client = new HttpClient()) {
					text = client.GetStringAsync(url).Result;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) {
			// Spaces become %20, while Unity's EscapeURL gives +.
			return Uri.EscapeDataString(s);
		}

		/// <summary>
		/// The request holds nothing once answered: its client is disposed in the constructor.
		/// </summary>
		public void Dispose() {
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public Color color;
	}

	public class Text : Component {
		public string text;
	}
}
