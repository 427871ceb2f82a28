/*
 * Drives the first-person overlay each frame. Other components call the public methods to start
 * short countdown timers or set offsets, and LateUpdate reads player, wave and timer state to
 * refresh texts, fades and viewmodel poses. Each timer is set to its full length by a trigger call
 * and decreases by Time.deltaTime every frame. It is then divided by that length to get a fraction
 * for an interpolation, so a zero time scale freezes every effect. The gun and watering can share
 * the same bob offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
	public Text hpText;

	public Player player;

	public Image hurtImage;

	public Text infoMessageText;

	public Text equipmentNameText;

	public Text equipmentInfoText;

	public Text pointsText;

	public Text seedInfoText;

	public Text reloadText;

	public GameObject gunFlare;

	public GameObject gunModelParent;

	public GameObject gunModel;

	public GameObject wateringCanParent;

	public GameObject wateringCanModel;

	public Waves waves;

	public Text roundText;

	public Text roundTextBig;

	public Image crosshair;

	public Camera overlayCamera;

	public AudioSource roundSound;

	/// <summary>
	/// The timers below count down in seconds and may go negative; SmoothStep and Lerp clamp the
	/// fraction, so a negative value just holds the end state.
	/// </summary>
	private float hurtDelta;

	private float infoMessageDelta;

	private float equipmentNameDelta;

	private float pointsDelta;

	private int pointsFrom;

	private int pointsTo;

	private float gunFlareDelta;

	private float gunJoltDelta;

	private float gunBobDelta;

	private Vector3 gunModelBobPos;

	private Vector3 gunModelReloadPos;

	private float wateringCanTiltDelta;

	private Vector3 wateringCanPos;

	private float roundTextBigDelta;

	private void Start()
	{
		// Places the can anchor near the bottom-right of the overlay view, 2.1 units in front of
		// its camera.
		wateringCanParent.transform.position = overlayCamera.ViewportToWorldPoint(new Vector3(0.9f, 0.05f, 2.1f));
	}

	private void LateUpdate()
	{
		hpText.text = "HP " + player.health;
		hurtDelta -= Time.deltaTime;
		Color color = hurtImage.color;
		// hurt sets the timer to 1, so the overlay starts at alpha 0.9 and fades to 0 over one
		// second.
		color.a = Mathf.SmoothStep(0f, 0.9f, hurtDelta / 1f);
		hurtImage.color = color;
		if (infoMessageDelta < 0f)
		{
			infoMessageText.text = string.Empty;
		}
		infoMessageDelta -= Time.deltaTime;
		equipmentNameDelta -= Time.deltaTime;
		Color nameColor = equipmentNameText.color;
		nameColor.r = Mathf.SmoothStep(0f, 0.7f, equipmentNameDelta / 0.5f);
		equipmentNameText.color = nameColor;
		pointsDelta -= Time.deltaTime;
		// The fraction falls from 1 to 0, so the display moves from pointsFrom to pointsTo; from
		// 100 to 200 with 0.15 seconds left it shows 150.
		pointsText.text = "$" + Mathf.Lerp(pointsTo, pointsFrom, pointsDelta / 0.3f).ToString("n0");
		if (player.seedCount > 0)
		{
			if (player.seedType == 0)
			{
				seedInfoText.text = "Health Seeds";
			}
			else if (player.seedType == 1)
			{
				seedInfoText.text = "Ammo Seeds";
			}
			seedInfoText.text += " " + player.seedCount.ToString("n0");
		}
		else
		{
			seedInfoText.text = string.Empty;
		}
		if (player.equipIndex == 0)
		{
			equipmentInfoText.text = new string('I', player.gunMagAmmo) + "   " + player.gunReserveAmmo.ToString("n0");
		}
		else if (player.equipIndex == 1)
		{
			equipmentInfoText.text = new string('I', player.wateringCanAmmo);
		}
		if (gunFlare.activeInHierarchy && gunFlareDelta <= 0f)
		{
			gunFlare.SetActive(false);
		}
		gunFlareDelta -= Time.deltaTime;
		gunJoltDelta -= Time.deltaTime;
		Vector3 eulerAngles = gunModel.transform.eulerAngles;
		eulerAngles.x = Mathf.Lerp(0f, -40f, gunJoltDelta / 0.25f);
		gunModel.transform.eulerAngles = eulerAngles;
		// Moves the model a fixed share of the remaining distance toward anchor plus bob and
		// reload offsets; the factor clamps at 1, so frames over 0.05 seconds snap it there.
		gunModel.transform.position = Vector3.Lerp(gunModel.transform.position, gunModelParent.transform.position + gunModelBobPos + gunModelReloadPos, Time.deltaTime * 20f);
		wateringCanTiltDelta -= Time.deltaTime;
		Vector3 canAngles = wateringCanModel.transform.eulerAngles;
		canAngles.x = Mathf.SmoothStep(0f, 50f, wateringCanTiltDelta / 0.5f);
		wateringCanModel.transform.eulerAngles = canAngles;
		wateringCanModel.transform.position = Vector3.Lerp(wateringCanModel.transform.position, wateringCanParent.transform.position + gunModelBobPos + wateringCanPos, Time.deltaTime * 20f);
		roundTextBigDelta -= Time.deltaTime;
		// Once the banner from newRound has run its 4 seconds, it is hidden and the small round
		// label is refreshed every frame after.
		if (roundTextBigDelta <= 0f)
		{
			roundTextBig.gameObject.SetActive(false);
			roundText.text = "Round " + waves.round.ToString("n0");
		}
	}

	public void hurt()
	{
		hurtDelta = 1f;
	}

	public void showMessage(string message, float time)
	{
		infoMessageText.text = message;
		infoMessageDelta = time;
	}

	public void setEquipmentName(string name)
	{
		equipmentNameText.text = name;
		equipmentNameDelta = 0.5f;
	}

	public void setPoints(int amount)
	{
		// While a count animation is still running, the earlier start value is kept and only the
		// target changes.
		if (pointsDelta <= 0f)
		{
			pointsFrom = pointsTo;
		}
		pointsTo = amount;
		pointsDelta = 0.3f;
	}

	public void showGunFlare()
	{
		Vector3 eulerAngles = gunFlare.transform.eulerAngles;
		eulerAngles.z = Random.Range(0, 360);
		gunFlare.transform.eulerAngles = eulerAngles;
		gunFlareDelta = 0.03f;
		gunFlare.SetActive(true);
	}

	public void joltGun()
	{
		gunJoltDelta = 0.25f;
	}

	public void bobGun(float strength)
	{
		// A zero or negative strength resets the phase, which makes both sines 0 and centres the
		// model.
		if (strength <= 0f)
		{
			gunBobDelta = 0f;
		}
		gunBobDelta += Time.deltaTime * strength;
		float bobY = Mathf.Sin(gunBobDelta * 12f) * 0.05f;
		// The sideways sway runs at half the vertical frequency with twice the amplitude, tracing
		// a figure-eight.
		float bobX = Mathf.Sin(gunBobDelta * 6f) * 0.1f;
		gunModelBobPos = new Vector3(bobX, bobY, 0f);
	}

	public void reloadGun(bool gunDown)
	{
		if (gunDown)
		{
			gunModelReloadPos = new Vector3(0f, -1f, 0f);
		}
		else
		{
			gunModelReloadPos = Vector3.zero;
		}
	}

	public void tiltWateringCan()
	{
		wateringCanTiltDelta = 0.5f;
	}

	public void reloadWateringCan(bool canDown)
	{
		if (canDown)
		{
			wateringCanPos = new Vector3(0f, -1f, 0f);
		}
		else
		{
			wateringCanPos = Vector3.zero;
		}
	}

	public void newRound()
	{
		roundTextBig.gameObject.SetActive(true);
		// The small label stays blank until LateUpdate restores it after these four seconds.
		roundTextBigDelta = 4f;
		roundTextBig.text = "Round " + waves.round.ToString("n0");
		roundText.text = string.Empty;
		roundSound.Play();
	}
}
