// Stand-in for the Unity engine: only the members that src/ calls, and what example/Host.cs needs
// to build a scene. Clips are blank placeholders, heard as their names on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type) {
			return components.Find(component => component.GetType().Name == type);
		}

		public AudioSource audio {
			get { return (AudioSource) GetComponent("AudioSource"); }
		}
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// About half a second at 60 frames per second.
		/// </summary>
		private static int CLIP_FRAMES = 30;
		private int framesLeft;

		public bool isPlaying {
			get { return framesLeft > 0; }
		}

		public void Play() {
			Console.WriteLine(name);
			framesLeft = CLIP_FRAMES;
		}

		public void Stop() {
			framesLeft = 0;
		}

		void Update() {
			if (framesLeft > 0) {
				framesLeft--;
			}
		}
	}

	public class GUIText : Behaviour {
		private string shown;

		public string text {
			get { return shown; }
			set {
				if (value != shown) {
					Console.WriteLine(value);
				}
				shown = value;
			}
		}
	}

	public static class Input {
		public static string inputString;
	}

	public static class Application {
		/// <summary>
		/// The host loads this scene after the current frame.
		/// </summary>
		public static string levelToLoad;

		public static void LoadLevel(string name) {
			levelToLoad = name;
		}
	}

	public static class PlayerPrefs {
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static int GetInt(string key) {
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
