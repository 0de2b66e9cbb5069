// Stand-in for the Unity engine (Unity 4 API): only the members that the game's scripts, the example and the tests call.
// No physics and no drawing; objects, frames, input, PlayerPrefs and levels behave as in Unity, run by the host (example/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 forward = new Vector3 (0, 0, 1), right = new Vector3 (1, 0, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public class GameObject
	{
		static List<GameObject> live = new List<GameObject> ();
		List<Component> components = new List<Component> ();
		public string name, tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			live.Add (this);
		}

		public static GameObject Find (string name) { return live.Find (g => g.name == name); }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		// calls the method, public or private, on each script of the object
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ())
				c.Call (methodName, value);
		}

		public override string ToString () { return name; }

		// for Application: a frame and a level's end
		internal static void RunFrame ()
		{
			foreach (Component c in live.ToArray ().SelectMany (g => g.components.ToArray ()).Where (c => !c.started)) {
				c.started = true;
				c.Call ("Start", null);
			}
			// Each of the three passes runs exactly once a frame, in this order; Unity runs
			// FixedUpdate on its own fixed timestep, zero or several times in a frame.
			foreach (string m in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (GameObject g in live.ToArray ())
					g.SendMessage (m);
		}

		internal static void EndLevel ()
		{
			// Only OnDisable is sent when a level ends; Unity also calls OnDestroy on the objects
			// it unloads.
			foreach (GameObject g in live.ToArray ())
				g.SendMessage ("OnDisable");
			live.Clear ();
		}
	}

	public class Component
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public override string ToString () { return name; }

		internal void Call (string methodName, object value)
		{
			// A message that no component takes is silently ignored here; Unity's SendMessage by
			// default logs an error when it finds no receiver.
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null)
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion rotation = Quaternion.Identity;
		public Transform parent;

		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public Vector3 forward { get { return Rotate (Vector3.forward); } }

		public Vector3 eulerAngles {
			set { rotation = Quaternion.CreateFromYawPitchRoll (value.y * Mathf.Deg2Rad, value.x * Mathf.Deg2Rad, value.z * Mathf.Deg2Rad); }
		}

		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			rotation = Quaternion.CreateFromYawPitchRoll ((float)Math.Atan2 (d.x, d.z), -(float)Math.Asin (d.y / length), 0);
		}

		public void Translate (Vector3 translation)
		{
			position = position + Rotate (translation);
		}

		Vector3 Rotate (Vector3 v)
		{
			System.Numerics.Vector3 r = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (v.x, v.y, v.z), rotation);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public enum ForceMode { Impulse }
	public enum RigidbodyConstraints { None, FreezeRotation }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;

		Vector3 impulse;

		// mass 1: impulses pile up and add to the velocity at the physics step, here the frame's LateUpdate pass
		public void AddForce (float x, float y, float z, ForceMode mode) { impulse = impulse + new Vector3 (x, y, z); }
		void LateUpdate ()
		{
			velocity = velocity + impulse;
			impulse = new Vector3 ();
		}
		public void AddTorque (Vector3 torque) { angularVelocity = angularVelocity + torque; }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public class Camera : Component
	{
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public bool IsPlaying (string name) { return playing == name; }
		public void Play (string animation) { playing = animation; }
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	public class Material
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets [propertyName] = offset; }
		public Vector2 GetTextureOffset (string propertyName) { return offsets.GetValueOrDefault (propertyName); }
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is fixed at one sixtieth, and timeScale changes nothing; in Unity deltaTime
		/// follows the real frame time and is scaled by timeScale.
		/// </summary>
		public static float time, deltaTime = 1f / 60, timeScale = 1;
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180;
		public static float Round (float f) { return (float)Math.Round (f); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// ints kept in a file in the working folder, so that they last from one run to the next
	public static class PlayerPrefs
	{
		public const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Load ()
		{
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key) { return Load ().GetValueOrDefault (key); }

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		// set by the host for the next frame: mouse button 0 goes down, a touch begins
		public static bool mouseButtonDown;
		public static int touchCount;

		// as on a device, a touch is also a press of mouse button 0 (Unity's simulateMouseWithTouches)
		public static bool GetMouseButtonDown (int button) { return button == 0 && (mouseButtonDown || touchCount > 0); }
		/// <summary>
		/// The index is ignored and every touch has just begun; Unity throws for an index past
		/// touchCount and reports each touch's real phase.
		/// </summary>
		public static Touch GetTouch (int index) { return new Touch { phase = TouchPhase.Began }; }
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		public static Action<int> buildLevel; // set by the host: builds a level's objects
		static int nextLevel = -1;

		public static void LoadLevel (int index) { nextLevel = index; }

		// for the host: a frame, then the level asked for, if any
		public static void RunFrame ()
		{
			GameObject.RunFrame ();
			Time.time += Time.deltaTime;
			Input.mouseButtonDown = false;
			Input.touchCount = 0;
			if (nextLevel >= 0)
				OpenLevel ();
		}

		// for the host: ends the level and builds the one asked for
		public static void OpenLevel ()
		{
			GameObject.EndLevel ();
			loadedLevel = nextLevel;
			nextLevel = -1;
			buildLevel (loadedLevel);
		}
	}
}
