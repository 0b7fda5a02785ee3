// A plain stand-in for the Unity engine, which no registry serves: only the members that src/ and
// example/ call, and Engine, the frame loop that Unity runs. The view is orthographic: rays run
// along +z and colliders are boxes around their object's position.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// This removes a GameObject from the scene at once and ignores anything else, such as a
		/// component. Unity delays a destroy until the end of the frame and can also destroy a
		/// component.
		/// </summary>
		public static void Destroy(Object obj){
			Engine.objects.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.Find(o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine){
			Engine.Run(routine);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Transform parent {
			get { return parentTransform; }
			// This keeps the local position, so the world position shifts to the parent's position
			// plus the old local one. Unity's parent property keeps the world position instead.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Vector3 position {
			// This only adds the parent's position and ignores rotation and scale, which Unity's
			// transforms apply.
			get { return parent == null ? localPosition : Vector3.Add(parent.position, localPosition, 1); }
			set { localPosition = parent == null ? value : Vector3.Add(value, parent.position, -1); }
		}
		public Transform GetChild(int index){
			return children[index];
		}
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
	}

	public class Material {
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider : Behaviour {
		public Vector3 size = new Vector3(0.2f, 0.2f, 0.2f);
		// The distance along the ray to where it enters the box, or -1 when it misses.
		internal float Enter(Ray ray){
			Vector3 p = transform.position;
			if(System.Math.Abs(ray.origin.x - p.x) > size.x / 2 || System.Math.Abs(ray.origin.y - p.y) > size.y / 2
				|| p.z + size.z / 2 < ray.origin.z){
				return -1;
			}
			return System.Math.Max(0, p.z - size.z / 2 - ray.origin.z);
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
		/// <summary>
		/// This uses the point's x and y as world coordinates. Unity's ScreenPointToRay converts
		/// pixel coordinates through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 point){
			return new Ray(new Vector3(point.x, point.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit){
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(GameObject o in Engine.objects){
				Collider collider = o.collider;
				float distance = collider != null && collider.enabled ? collider.Enter(ray) : -1;
				if(distance >= 0 && distance < nearest){
					nearest = distance;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		private static bool down, up;
		public static bool GetMouseButtonDown(int button){ return button == 0 && down; }
		public static bool GetMouseButtonUp(int button){ return button == 0 && up; }
		public static void SetButton(bool pressed){
			down = pressed;
			up = !pressed;
		}
		internal static void Clear(){ down = up = false; }
	}

	public static class Random {
		private static System.Random generator = new System.Random();
		public static int Range(int min, int max){ return generator.Next(min, max); }
	}

	public static class Mathf {
		public static float Min(float a, float b){ return System.Math.Min(a, b); }
	}

	public struct Vector2 {
		public static readonly Vector2 zero = new Vector2();
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		internal static Vector3 Add(Vector3 a, Vector3 b, float sign){
			return new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z);
		}
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 d = Add(target, current, -1);
			float distance = (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if(distance <= maxDistanceDelta){
				return target;
			}
			return Add(current, d, maxDistanceDelta / distance);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();
		/// <summary>
		/// This plays nothing and only records the clip. Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale){
			played.Add(clip);
		}
	}

	public enum CursorMode { Auto }

	public static class Cursor {
		public static Texture2D texture;
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode){
			Cursor.texture = texture;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's scene and frame loop: the host builds objects, then calls Frame once a frame.
	/// </summary>
	public static class Engine {
		private const float frameTime = 1.0f / 60;
		internal static List<GameObject> objects = new List<GameObject>();
		private static List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();
		private static float time;

		public static int Waiting { get { return routines.Count; } }

		public static void Reset(){
			objects.Clear();
			routines.Clear();
			Input.Clear();
			time = 0;
		}

		internal static void Run(IEnumerator routine){
			if(routine.MoveNext()){
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, time + (wait == null ? 0 : wait.seconds)));
			}
		}

		public static void Frame(){
			foreach(MonoBehaviour script in Scripts()){
				if(script.enabled && !script.started && objects.Contains(script.gameObject)){
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach(MonoBehaviour script in Scripts()){
				if(script.enabled && script.started && objects.Contains(script.gameObject)){
					Call(script, "Update");
				}
			}
			time += frameTime;
			List<KeyValuePair<IEnumerator, float>> due = routines.FindAll(r => r.Value <= time);
			routines.RemoveAll(r => r.Value <= time);
			foreach(KeyValuePair<IEnumerator, float> routine in due){
				Run(routine.Key);
			}
			Input.Clear();
		}

		private static List<MonoBehaviour> Scripts(){
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		private static void Call(MonoBehaviour script, string method){
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(found != null){
				found.Invoke(script, null);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
