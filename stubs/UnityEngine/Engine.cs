// Stand-in for the Unity engine (not Unity itself): the frame loop, coroutines, levels, time,
// input, screen, saved preferences, sound, materials and GUI drawing. The host (example/) builds
// the scenes, sets the input and calls Host.Frame once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal object wait;
			internal float until;
			internal int frame;
			internal bool dead;

			internal bool Step() {
				try {
					if (!steps.MoveNext()) return false;
				} catch (Exception e) {
					Console.Error.WriteLine(e);
					return false;
				}
				wait = steps.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds w) until = Time.time + w.seconds;
				return true;
			}
		}

		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int? pending;
		internal static AsyncOperation loading;
		static float fixedClock;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Registers the next scene index; build makes its objects, as a scene file would.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>An object held outside the scene: not run and not found until it is instantiated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		/// <summary>Empties the engine: no objects, scenes, saved values or input.</summary>
		public static void Reset() {
			GameObject.all.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear(); Physics.Reset();
			pending = null; fixedClock = 0;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0; Time.timeScale = 1; Time.frameCount = 0;
			PlayerPrefs.DeleteAll(); Input.Reset(); GUI.drawn.Clear(); AudioListener.volume = 1;
			Application.platform = RuntimePlatform.LinuxPlayer; Application.systemLanguage = SystemLanguage.English;
			Application.openedURL = null; Application.quitAsked = false;
		}

		internal static IEnumerable<T> Behaviours<T>() where T : Component {
			return GameObject.all.Where(g => g.live).SelectMany(g => g.comps).OfType<T>().Where(c => !c.gone).ToList();
		}

		internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args) {
			try {
				return m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		static void Call(MonoBehaviour b, string name) {
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			// Only a parameterless method is found and its result is dropped, so an IEnumerator
			// Start runs none of its body here, while Unity runs it as a coroutine.
			if (m != null) Invoke(b, m, null);
		}

		internal static void Awake(Component c) {
			if (c is MonoBehaviour b && c.gameObject.live) Call(b, "Awake");
		}

		static void Each(string name) {
			foreach (MonoBehaviour b in Behaviours<MonoBehaviour>())
				if (b.started && !b.gone && b.gameObject.live) Call(b, name);
		}

		static void Resume(bool endOfFrame) {
			foreach (Routine r in routines.ToArray()) {
				if (r.dead) continue;
				if (r.owner.gone || !r.owner.gameObject.live) { r.dead = true; continue; }
				if (endOfFrame != (r.wait is WaitForEndOfFrame) || !endOfFrame && r.frame == Time.frameCount) continue;
				if (r.wait is WaitForSeconds && Time.time < r.until) continue;
				if (!r.Step()) r.dead = true;
			}
			routines.RemoveAll(r => r.dead);
		}

		static void Kill(GameObject go) {
			foreach (Transform kid in go.transform.kids.ToArray()) Kill(kid.gameObject);
			go.gone = true;
			foreach (Component c in go.comps) c.gone = true;
			if (go.transform.p != null) go.transform.p.kids.Remove(go.transform);
			GameObject.all.Remove(go);
		}

		/// <summary>
		/// One frame of 0.02 s of game time: Start, FixedUpdate with physics, Update, coroutines,
		/// LateUpdate, OnGUI, end-of-frame coroutines, destruction, then a pending level load.
		/// </summary>
		public static void Frame() {
			Time.frameCount++;
			// Every frame adds a fixed 0.02 s times timeScale, whatever real time passed; Unity
			// measures deltaTime from the real frame time.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (bool more = true; more; ) {
				more = false;
				foreach (MonoBehaviour b in Behaviours<MonoBehaviour>()) {
					if (b.started || b.gone || !b.gameObject.live) continue;
					b.started = more = true;
					Call(b, "Start");
				}
			}
			while (fixedClock + Time.fixedDeltaTime <= Time.time + 1e-4f) {
				fixedClock += Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			Resume(false);
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			Resume(true);
			foreach (Object o in doomed.ToArray()) {
				if (o is GameObject go) Kill(go);
				else { o.gone = true; ((Component)o).gameObject.comps.Remove((Component)o); }
			}
			doomed.Clear();
			if (pending != null) {
				int level = pending.Value;
				pending = null;
				foreach (GameObject go in GameObject.all.ToArray()) if (!go.transform.root.gameObject.keep && !go.gone) Kill(go);
				Application.loadedLevel = level;
				Time.timeSinceLevelLoad = 0;
				scenes[level].Value();
				loading.isDone = true;
				loading.progress = 1;
			}
			Input.EndFrame();
		}
	}

	public class AsyncOperation {
		public bool isDone;
		public float progress;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android }

	public enum SystemLanguage {
		Arabic, Chinese, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese,
		Russian, Spanish, Turkish, Ukrainian, Vietnamese
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>What OpenURL and Quit were asked, kept for the host.</summary>
		public static string openedURL;
		public static bool quitAsked;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Host.scenes[loadedLevel].Key; } }
		public static int levelCount { get { return Host.scenes.Count; } }
		public static void OpenURL(string url) { openedURL = url; }
		public static void Quit() { quitAsked = true; }
		public static void LoadLevel(int index) { LoadLevelAsync(index); }

		/// <summary>The scene is built at the end of the frame.</summary>
		public static AsyncOperation LoadLevelAsync(int index) {
			if (index >= levelCount) Console.Error.WriteLine("Level " + index + " couldn't be loaded");
			else Host.pending = index;
			return Host.loading = new AsyncOperation();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host before a frame; presses and releases last that one frame.</summary>
	public static class Input {
		static Vector3 mouse;
		/// <summary>The first touch stands for the mouse while there is one.</summary>
		public static Vector3 mousePosition { get { return touches.Count > 0 ? touches[0].position : mouse; } set { mouse = value; } }
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<Touch> touches = new List<Touch>();
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];

		public static void SetMouseButton(int button, bool pressed) {
			if (pressed && !held[button]) down[button] = true;
			if (!pressed && held[button]) up[button] = true;
			held[button] = pressed;
		}

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		/// <summary>
		/// An axis that was never set reads 0 here, where Unity throws for an axis that is not set
		/// up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame() { down = new bool[3]; up = new bool[3]; }
		internal static void Reset() { EndFrame(); held = new bool[3]; axes.Clear(); touches.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1280 by 720, where Unity reports the real window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Component {
		public int plays;
		/// <summary>
		/// Play only counts calls; no sound is made.
		/// </summary>
		public void Play() { plays++; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored, while Unity's Texture2D keeps them as its size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material {
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 textureOffset, textureScale = new Vector2(1, 1);
		/// <summary>
		/// Both setters ignore the property name and store a single offset or scale, where Unity
		/// sets the named texture property.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { textureOffset = offset; }
		public void SetTextureScale(string property, Vector2 scale) { textureScale = scale; }
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component {
		public Material material = new Material();
		internal override Component Copy() {
			var r = (Renderer)base.Copy();
			r.material = r.material.Copy();
			return r;
		}
	}

	public enum ScaleMode { StretchToFill }

	public static class GUI {
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();
		/// <summary>
		/// Only the rectangle and texture are recorded; nothing is drawn, and scale mode, blending
		/// and aspect are ignored, unlike Unity's GUI.DrawTexture.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
			drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		}
	}
}
