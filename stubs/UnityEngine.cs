// Stand-in for the Unity engine (UnityEngine): only the types and members that the game's scripts and
// the example use, doing what Unity does, with a player loop (Engine) in place of the engine's own.
// What a player would see or hear is printed, a line each, and kept in Engine.log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool Gone => destroyed;

		public static implicit operator bool (Object obj)
		{
			return obj is not null && !obj.Gone;
		}

		/// <summary>
		/// Destruction happens at once here, removing the object and its children from the scene,
		/// whereas Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ())
					Destroy (child.gameObject);
				foreach (Component c in go.components.ToArray ())
					Destroy (c);
				go.transform.parent = null;
				Engine.objects.Remove (go);
			} else if (obj is Component c) {
				(c as MonoBehaviour)?.Disable ();
				c.gameObject.components.Remove (c);
			}
			if (obj != null)
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			((obj as Component)?.gameObject ?? obj as GameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		/// <summary>
		/// Hiding disables only this object's own scripts, and showing calls no OnEnable until the
		/// next Frame. Unity also calls OnDisable on the children, and calls OnEnable at once.
		/// </summary>
		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Print (name + (value ? " shown" : " hidden"));
			if (!value)
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToArray ())
					mb.Disable ();
		}

		/// <summary>
		/// Awake waits for the next Engine.Frame here, whereas Unity calls it inside AddComponent
		/// when the object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindWithTag (tag);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo m = mb.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null)
					continue;
				received = true;
				object result = m.Invoke (mb, m.GetParameters ().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine)
					mb.StartCoroutine (routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Gone => destroyed || gameObject.destroyed;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage (methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled calls neither OnEnable nor OnDisable here, as Unity would; it only stops
		/// or resumes Start and Update.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		internal void Disable ()
		{
			if (live) {
				live = false;
				Engine.Call (this, "OnDisable");
			}
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Start (this, null, routine);
		}

		public void StartCoroutine (string methodName)
		{
			Engine.Start (this, methodName, (IEnumerator)Engine.Call (this, methodName));
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Engine.Routine r in Engine.routines.Where (r => r.owner == this && r.name == methodName).ToArray ()) {
				r.stopped = true;
				Engine.routines.Remove (r);
			}
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Position here is the sum of the parents' local positions, ignoring the rotation and
		/// scale that Unity applies.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		public void Translate (Vector3 translation)
		{
			localPosition = localPosition + translation;
		}

		/// <summary>
		/// Unity applies rotation and scale to the point, but here the point is only offset by the
		/// position.
		/// </summary>
		public Vector3 TransformPoint (float x, float y, float z)
		{
			return position + new Vector3 (x, y, z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D (string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip playing;
		float level = 1;
		public bool loop;
		public float time;
		public bool isPlaying { get; private set; }
		public AudioClip clip { get { return playing; } set { playing = value; time = 0; } }

		/// <summary>
		/// The volume is not clamped here, whereas Unity keeps it within 0..1.
		/// </summary>
		public float volume {
			get { return level; }
			set {
				level = value;
				Engine.Print (name + " volume " + value.ToString (CultureInfo.InvariantCulture));
			}
		}

		public void Play ()
		{
			isPlaying = true;
			Engine.Print (name + " plays " + clip?.name + (loop ? " (loop)" : "") + " from " + time.ToString ("F2", CultureInfo.InvariantCulture));
		}

		public void Pause ()
		{
			isPlaying = false;
			Engine.Print (name + " paused at " + time.ToString ("F2", CultureInfo.InvariantCulture));
		}

		public void Stop ()
		{
			isPlaying = false;
			time = 0;
		}

		public void PlayOneShot (AudioClip clip)
		{
			Engine.Print (name + " plays " + clip?.name + " once");
		}
	}

	public class AnimationClip : Object
	{
	}

	public struct AnimationInfo
	{
		public AnimationClip clip;
	}

	/// <summary>
	/// An animator controller: the current state and the transitions (state, trigger) -> state.
	/// </summary>
	public class Animator : Behaviour
	{
		public string state;
		public Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string> ();

		/// <summary>
		/// A trigger with no transition from the current state is dropped here. Unity keeps it set
		/// until a transition uses it or it is reset.
		/// </summary>
		public void SetTrigger (string trigger)
		{
			if (transitions.TryGetValue ((state, trigger), out string next)) {
				state = next;
				Engine.Print (name + " animates to " + state);
			}
		}

		public AnimationInfo[] GetCurrentAnimationClipState (int layerIndex)
		{
			return new[] { new AnimationInfo { clip = new AnimationClip { name = state } } };
		}
	}

	public static class Time
	{
		public static float time, timeScale = 1;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Print (message?.ToString ());
		}

		public static void LogError (object message)
		{
			Engine.Print ("Error: " + message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static string persistentDataPath = Path.Combine (Path.GetTempPath (), "game-data");

		public static void LoadLevel (string name)
		{
			Engine.nextLevel = name;
		}

		public static void OpenURL (string url)
		{
			Engine.Print ("Opens " + url);
		}

		/// <summary>
		/// The renderer is not here: the shot is a blank 1x1 PNG, written where Unity writes it on Android.
		/// </summary>
		public static void CaptureScreenshot (string filename)
		{
			Directory.CreateDirectory (persistentDataPath);
			File.WriteAllBytes (Path.Combine (persistentDataPath, filename), Convert.FromBase64String (
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4//8/AwAI/AL+hc2rNAAAAABJRU5ErkJggg=="));
			Engine.Print ("Screenshot " + filename);
		}
	}

	/// <summary>
	/// The Android activity bridge: the game calls its activity's ShortMessageDisplay toast.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public AndroidJavaObject (string className)
		{
			this.className = className;
		}

		public T GetStatic<T> (string fieldName)
		{
			return (T)(object)new AndroidJavaObject (className + "." + fieldName);
		}

		public void Call (string methodName, params object[] args)
		{
			Engine.Print (methodName + ": " + string.Join (", ", args));
		}

		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}

	/// <summary>
	/// The player loop: frames of fixed length, the scene table that LoadLevel builds from, and the printed log.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static List<string> log = new List<string> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static string nextLevel;
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float wakeTime;
			public int frame;
			public bool stopped;
		}

		public static void Print (string line)
		{
			log.Add (line);
			Console.WriteLine (line);
		}

		internal static object Call (MonoBehaviour mb, string methodName)
		{
			MethodInfo m = mb.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return m?.Invoke (mb, null);
		}

		internal static void Start (MonoBehaviour owner, string name, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			r.wakeTime = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		static bool Runs (MonoBehaviour mb)
		{
			return mb && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One frame: Awake, OnEnable, Start, Update, coroutines, then time moves on and a requested level loads.
		/// </summary>
		public static void Frame ()
		{
			frame++;
			foreach (MonoBehaviour mb in Behaviours ())
				if (!mb.awoken && Runs (mb)) {
					mb.awoken = true;
					Call (mb, "Awake");
				}
			foreach (MonoBehaviour mb in Behaviours ())
				if (!mb.live && mb.enabled && Runs (mb)) {
					mb.live = true;
					Call (mb, "OnEnable");
				}
			foreach (MonoBehaviour mb in Behaviours ())
				if (!mb.started && mb.enabled && Runs (mb)) {
					mb.started = true;
					Call (mb, "Start");
				}
			foreach (MonoBehaviour mb in Behaviours ())
				if (mb.started && mb.enabled && Runs (mb))
					Call (mb, "Update");
			foreach (Routine r in routines.ToArray ())
				if (!r.stopped && r.frame != frame && Time.time >= r.wakeTime) {
					if (Runs (r.owner))
						Step (r);
					else
						routines.Remove (r);
				}
			foreach (AudioSource source in objects.SelectMany (o => o.components.OfType<AudioSource> ()))
				if (source.isPlaying)
					source.time += frameTime;
			Time.time += Time.deltaTime;
			if (nextLevel != null)
				LoadNextLevel ();
		}

		static void LoadNextLevel ()
		{
			string level = nextLevel;
			nextLevel = null;
			foreach (GameObject go in objects.Where (o => !o.kept && o.transform.parent == null).ToArray ())
				Object.Destroy (go);
			Application.loadedLevelName = level;
			Print ("Level " + level + " loaded");
			if (scenes.TryGetValue (level, out Action build))
				build ();
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / frameTime); i++)
				Frame ();
		}

		/// <summary>
		/// Destroys every object and puts time and the log back to the start, for tests.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.Where (o => o.transform.parent == null).ToArray ())
				Object.Destroy (go);
			routines.Clear ();
			log.Clear ();
			nextLevel = null;
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = "";
		}
	}
}
