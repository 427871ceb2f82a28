/*
 * Runs the game's scripts in the built scene through Example's Frame, Play and Kill, and checks
 * what they show after set stretches of time. Each scene test starts with NewScene, which reloads
 * the scene and resets the static frame count and cursor that an earlier test may have changed.
 * Waits sit just on either side of a timing boundary, such as 4.9 and 5.1 seconds around the
 * five-second wave delay.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the scene's static state, so they stay in one class and run one at a time.
public class GameTests
{
	private static void NewScene()
	{
		// Main does not run under the tests, so the rebuild hook is set here.
		SceneManager.buildScene = index => Example.Build();
		SceneManager.LoadScene(0);
		Time.renderedFrameCount = 0;
		Cursor.visible = true;
	}

	private static T Find<T>() where T : MonoBehaviour => (T)Example.Find(typeof(T).Name);

	[Fact]
	public void EaseOutHoldsItsEndsAndEasesBetween()
	{
		Assert.Equal(2f, Utility.easeOut(2f, 10f, 0f));
		Assert.Equal(10f, Utility.easeOut(2f, 10f, 1f));
		Assert.Equal(2f, Utility.easeOut(2f, 10f, -1f));
		Assert.Equal(10f, Utility.easeOut(2f, 10f, 2f));
		// 1 - (1 - 0.5)² = 0.75, ahead of the 0.5 that a linear blend gives.
		Assert.Equal(0.75f, Utility.easeOut(0f, 1f, 0.5f));
	}

	[Fact]
	public void WavesSpawnAWaveAndHoldAtFifteenAlive()
	{
		NewScene();
		Waves waves = Find<Waves>();
		Example.Play(10f);
		Assert.Equal(5, waves.hive.enemies.Count);
		foreach (Enemy enemy in waves.hive.enemies)
		{
			Vector3 position = enemy.transform.position;
			Assert.True(enemy.gameObject.activeSelf);
			// The template stands at height 0.5; each clone must keep that height and share a
			// spawn point's x and z.
			Assert.Equal(0.5f, position.y);
			Assert.Contains(waves.spawnPoints, point => point.position.x == position.x && point.position.z == position.z);
		}
		waves.spawnPerWave = 30;
		Example.Play(30f);
		Assert.Equal(15, waves.hive.enemies.Count);
	}

	[Fact]
	public void AClearedWaveStartsATougherRound()
	{
		NewScene();
		Waves waves = Find<Waves>();
		Enemy template = waves.enemy.GetComponent<Enemy>();
		NavMeshAgent agent = waves.enemy.GetComponent<NavMeshAgent>();
		Example.Play(10f);
		// Clears the first wave; the next round is expected five seconds later, the
		// waveStartDelay.
		Example.Kill();
		Example.Play(4.9f);
		Assert.Equal(1, waves.round);
		Example.Play(0.2f);
		Assert.Equal(2, waves.round);
		// Round 2 raises the template itself: health goes from 100 to 125, attack from 10 to 15,
		// speed from 3.5 to 3.8, and spawnPerWave from 5 to 10.
		Assert.Equal(125, template.health);
		Assert.Equal(15, template.attackStrength);
		Assert.Equal(3.8f, agent.speed, 0.001f);
		Assert.Equal(10, waves.spawnPerWave);
		Assert.True(waves.hud.roundTextBig.gameObject.activeSelf);
		Assert.Equal("Round 2", waves.hud.roundTextBig.text);
		// The small round text stays empty while the big one shows, and takes over once the big
		// one hides.
		Assert.Equal("", waves.hud.roundText.text);
		Example.Play(4.1f);
		Assert.False(waves.hud.roundTextBig.gameObject.activeSelf);
		Assert.Equal("Round 2", waves.hud.roundText.text);
		// Set near the top, so the next round's expected 5, rather than 5.2, shows the speed held
		// at 5.
		agent.speed = 4.9f;
		Example.Play(15f);
		Example.Kill();
		Example.Play(5.2f);
		Assert.Equal(3, waves.round);
		Assert.Equal(5f, agent.speed);
	}

	[Fact]
	public void HudShowsHealthSeedsAmmoAndCountsPoints()
	{
		NewScene();
		HUD hud = Find<HUD>();
		Example.Frame();
		Assert.Equal("HP 100", hud.hpText.text);
		Assert.Equal("", hud.seedInfoText.text);
		// Eight bars for the 8 rounds in the magazine, three spaces, then the 32 in reserve.
		Assert.Equal("IIIIIIII   32", hud.equipmentInfoText.text);
		hud.player.seedCount = 3;
		hud.player.equipIndex = 1;
		Example.Frame();
		Assert.Equal("Health Seeds 3", hud.seedInfoText.text);
		// With equipIndex 1, the 5 watering can charges show as five bars, with no reserve.
		Assert.Equal("IIIII", hud.equipmentInfoText.text);
		hud.player.seedType = 1;
		hud.setPoints(250);
		Example.Play(0.15f);
		Assert.Equal("Ammo Seeds 3", hud.seedInfoText.text);
		// After 0.15 seconds the count is partway; Substring(1) drops the leading dollar sign.
		Assert.InRange(int.Parse(hud.pointsText.text.Substring(1)), 1, 249);
		// A second change while counting goes on from the old start rather than jumping.
		hud.setPoints(500);
		Example.Frame();
		Assert.InRange(int.Parse(hud.pointsText.text.Substring(1)), 1, 249);
		Example.Play(0.3f);
		Assert.Equal("$500", hud.pointsText.text);
	}

	[Fact]
	public void HudEffectsPeakAtTheirCallAndComeToRest()
	{
		NewScene();
		HUD hud = Find<HUD>();
		Example.Frame();
		// Build leaves this parent at the origin, so the first frame is what moves it to z 2.1.
		Assert.Equal(2.1f, hud.wateringCanParent.transform.position.z);
		hud.hurt();
		hud.setEquipmentName("Gun");
		hud.showMessage("hello", 0.5f);
		hud.showGunFlare();
		hud.joltGun();
		hud.tiltWateringCan();
		hud.reloadGun(true);
		hud.reloadWateringCan(true);
		Example.Frame();
		Assert.InRange(hud.hurtImage.color.a, 0.85f, 0.9f);
		Assert.InRange(hud.equipmentNameText.color.r, 0.65f, 0.7f);
		Assert.Equal("Gun", hud.equipmentNameText.text);
		Assert.Equal("hello", hud.infoMessageText.text);
		Assert.True(hud.gunFlare.activeSelf);
		Assert.InRange(hud.gunModel.transform.eulerAngles.x, -40f, -35f);
		Assert.InRange(hud.wateringCanModel.transform.eulerAngles.x, 45f, 50f);
		// After 1.1 seconds every effect has settled, with each model one unit below its parent.
		Example.Play(1.1f);
		Assert.Equal(0f, hud.hurtImage.color.a);
		Assert.Equal(0f, hud.equipmentNameText.color.r);
		Assert.Equal("", hud.infoMessageText.text);
		Assert.False(hud.gunFlare.activeSelf);
		Assert.Equal(0f, hud.gunModel.transform.eulerAngles.x);
		Assert.Equal(0f, hud.wateringCanModel.transform.eulerAngles.x);
		Assert.Equal(hud.gunModelParent.transform.position.y - 1f, hud.gunModel.transform.position.y, 0.001f);
		Assert.Equal(hud.wateringCanParent.transform.position.y - 1f, hud.wateringCanModel.transform.position.y, 0.001f);
		hud.bobGun(1f);
		Example.Frame();
		// A bob pushes the gun to the right of its parent.
		Assert.True(hud.gunModel.transform.position.x > hud.gunModelParent.transform.position.x);
	}

	[Fact]
	public void MenuOpensWithAFadeFromBlack()
	{
		NewScene();
		Menu menu = Find<Menu>();
		// The screen holds full black for the first second while the begin sound plays.
		Example.Play(1f);
		Assert.True(menu.fadeImage.enabled);
		Assert.Equal(1f, menu.fadeImage.color.a);
		Assert.True(menu.beginSound.isPlaying);
		Example.Play(2.5f);
		Assert.InRange(menu.fadeImage.color.a, 0.7f, 0.8f);
		Assert.False(Cursor.visible);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Example.Play(2.6f);
		Assert.False(menu.fadeImage.enabled);
	}

	[Fact]
	public void EscapePausesAndResumesAndTheMenuRestartsAndExits()
	{
		NewScene();
		Menu menu = Find<Menu>();
		menu.sensitivitySlider.value = 20f;
		// Waits past the opening fade, which ends by 6.1 seconds, before pressing Escape.
		Example.Play(6.1f);
		Example.Frame(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(menu.menuPanel.activeSelf);
		Assert.True(Cursor.visible);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		// Slider 20 gives 3, double Build's 1.5 at slider 10.
		Assert.Equal(3f, menu.settings.mouseLookSensitivity, 0.001f);
		Assert.Equal("Sensitivity 20", menu.sensitivityText.text);
		Example.Frame(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(menu.menuPanel.activeSelf);
		Assert.False(Cursor.visible);
		Example.Frame(KeyCode.Escape);
		menu.resume();
		Example.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Cursor.visible);
		// Restart loads a new scene at once, so there is another Menu instance and the old object
		// is gone from the list.
		menu.restart();
		Assert.NotSame(menu, Find<Menu>());
		Assert.DoesNotContain(menu.gameObject, GameObject.scene);
		bool quit = false;
		Action quitting = () => quit = true;
		// Main's exit handler is not attached here, so Quit only sets the flag; removing the
		// handler afterwards keeps it away from other tests.
		Application.quitting += quitting;
		menu.exit();
		Application.quitting -= quitting;
		Assert.True(quit);
	}

	[Fact]
	public void GameOverWatchesThePlayerThenFadesToANewScene()
	{
		NewScene();
		Menu menu = Find<Menu>();
		Example.Play(6.1f);
		menu.gameOver();
		// Escape after game over opens no menu and leaves time running.
		Example.Frame(KeyCode.Escape);
		Assert.False(menu.hudPanel.activeSelf);
		Assert.False(menu.overlayCamera.enabled);
		Assert.True(menu.gameOverSound.isPlaying);
		Assert.False(menu.beginSound.isPlaying);
		Assert.True(menu.gameOverText.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(menu.menuPanel.activeSelf);
		Assert.Equal(menu.gameOverTrackAnchor.transform.position, menu.mainCamera.transform.position);
		// Looking from (0, 10, -10) at the player at the origin pitches the camera down atan2(10,
		// 10), which is 45 degrees.
		Assert.Equal(45f, menu.mainCamera.transform.eulerAngles.x, 0.001f);
		Assert.Equal(0f, menu.mainCamera.transform.eulerAngles.y);
		Example.Play(5f);
		// Halfway through, the game over text is partly faded in.
		Assert.InRange(menu.gameOverText.color.a, 0.3f, 0.7f);
		Example.Play(5.1f);
		Assert.Equal(1f, menu.gameOverText.color.a);
		Assert.True(menu.fadeImage.enabled);
		Example.Play(5f);
		Assert.InRange(menu.fadeImage.color.a, 0.1f, 0.5f);
		Example.Play(5.1f);
		// About twenty seconds after game over the scene reloads, and the new menu starts near
		// full black.
		Menu next = Find<Menu>();
		Assert.NotSame(menu, next);
		Assert.True(next.fadeImage.enabled);
		Assert.InRange(next.fadeImage.color.a, 0.9f, 1f);
	}
}
