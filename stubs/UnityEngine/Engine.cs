// Stands in for the Unity engine: only the members that the game's scripts and the example call,
// each doing its plain work. No rendering, physics, sound, hierarchy or editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A GameObject's clone copies its components with their field values and its active state.
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original, clone = new GameObject(source.name + "(Clone)");
			clone.SetActive(false);
			clone.components.Clear();
			foreach (Component component in source.components)
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.SetActive(source.activeSelf);
			return clone;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and also accepts components, this
		/// stub switches the object off and drops it from the scene at once, and it takes only
		/// GameObjects.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.SetActive(false);
			GameObject.scene.Remove(gameObject);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene.
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// This stub has no parenting, so this is just activeSelf; in Unity, a parent that is
		/// switched off also hides its children.
		/// </summary>
		public bool activeInHierarchy => activeSelf;
		public Transform transform => GetComponent<Transform>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			SendMessage(value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake and OnEnable when a script is added to an active object; this stub
			// sends no message.
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Calls that method, private or not, on each enabled script of this object.
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				if (script.enabled)
					script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public void LookAt(Vector3 worldPosition)
		{
			float x = worldPosition.x - position.x, y = worldPosition.y - position.y, z = worldPosition.z - position.z;
			eulerAngles = new Vector3(-MathF.Atan2(y, MathF.Sqrt(x * x + z * z)) * 180f / MathF.PI, MathF.Atan2(x, z) * 180f / MathF.PI, 0f);
		}
	}

	public class Camera : Behaviour
	{
		// For an unrotated perspective camera with a 60 degree field of view on a 16:9 screen.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float height = 2f * position.z * MathF.Tan(MathF.PI / 6f);
			return transform.position + new Vector3((position.x - 0.5f) * height * 16f / 9f, (position.y - 0.5f) * height, position.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3();
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black => new Color { a = 1f };
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		public static float SmoothStep(float from, float to, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Sin(float f) => MathF.Sin(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	// The host sets unscaledDeltaTime and renderedFrameCount each frame.
	public static class Time
	{
		public static float timeScale = 1f;
		public static float unscaledDeltaTime;
		public static float deltaTime => unscaledDeltaTime * timeScale;
		public static int renderedFrameCount;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		// The keys that the host releases in this frame.
		public static KeyCode[] keysUp = new KeyCode[0];
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Application
	{
		public static event Action quitting;
		public static void Quit() => quitting?.Invoke();
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
