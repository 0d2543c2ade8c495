/*
 * Exercises running, jumping, the camera and life display, coin pickups, the obstacle, distance
 * and score, the power-ups, the enemy spawner and the angle helper. Most tests use Play.Game with
 * the player held still. The tests that need motion pass running: true. PlaceCoin reuses the scene
 * object CoinGrp[1][0][0] wherever a pickup is needed, and returns its Item so that its parked
 * position can be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests {
	static Rigidbody2D Body => Play.Player.GetComponent<Rigidbody2D>();

	static Item PlaceCoin(Vector3 at) {
		Item coin = GameObject.Find("CoinGrp[1][0][0]").GetComponent<Item>();
		coin.transform.position = at;
		return coin;
	}

	[Fact]
	public void CharacterRunsRightStandsAndJumpsOnceMoreInTheAir() {
		Play.Game(running: true);
		float x = Play.Player.transform.position.x;
		Host.RunFrames(25);
		// In 25 frames the running player moves 5 to the right and stands on ground at y 2.5.
		Assert.Equal(x + 5, Play.Player.transform.position.x, 1);
		Assert.Equal(2.5f, Play.Player.transform.position.y, 1);

		PlatformerCharacter2D character = Play.Player.GetComponent<PlatformerCharacter2D>();
		// Moving left turns the character and mirrors its x scale to -1.
		character.Move(-1, false, false);
		Assert.False(character.facingRight);
		Assert.Equal(-1, Play.Player.transform.localScale.x);

		Input.Press("Jump");
		Host.RunFrames(10);
		Assert.True(Play.Player.transform.position.y > 4);
		// Vertical in mid-air gives a second jump with upward speed above 10. After it, Jump no
		// longer lifts the falling player.
		Input.Press("Vertical");
		Host.RunFrames(2);
		Assert.True(Body.velocity.y > 10);
		Host.RunFrames(30);
		Assert.True(Body.velocity.y < 0);
		Input.Press("Jump");
		Host.RunFrames(2);
		Assert.True(Body.velocity.y < 0);
	}

	[Fact]
	public void CameraAndLifeDisplayFollowThePlayerUntilItIsGone() {
		Play.Game(running: true);
		Host.RunFrames(60);
		Vector3 player = Play.Player.transform.position;
		// The camera is expected 6 to 9 ahead of the player, and the life display 1.6 above it.
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x, player.x + 6, player.x + 9);
		Assert.Equal(player.y + 1.6f, GameObject.Find("UI_life Display").transform.position.y, 3);

		// Once the player is destroyed, the display stops moving.
		Object.Destroy(Play.Player);
		Host.RunFrames(1);
		Vector3 display = GameObject.Find("UI_life Display").transform.position;
		Host.RunFrames(5);
		Assert.Equal(display, GameObject.Find("UI_life Display").transform.position);
	}

	[Fact]
	public void TouchedCoinIsCountedShownAsAnEffectAndHidden() {
		Play.Game();
		Item coin = PlaceCoin(Play.Player.transform.position);
		Host.RunFrames(1);
		Assert.Equal(1f, Play.State.coin);
		// A counted coin is parked at (-100, -100), and a CoinEffect child appears on the player.
		Assert.Equal(new Vector3(-100, -100, 0), coin.transform.position);
		Assert.NotNull(Play.Player.transform.Find("CoinEffect"));
	}

	[Fact]
	public void ObstacleIsHiddenUnlessIgnoredAndPlaysHitObjOnceSoundIsOn() {
		Play.Game();
		Item obstacle = Play.Get<Item>("Obstacle");
		// With sound off, ItemGet plays nothing and parks the obstacle. With the audio source on
		// and hitIgnore set, it plays HitObj and leaves the obstacle at 40.
		Assert.DoesNotContain("HitObj", Play.Log(obstacle.ItemGet));
		Assert.Equal(-100, obstacle.transform.position.x);

		GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled = true;
		obstacle.transform.position = new Vector3(40, 40, 0);
		Play.State.hitIgnore = true;
		Assert.Contains("Sound: HitObj", Play.Log(obstacle.ItemGet));
		Assert.Equal(40, obstacle.transform.position.x);
	}

	[Fact]
	public void DistanceGrowsUntilGameOverAndTheHudShowsItAndTheCoins() {
		Play.Game();
		Host.RunFrames(50);
		float distance = Play.State.distance;
		// 5 frames in Play.Game plus 50 here give a distance of 11 when rounded.
		Assert.Equal(11, distance, 0);
		Play.State.coin = 3;
		Host.RunFrames(1);
		Assert.Equal((int)Play.State.distance + "M", Play.Text("DistanceText"));
		Assert.Equal("3", Play.Text("CoinText"));
		Assert.Equal("3", Play.Get<GUIText>("CoinGUI").text);
		Assert.Equal("" + (int)Play.State.distance, Play.Get<GUIText>("ScoreGUI").text);

		Play.State.gameOver = true;
		// With the run over and GameControl off, distance stops growing.
		GameObject.Find("GameControl").SetActive(false);
		distance = Play.State.distance;
		Host.RunFrames(10);
		Assert.Equal(distance, Play.State.distance);

		GameObject scoreGui = GameObject.Find("ScoreGUI");
		// A copy keeps the lower score. Destroying the original stores 3 as 300, and destroying
		// the copy afterwards leaves 300 in place.
		GameObject lowerScore = Play.Drop(scoreGui, Vector3.zero);
		scoreGui.GetComponent<scoreScript>().IncreaseScore(3);
		Object.Destroy(scoreGui);
		Host.RunFrames(1);
		Assert.Equal(300, PlayerPrefs.GetInt("score"));
		Object.Destroy(lowerScore);
		Host.RunFrames(1);
		Assert.Equal(300, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void MagnetUsesOneStoredAndPullsCoinsInReach() {
		Play.Game(setUp: () => PlayerPrefs.SetInt("magnetCound", 2));
		Play.Get<powerUpManager>("PowerUps").activeMagnet();
		Host.RunFrames(2);
		// Of 2 stored magnets, activation uses 1 and shows the Magnet object.
		Assert.Equal(1, PlayerPrefs.GetInt("magnetCound"));
		Assert.NotNull(GameObject.Find("Magnet"));

		Item coin = PlaceCoin(Play.Player.transform.position + new Vector3(5, 0, 0));
		// A coin 5 to the right is pulled in, counted and parked within 30 frames.
		Host.RunFrames(30);
		Assert.Equal(1f, Play.State.coin);
		Assert.Equal(-100, coin.transform.position.x, 3);
	}

	[Fact]
	public void FiveXUsesOneStoredAndEachCoinAddsFiveAndFloatsUp() {
		Play.Game(setUp: () => PlayerPrefs.SetInt("coin5XCound", 1));
		Play.Get<powerUpManager>("PowerUps").active5X();
		Host.RunFrames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("coin5XCound"));

		Vector3 at = Play.Player.transform.position;
		Item coin = PlaceCoin(at);
		Host.RunFrames(20);
		// Under 5X one coin adds 5. It rises more than 1 above where it was placed and is parked
		// within 90 more frames.
		Assert.Equal(5f, Play.State.coin);
		Assert.True(coin.transform.position.y > at.y + 1);
		Host.RunFrames(90);
		Assert.Equal(-100, coin.transform.position.x);
	}

	[Fact]
	public void PowerUpsNeedAStoredOneAndEndWithTheCountdown() {
		Play.Game();
		powerUpManager powerUps = Play.Get<powerUpManager>("PowerUps");
		powerUps.activeMagnet();
		powerUps.active5X();
		powerUps.activeRelife();
		// With none stored, nothing starts and time keeps running.
		Assert.False(Play.State.coundFinish || Play.State.powerUpMagnetEn || Play.State.powerUp2xEn);
		Assert.Equal(1, Time.timeScale);

		PlayerPrefs.SetInt("magnetCound", 1);
		PlayerPrefs.SetInt("coin5XCound", 1);
		powerUps.activeMagnet();
		Host.RunFrames(1);
		powerUps.active5X();
		// After 20 * 62 frames both power-ups are still on. Two frames later both have ended and
		// their objects are gone.
		Host.RunFrames(20 * 62);
		Assert.True(Play.State.powerUp2xEn && Play.Player.GetComponent<PlatformerCharacter2D>().isMultiply);
		Assert.NotNull(GameObject.Find("Magnet"));
		Host.RunFrames(2);
		Assert.False(Play.State.powerUp2xEn || Play.Player.GetComponent<PlatformerCharacter2D>().isMultiply);
		Assert.Null(GameObject.Find("Magnet"));
		Assert.Null(GameObject.Find("CountPanel"));
	}

	[Fact]
	public void SpawnerDropsEnemiesAgainAfterADelay() {
		// Play.Load keeps the spawner active, unlike Play.Game.
		Play.Load("Game");
		GameObject.Find("Falling").SetActive(false);
		Play.Get<Platformer2DUserControl>("2D Character").speed = -1;
		Host.RunFrames(1);
		Assert.Single(Host.SceneObjects(), o => o.tag == "Enemy");
		Host.RunFrames(101);
		// One enemy exists after the first frame, and 2 or 3 exist after 101 more frames.
		Assert.InRange(Host.SceneObjects().Count(o => o.tag == "Enemy"), 2, 3);
	}

	[Fact]
	public void AngleIsTheSlopeOfTheLineInDegrees() {
		// A slope of 1 from (1,1) to (3,3) gives 45 degrees. A slope of -1 from (0,0) to (-2,2)
		// gives -45 degrees.
		Assert.Equal(45, CalculateAngle.GetAngle(new Vector3(1, 1, 0), new Vector3(3, 3, 0)), 3);
		Assert.Equal(-45, CalculateAngle.GetAngle(new Vector3(0, 0, 0), new Vector3(-2, 2, 0)), 3);
	}
}
