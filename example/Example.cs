/*
 * Builds the game's scene in code and plays it from standard input, one command a line: a number
 * plays that many seconds at 60 frames a second, a key name plays one frame with that key
 * released, "kill" destroys the living enemies, and other lines call a script's public method by
 * name. A status line follows each command. Frames reach scripts through SendMessage over the
 * shared GameObject.scene list, with Start sent once per object. LoadScene empties that list and
 * calls Build again through SceneManager.buildScene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does the host's part: builds the scene's objects as the editor's scene would hold them and plays
// them frame by frame, reading one input a line from standard input.
public static class Example
{
	/// <summary>
	/// Objects already sent Start, tracked per object; a rebuilt scene's objects are new instances,
	/// so they start afresh.
	/// </summary>
	private static readonly HashSet<GameObject> started = new HashSet<GameObject>();

	public static void Main()
	{
		// Any build index rebuilds this scene, so a script's LoadScene gets a fresh copy.
		SceneManager.buildScene = index => Build();
		Application.quitting += () => Environment.Exit(0);
		Build();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// Tried first, so "0" plays no frames instead of being read as KeyCode 0; the
			// invariant culture reads "2.5" with a dot decimal in any locale.
			if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				Play(seconds);
			}
			else if (Enum.TryParse(words[0], out KeyCode key))
			{
				// Key names match case-sensitively, so "escape" falls through to Call.
				Frame(key);
			}
			else if (words[0] == "kill")
			{
				Kill();
			}
			else
			{
				Call(words);
			}
			Console.WriteLine(Status());
		}
	}

	public static void Build()
	{
		Hive hive = Add<Hive>("Hive");
		GameObject enemy = new GameObject("Enemy");
		// Switched off before Enemy is added, because doing it afterwards would run OnDisable
		// while hive is still null. Staying off keeps the template out of the hive list and out of
		// Frame.
		enemy.SetActive(false);
		enemy.transform.position = new Vector3(0f, 0.5f, 0f);
		Enemy template = enemy.AddComponent<Enemy>();
		template.health = 100;
		template.attackStrength = 10;
		template.hive = hive;
		enemy.AddComponent<NavMeshAgent>().speed = 3.5f;
		Player player = Add<Player>("Player");
		player.health = 100;
		player.gunMagAmmo = 8;
		player.gunReserveAmmo = 32;
		player.wateringCanAmmo = 5;
		Camera overlayCamera = Add<Camera>("Overlay Camera");
		HUD hud = Add<HUD>("HUD");
		// The panels' widgets stand on the panel's object, so that switching the panel hides them.
		GameObject hudPanel = new GameObject("HUD Panel");
		Waves waves = Add<Waves>("Waves");
		waves.spawnPoints = new[] { Place("Spawn Point 1", new Vector3(10f, 0f, 20f)).transform, Place("Spawn Point 2", new Vector3(-10f, 0f, 20f)).transform };
		waves.enemy = enemy;
		waves.hive = hive;
		waves.hud = hud;
		waves.spawnPerWave = 5;
		waves.spawnDelayRange = new Vector2(0.5f, 1.5f);
		waves.waveStartDelay = 5f;
		waves.round = 1;
		hud.hpText = hudPanel.AddComponent<Text>();
		hud.player = player;
		hud.hurtImage = hudPanel.AddComponent<Image>();
		hud.infoMessageText = hudPanel.AddComponent<Text>();
		hud.equipmentNameText = hudPanel.AddComponent<Text>();
		hud.equipmentInfoText = hudPanel.AddComponent<Text>();
		hud.pointsText = hudPanel.AddComponent<Text>();
		hud.seedInfoText = hudPanel.AddComponent<Text>();
		hud.reloadText = hudPanel.AddComponent<Text>();
		hud.gunFlare = new GameObject("Gun Flare");
		hud.gunModelParent = Place("Gun Model Parent", new Vector3(0.5f, -0.4f, 1f));
		hud.gunModel = Place("Gun Model", hud.gunModelParent.transform.position);
		hud.wateringCanParent = new GameObject("Watering Can Parent");
		hud.wateringCanModel = new GameObject("Watering Can Model");
		hud.waves = waves;
		hud.roundText = hudPanel.AddComponent<Text>();
		hud.roundTextBig = Add<Text>("Round Text Big");
		hud.crosshair = hudPanel.AddComponent<Image>();
		hud.overlayCamera = overlayCamera;
		hud.roundSound = Add<AudioSource>("Round Sound");
		Menu menu = Add<Menu>("Menu");
		menu.menuPanel = new GameObject("Menu Panel");
		menu.sensitivitySlider = menu.menuPanel.AddComponent<Slider>();
		// Slider 10 goes with sensitivity 1.5; the tests expect 3 at slider 20.
		menu.sensitivitySlider.value = 10f;
		menu.sensitivityText = menu.menuPanel.AddComponent<Text>();
		menu.settings = Add<Settings>("Settings");
		menu.settings.mouseLookSensitivity = 1.5f;
		menu.fadeImage = Add<Image>("Fade Image");
		menu.mainCamera = Place("Main Camera", new Vector3(0f, 1.6f, 0f)).AddComponent<Camera>();
		menu.hudPanel = hudPanel;
		menu.gameOverText = Add<Text>("Game Over Text");
		menu.gameOverText.text = "GAME OVER";
		menu.gameOverTrackAnchor = Place("Game Over Track Anchor", new Vector3(0f, 10f, -10f));
		menu.player = player;
		menu.overlayCamera = overlayCamera;
		menu.beginSound = Add<AudioSource>("Begin Sound");
		menu.gameOverSound = Add<AudioSource>("Game Over Sound");
	}

	// One frame of 1/60 s: Start for each script new to the scene, then Update, then LateUpdate.
	public static void Frame(params KeyCode[] released)
	{
		// deltaTime is this times timeScale, so at timeScale 0 scaled motion stops.
		Time.unscaledDeltaTime = 1f / 60f;
		Time.renderedFrameCount += 1;
		// Replaced each frame, and Play passes no keys, so a key stays released for one frame
		// only.
		Input.keysUp = released;
		// A snapshot: objects made during this frame wait for the next one and then get Start
		// first; destroyed ones remain in the array but are inactive and skipped.
		GameObject[] objects = GameObject.scene.ToArray();
		foreach (string message in new[] { "Start", "Update", "LateUpdate" })
		{
			foreach (GameObject gameObject in objects)
			{
				// Start goes out to all objects before any Update; Add is false for objects
				// already started, and inactive objects wait until switched on.
				if (gameObject.activeInHierarchy && (message != "Start" || started.Add(gameObject)))
				{
					gameObject.SendMessage(message);
				}
			}
		}
	}

	public static void Play(float seconds)
	{
		// Plays seconds times 60 frames, rounded up: 2.5 gives 150, 0.01 gives 1, and zero gives
		// none.
		for (int frame = 0; frame < seconds * 60f; frame++)
		{
			Frame();
		}
	}

	// Destroys every enemy alive, as the player's gun does.
	public static void Kill()
	{
		// Copied first, since each Destroy's OnDisable removes that enemy from this list.
		foreach (Enemy enemy in ((Hive)Find("Hive")).enemies.ToArray())
		{
			Object.Destroy(enemy.gameObject);
		}
	}

	// The first script of that type in the scene.
	public static MonoBehaviour Find(string type)
	{
		// Matches the exact short type name in scene order, inactive objects included, and gives
		// null when nothing matches.
		return GameObject.scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(script => script.GetType().Name == type);
	}

	private static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	private static GameObject Place(string name, Vector3 position)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		return gameObject;
	}

	// Calls a public method of a script, as the menu's buttons and the game's other scripts do.
	private static void Call(string[] words)
	{
		MonoBehaviour script = Find(words[0]);
		// Only methods that the script's own class declares, not inherited ones.
		MethodInfo method = words.Length < 2 ? null : script?.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		ParameterInfo[] parameters = method?.GetParameters();
		if (method == null || parameters.Length != words.Length - 2)
		{
			Console.WriteLine("no such script or method, or it takes " + (parameters?.Length ?? 0) + " arguments");
			return;
		}
		try
		{
			// Every word is converted before Invoke, so a bad one is caught below without calling
			// the method; "HUD setPoints 250", for example, passes the int 250.
			method.Invoke(script, parameters.Select((parameter, i) => Convert.ChangeType(words[i + 2], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}
		catch (Exception e) when (e is FormatException || e is OverflowException)
		{
			Console.WriteLine("wrong arguments");
			return;
		}
		Frame();
	}

	// The enemies alive, the timeScale, the fade image's alpha and each text shown.
	private static string Status()
	{
		IEnumerable<string> texts = GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Text>()).Where(text => text.enabled && !string.IsNullOrEmpty(text.text)).Select(text => text.text);
		return "enemies " + ((Hive)Find("Hive")).enemies.Count + " | timeScale " + Time.timeScale + " | fade " + ((Menu)Find("Menu")).fadeImage.color.a.ToString("0.00") + " | " + string.Join(" | ", texts);
	}
}
