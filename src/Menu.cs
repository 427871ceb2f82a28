/*
 * Runs the session flow: a start-up fade from black, an Escape-toggled pause with a sensitivity
 * slider, and a game-over sequence that frames the player, fades out and reloads the scene. Update
 * chooses its branch from the begin, paused and gameIsOver flags, which gameBegin, pause, resume
 * and gameOver set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	public GameObject menuPanel;

	public Slider sensitivitySlider;

	public Text sensitivityText;

	public Settings settings;

	public Image fadeImage;

	public Camera mainCamera;

	public GameObject hudPanel;

	public Text gameOverText;

	public GameObject gameOverTrackAnchor;

	public Player player;

	public Camera overlayCamera;

	public AudioSource beginSound;

	public AudioSource gameOverSound;

	private bool paused;

	private float beginDelta;

	private bool begin;

	private float gameOverDelta;

	private bool gameIsOver;

	private float watchGameOverDelta;

	private void Start()
	{
		gameBegin();
	}

	private void Update()
	{
		if (begin)
		{
			// The fade waits until more than 60 frames have been rendered since the application
			// started; until then the screen stays black.
			if (Time.renderedFrameCount > 60)
			{
				Cursor.visible = false;
				Cursor.lockState = CursorLockMode.Locked;
				Color color = fadeImage.color;
				// Unscaled time lets the five-second fade run whatever the time scale.
				beginDelta -= Time.unscaledDeltaTime;
				color.a = Utility.easeOut(0f, 1f, beginDelta / 5f);
				fadeImage.color = color;
				if (beginDelta <= 0f)
				{
					begin = false;
					fadeImage.enabled = false;
				}
			}
		}
		else
		{
			// Escape is ignored during the opening fade and after game over.
			if (Input.GetKeyUp(KeyCode.Escape) && !gameIsOver)
			{
				paused = !paused;
				if (paused)
				{
					pause();
				}
				else
				{
					resume();
				}
			}
			if (paused)
			{
				Cursor.visible = true;
				Cursor.lockState = CursorLockMode.None;
				sensitivityText.text = "Sensitivity " + sensitivitySlider.value;
				// Scales the slider reading, so a value of 10 sets a look sensitivity of 1.5.
				settings.mouseLookSensitivity = sensitivitySlider.value * 0.15f;
			}
			else
			{
				Cursor.visible = false;
				Cursor.lockState = CursorLockMode.Locked;
			}
		}
		if (gameIsOver)
		{
			gameOverDelta -= Time.deltaTime;
			Color textColor = gameOverText.color;
			// The fraction falls from 1 to 0, so the game-over text fades in over ten seconds.
			textColor.a = Mathf.SmoothStep(1f, 0f, gameOverDelta / 10f);
			gameOverText.color = textColor;
			mainCamera.transform.position = gameOverTrackAnchor.transform.position;
			mainCamera.transform.LookAt(player.transform.position);
			// After the text phase, a second ten-second timer drives the fade before the scene
			// reloads.
			if (gameOverDelta <= 0f)
			{
				fadeImage.enabled = true;
				Color fadeColor = fadeImage.color;
				fadeColor.a = Utility.easeOut(1f, 0f, watchGameOverDelta / 10f);
				fadeImage.color = fadeColor;
				watchGameOverDelta -= Time.deltaTime;
				if (watchGameOverDelta <= 0f)
				{
					restart();
				}
			}
		}
	}

	public void pause()
	{
		paused = true;
		Time.timeScale = 0f;
		menuPanel.SetActive(true);
	}

	public void resume()
	{
		paused = false;
		Time.timeScale = 1f;
		menuPanel.SetActive(false);
	}

	public void restart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void exit()
	{
		Application.Quit();
	}

	private void gameBegin()
	{
		menuPanel.SetActive(false);
		beginDelta = 5f;
		fadeImage.enabled = true;
		fadeImage.color = Color.black;
		begin = true;
		// The time scale is global and survives scene loads, so a restart from the pause menu must
		// reset it here.
		Time.timeScale = 1f;
		gameOverText.enabled = false;
		beginSound.Play();
	}

	public void gameOver()
	{
		gameOverText.enabled = true;
		gameOverDelta = 10f;
		gameIsOver = true;
		hudPanel.SetActive(false);
		watchGameOverDelta = 10f;
		overlayCamera.enabled = false;
		gameOverSound.Play();
		beginSound.Stop();
	}
}
