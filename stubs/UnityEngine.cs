// Stand-in for the Unity engine, which is not on these machines: only the members the scripts call.
// Coroutines run to their end at once; WWW downloads for real, and its texture reads only a PNG's
// header for width and height; PlayerPrefs keeps its ints in PlayerPrefs.txt in the working folder.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static List<Object> s_Objects = new List<Object>();

		public Object() {
			s_Objects.Add(this);
		}

		public static T FindObjectOfType<T>() where T : Object {
			// Unlike Unity, which skips inactive objects by default, this returns the first object
			// of type T ever created, active or not, and keeps every object for good.
			return s_Objects.OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf { get; private set; } = true;
		List<Component> m_Components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			m_Components.Add(component);
			// Awake is sent even on an inactive object, while Unity waits until the object is
			// first activated.
			component.Send("Awake");
			if(activeSelf) {
				component.Send("OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() {
			return m_Components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			if(value != activeSelf) {
				activeSelf = value;
				foreach(Component component in m_Components) {
					component.Send(value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal void Send(string message) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the whole coroutine before returning and yields nothing back, while Unity advances
		/// it one step per frame and returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			while(routine.MoveNext()) {
			}
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class HideInInspectorAttribute : Attribute {
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		public static int Range(int min, int max) {
			return System.Random.Shared.Next(min, max);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform;

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class PlayerPrefs {
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, int> s_Ints = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(line => line.Split(' ')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			return s_Ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			s_Ints[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(FILE, s_Ints.Select(pair => pair.Key + " " + pair.Value));
		}
	}

	public class WWW {
		public string error;
		byte[] m_Bytes;

		public WWW(string url) {
			try {
				m_Bytes = url.StartsWith("file:") ? File.ReadAllBytes(new Uri(url).LocalPath) : new HttpClient().GetByteArrayAsync(url).Result;
			} catch(Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }

		public Texture2D texture { get { return new Texture2D() { width = BinaryPrimitives.ReadInt32BigEndian(m_Bytes.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(m_Bytes.AsSpan(20)) }; } }
	}

	public class Texture2D {
		public int width;
		public int height;
	}

	public class Sprite {
		public Texture2D texture;

		/// <summary>
		/// The rect and pivot are ignored here, and Rect keeps none of its arguments.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite() { texture = texture };
		}
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) {
		}
	}

	public struct Vector2 {
		public static Vector2 zero;
	}

	public static class Time {
		public static float deltaTime = 0.02f;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction m_Calls;

		public void AddListener(UnityAction call) {
			m_Calls += call;
		}

		public void RemoveListener(UnityAction call) {
			m_Calls = (UnityAction)Delegate.RemoveAll(m_Calls, call);
		}

		public void Invoke() {
			m_Calls?.Invoke();
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
