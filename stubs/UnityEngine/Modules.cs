// Stands in for the Unity engine's UI, navigation and scene modules: only the members that the
// game's scripts and the example call.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		// The host builds the scene of the given index.
		public static Action<int> buildScene;
		static Scene active;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				Object.Destroy(gameObject);
			active.buildIndex = sceneBuildIndex;
			buildScene(sceneBuildIndex);
		}
	}
}
