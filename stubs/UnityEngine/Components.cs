// Stand-in for Unity's engine components and assets (camera, renderers, colliders, physics, animation,
// audio, particles, navigation, input, GUI). They hold the values that code sets and read them back;
// nothing is drawn, heard or simulated. Rays and triggers come from the host (Engine.AimTarget, Engine.Enter).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width { get; set; } public int height { get; set; } }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int w, int h) { width = w; height = h; }
	}
	public class Sprite : Object { }
	/// <summary>
	/// Always makes a shader of the given name; Unity's Shader.Find gives null for a name it does
	/// not know.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Material() { }
		public Material(Shader s) { shader = s; }
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; }
		public void SetFloat(string n, float v) { }
	}
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void Optimize() { }
		public void RecalculateNormals() { }
	}
	public class AudioClip : Object { public float length { get; set; } }
	public class Font : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>
		/// Depends only on enabled and the object being active; Unity's isVisible needs some camera
		/// to render the object.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer { }
	public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh; }
	public class TextMesh : Component { public string text; public Color color = Color.white; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.AllActive().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		public static Camera current { get { return main; } }
		/// <summary>
		/// The point is ignored: the ray starts at the camera and runs along its forward axis, not
		/// through that screen point as in Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
		/// <summary>
		/// x and y are always 0.5 here; Unity projects them through the camera's view.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 l = transform.InverseTransformPoint(p); return new Vector3(0.5f, 0.5f, l.z); }
	}
	public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Always a unit box at the object's position, whatever the collider's size or radius;
		/// Unity's bounds enclose the real shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}
	public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
	public class MeshCollider : Collider { }
	public class Collider2D : Behaviour { }
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
	}
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	/// <summary>Moves by what code asks; stands on the ground (y = 0) with nothing else in the way.</summary>
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; } = true;
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded) p.y = 0f;
			velocity = Time.deltaTime > 0f ? (p - transform.position) / Time.deltaTime : Vector3.zero;
			transform.position = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		/// <summary>
		/// Every mode adds f / mass to velocity at once, as Unity's Impulse does; Unity treats the
		/// other modes differently.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode) { velocity += f / mass; }
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// A name not yet known is added as a new layer and its index is returned; Unity's
		/// NameToLayer returns -1 instead.
		/// </summary>
		public static int NameToLayer(string n)
		{
			int i = names.IndexOf(n);
			if (i < 0) { names.Add(n); i = names.Count - 1; }
			return i;
		}
	}

	/// <summary>Rays hit the object that the host aims at (Engine.AimTarget, or the first of Engine.AimName that can be hit; its part tagged Engine.AimTag), if it is active and within reach.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>
		/// The ray's direction and layerMask are ignored and no geometry is tested. Unlike Unity, a
		/// ray may add a tagged child object or a BoxCollider to the target it checks.
		/// </summary>
		static bool Hit(Vector3 origin, float maxDistance, int mask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			// Aimed by name: the first such object whose aimed part can still be hit (a dead one's colliders are off).
			IEnumerable<GameObject> targets = Engine.AimName == null ? new[] { Engine.AimTarget }
				: Engine.AllActive().Where(x => x.name == Engine.AimName).ToArray();
			foreach (GameObject target in targets)
			{
				if (target == null || !target.activeInHierarchy) continue;
				GameObject g = target;
				if (Engine.AimTag != null)
				{
					Transform part = g.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.tag == Engine.AimTag);
					if (part == null)
					{
						part = new GameObject(Engine.AimTag) { tag = Engine.AimTag, layer = g.layer }.transform;
						part.SetParent(g.transform, false);
					}
					g = part.gameObject;
				}
				Collider c = g.GetComponent<Collider>() ?? g.AddComponent<BoxCollider>();
				float d = Vector3.Distance(origin, target.transform.position);
				if (!c.enabled || d > maxDistance) continue;
				hit.collider = c;
				hit.point = g.transform.position;
				hit.distance = d;
				hit.normal = Vector3.up;
				return true;
			}
			return false;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Hit(ray.origin, float.PositiveInfinity, -1, out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Hit(ray.origin, maxDistance, -1, out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Hit(ray.origin, maxDistance, layerMask, out hit); }
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float maxDistance, int layerMask) { return Hit(origin, maxDistance, layerMask, out hit); }
		public static bool Raycast(Vector3 origin, Vector3 dir, float maxDistance) { RaycastHit h; return Hit(origin, maxDistance, -1, out h); }
		public static bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, int layerMask) { RaycastHit h; return Hit(origin, maxDistance, layerMask, out h); }
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			// Tests only each collider's position against the radius, not its shape or size as
			// Unity does.
			return Object.FindObjectsOfType<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return OverlapSphere(position, radius).Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
		}
	}

	// ---------- animation and audio ----------
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public class AnimationClip : Object { public float length = 1f; public WrapMode wrapMode; }
	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight, length = 1f, normalizedTime;
		public WrapMode wrapMode;
		public int layer;
		public AnimationClip clip;
		public bool enabled;
	}
	/// <summary>Keeps its clips and which one plays; a clip plays for its length (1 s unless set).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		string playing;
		float endsAt;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// A name never added gets a fresh state here (length 1 s); Unity's indexer gives
				// null for it.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public bool isPlaying { get { return playing != null && (Time.time < endsAt || this[playing].wrapMode == WrapMode.Loop); } }
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		/// <summary>
		/// Returns true even for a clip never added, where Unity's Play returns false; the fade and
		/// mode overloads only call this.
		/// </summary>
		public bool Play(string name) { playing = name; endsAt = Time.time + this[name].length / Math.Max(0.01f, Math.Abs(this[name].speed)); return true; }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public bool Play(PlayMode mode) { return Play(); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name); }
		public bool IsPlaying(string name) { return playing == name && isPlaying; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { }
		public void Rewind(string name) { }
		public void Sample() { }
		public AnimationClip GetClip(string name) { return states.ContainsKey(name) ? states[name].clip : null; }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public void Play(string state) { }
	}
	public class AudioSource : Behaviour
	{
		public bool loop;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		public float time;
		/// <summary>
		/// isPlaying then stays true until Stop or Pause, even past the end of a clip that does not
		/// loop; Unity's source stops by itself.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public float duration = 1f, startDelay, startLifetime = 1f, startSpeed, startSize = 1f, playbackSpeed = 1f;
		/// <summary>
		/// Keeps playing until Stop, whatever duration says; Unity's non-looping system stops on
		/// its own.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
	}

	/// <summary>Walks straight to its destination at its speed each frame; no navmesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f, height = 2f, baseOffset;
		public bool updateRotation = true, autoBraking = true, isStopped;
		public Vector3 destination { get; set; }
		public bool hasPath { get; private set; }
		public Vector3 velocity { get; set; }
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
		public void Stop(bool stopUpdates) { isStopped = true; }
		public void ResetPath() { hasPath = false; }
		void Update()
		{
			if (!hasPath || isStopped) return;
			Vector3 to = destination - transform.position;
			to.y = 0f;
			if (to.magnitude <= stoppingDistance) return;
			Vector3 step = Vector3.MoveTowards(transform.position, new Vector3(destination.x, transform.position.y, destination.z), speed * Time.deltaTime);
			if (updateRotation && to.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(to);
			transform.position = step;
		}
	}

	// ---------- input ----------
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, R = 114, S = 115, W = 119, Menu = 319, Mouse0 = 323 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}
	/// <summary>No keys or touches unless the host gives them (Input.HoldKey for one frame).</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		/// <summary>The host holds this key for the next frame.</summary>
		public static void HoldKey(KeyCode k) { down.Add(k); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { down.Clear(); touches.Clear(); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		/// <summary>
		/// GetKey reads the same one-frame set as GetKeyDown, so a key held on several frames in a
		/// row reads as newly pressed on each of them, unlike in Unity.
		/// </summary>
		public static bool GetKey(KeyCode k) { return down.Contains(k); }
		public static bool GetMouseButton(int b) { return false; }
		public static float GetAxis(string axis) { return 0f; }
	}

	public enum TouchScreenKeyboardType { Default = 0 }
	/// <summary>The on-screen keyboard: the host types into the open one (Type) and closes it.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard open;
		public string text;
		public bool active;
		public bool done { get; private set; }
		public static bool visible { get { return open != null && open.active; } }
		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			open = new TouchScreenKeyboard { text = text, active = true };
			Debug.Log("[keyboard] open");
			return open;
		}
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) { return Open(text, type); }
		/// <summary>The host types into the open keyboard and closes it.</summary>
		public static void Type(string value)
		{
			if (open == null) return;
			open.text = value; open.done = true; open.active = false;
		}
	}

	// ---------- GUI and gizmos: nothing is drawn; text is logged when it changes ----------
	public static class GUI
	{
		static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
		public static Matrix4x4 matrix { get; set; }
		public static Color color { get; set; }
		public static void DrawTexture(Rect r, Texture t) { }
		static void Show(string kind, Rect r, string text)
		{
			string key = kind + r;
			string last;
			if (shown.TryGetValue(key, out last) && last == text) return;
			shown[key] = text;
			Debug.Log("[GUI " + kind + "] " + text);
		}
		public static string TextArea(Rect r, string text) { Show("TextArea", r, text); return text; }
		public static void Label(Rect r, string text) { Show("Label", r, text); }
		/// <summary>
		/// Never reports a click, unlike Unity's button.
		/// </summary>
		public static bool Button(Rect r, string text) { Show("Button", r, text); return false; }
	}
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
	}

	public class Projector : Behaviour { public Material material; }
}
