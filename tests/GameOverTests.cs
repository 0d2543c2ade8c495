/*
 * Runs the Game scene through death, pause, retry, relife, sound switching and coin counting, and
 * checks Time.timeScale, the stored PlayerPrefs and the on-screen texts. Each test starts with
 * Play.Game, which wipes PlayerPrefs and reloads the scene. Stored values therefore have to be
 * seeded in its setUp callback, which runs after the load but before the scene's first frames. Run
 * state is read and written through Play.State, and the buttons are called on the GameControl
 * component.
 */
using UnityEngine;
using Xunit;

public class GameOverTests {
	static GameControl Control => Play.Get<GameControl>("GameControl");

	/// <summary>
	/// Writes the run's coins and distance straight into the shared state, as if they had been
	/// earned.
	/// </summary>
	static void Run(float coin, float distance) {
		Play.State.coin = coin;
		Play.State.distance = distance;
	}

	/// <summary>
	/// Puts the player on the object named Remover and runs one frame.
	/// ObstacleEndsTheRunAndPutsTheHiddenPlayerBackAtTheStart in HealthTests expects this to end
	/// the run.
	/// </summary>
	static void Die() {
		Play.Player.transform.position = GameObject.Find("Remover").transform.position;
		Host.RunFrames(1);
	}

	[Fact]
	public void GameOverSavesTheRunStopsTimeAndShowsTheScreen() {
		// Seeded so the totals show: 7 coins on top of the stored 100 gives 107, and the distance
		// of 50 beats the stored best of 40.
		Play.Game(setUp: () => { PlayerPrefs.SetFloat("bestDistance", 40); PlayerPrefs.SetFloat("totalCollectedCoins", 100); });
		GameObject.Find("HUD").SetActive(false);
		Run(7, 50);
		Play.State.gameOver = true;
		Host.RunFrames(2);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(107f, PlayerPrefs.GetFloat("totalCollectedCoins"));
		Assert.Equal(50f, PlayerPrefs.GetFloat("bestDistance"));
		// Expected in order: the run's coins, the stored total, the run's distance and the best
		// distance, which is now 50.
		Assert.Equal(new[] { "7", "107", "50", "50" }, new[] { Play.Text("RunCoins"), Play.Text("TotalCoins"), Play.Text("RunDistance"), Play.Text("BestDistance") });
	}

	[Fact]
	public void EachDeathSavesOnceAndTheBestOnlyWhenBeaten() {
		Play.Game(setUp: () => PlayerPrefs.SetFloat("bestDistance", 40));
		GameObject.Find("HUD").SetActive(false);
		Run(5, 30);
		Play.State.gameOver = true;
		// gameOver is set again after a frame. The total still reads 5, so a death is saved once,
		// and 30 does not replace the stored best of 40.
		Host.RunFrames(1);
		Play.State.gameOver = true;
		Host.RunFrames(1);
		Assert.Equal(5f, PlayerPrefs.GetFloat("totalCollectedCoins"));
		Assert.Equal(40f, PlayerPrefs.GetFloat("bestDistance"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void StoredRelifeCountsOneToFourBeforeTheGameOverScreen() {
		// A stored relife makes the game show a countdown panel before the game over screen.
		Play.Game(setUp: () => PlayerPrefs.SetInt("relifeCound", 1));
		Play.State.gameOver = true;
		Host.RunFrames(1);
		Assert.Equal("1", Play.Text("RelifeCountdown"));
		Assert.Null(GameObject.Find("GameOverScreen"));
		// After 1 + 184 frames the countdown reads 3, so each step takes 92 frames. After 92 more
		// frames the panel is gone and the game over screen is up.
		Host.RunFrames(92 * 2);
		Assert.Equal("3", Play.Text("RelifeCountdown"));
		Host.RunFrames(92);
		Assert.Null(GameObject.Find("RelifePanel"));
		Assert.NotNull(GameObject.Find("GameOverScreen"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RelifeKeepsTheRunRetryStartsItAgainAndMenuLoadsTheMenu() {
		Play.Game(setUp: () => PlayerPrefs.SetInt("relifeCound", 1));
		Run(4, 25);
		Die();
		Host.RunFrames(10);
		// Activating the stored relife and pressing the button spends it (1 to 0) and resumes the
		// run with its 4 coins. The distance may have grown past 25.
		Play.Get<powerUpManager>("PowerUps").activeRelife();
		Control.relifeBtn();
		Host.RunFrames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("relifeCound"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.State.gameOver);
		Assert.Equal(4f, Play.State.coin);
		Assert.True(Play.State.distance >= 25);
		Assert.True(Play.Player.GetComponent<PlatformerCharacter2D>().enabled && Play.Player.GetComponent<SpriteRenderer>().enabled);

		Die();
		Host.RunFrames(1);
		Assert.Equal(0, Time.timeScale);
		// Retry restarts time, zeroes coins and distance and sets bgWorldReset. The flag is
		// cleared again within 30 frames.
		Control.retryBtn();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal((0f, 0f), (Play.State.coin, Play.State.distance));
		Assert.True(Play.State.bgWorldReset);
		Host.RunFrames(30);
		Assert.False(Play.State.bgWorldReset);
		Assert.True(Play.Player.GetComponent<Platformer2DUserControl>().enabled);
		Play.State.coin = 3;
		// 7 is the 4 coins of the earlier run plus the 3 set here, saved by the pause.
		Control.pausebtn();
		Assert.Equal(7f, PlayerPrefs.GetFloat("totalCollectedCoins"));

		// The menu scene is only present after a frame has run.
		Control.switchMenuScreen();
		Host.RunFrames(1);
		Assert.NotNull(GameObject.Find("MenuController"));
	}

	[Fact]
	public void PauseStopsTimeAndSavesTheRunAndResumeStartsIt() {
		Play.Game();
		Run(6, 20);
		Control.pausebtn();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal((6f, 20f), (PlayerPrefs.GetFloat("totalCollectedCoins"), PlayerPrefs.GetFloat("bestDistance")));
		Host.RunFrames(10);
		// Distance stays at 20 over ten paused frames.
		Assert.Equal(20f, Play.State.distance);
		Control.resumeBtn();
		Assert.Equal(1, Time.timeScale);
		Control.pausebtn();
		// Pausing a second time leaves the total at 6, so the same coins are not added twice.
		Control.resumeBtn();
		Assert.Equal(6f, PlayerPrefs.GetFloat("totalCollectedCoins"));

		Play.Get<Platformer2DUserControl>("2D Character").speed = 0;
		Play.State.Pause(true);
		Host.RunFrames(3);
		Assert.Equal(0, Play.Player.GetComponent<Rigidbody2D>().velocity.x);
		// After Resume the body's x velocity is 10, even though speed was set to 0. While paused
		// it stays at 0.
		Play.State.Resume();
		Host.RunFrames(3);
		Assert.Equal(10, Play.Player.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void SoundSettingFlipsAndTheManagerComesOnAtDistanceTen() {
		Play.Game();
		Play.State.soundEn = true;
		Play.State.distance = 9;
		Host.RunFrames(1);
		Assert.False(GameObject.Find("SoundManager").GetComponent<SoundManager>().enabled);
		// The sound manager is switched on at distance 10 but not at 9.
		Play.State.distance = 10;
		Host.RunFrames(1);
		Assert.True(GameObject.Find("SoundManager").GetComponent<SoundManager>().enabled);
		Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled);

		// Each call flips the stored sound value between "SoundDisble" and "SoundEnable", and the
		// audio source follows it.
		Control.gameOverSound();
		Assert.Equal("SoundDisble", PlayerPrefs.GetString("sound"));
		Assert.False(GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled);
		Control.gameOverSound();
		Assert.Equal("SoundEnable", PlayerPrefs.GetString("sound"));
	}

	[Fact]
	public void CoinsCountWithTheMultiplierAndAddToTheStoredTotal() {
		Play.Game(setUp: () => PlayerPrefs.SetFloat("totalCollectedCoins", 100));
		Play.State.CountCoins();
		Assert.Equal(1f, Play.State.coin);
		Play.Player.GetComponent<PlatformerCharacter2D>().isMultiply = true;
		// A plain coin adds 1 and a multiplied coin adds 2 more, so the count goes 1 to 3.
		// setCoins then adds the 3 to the stored 100, giving 103.
		Play.State.CountCoins();
		Assert.Equal(3f, Play.State.coin);
		Play.State.setCoins();
		Assert.Equal(103f, PlayerPrefs.GetFloat("totalCollectedCoins"));
	}
}
