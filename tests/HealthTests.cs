/*
 * Checks damage, hurt feedback, the refill at zero health, falling out of the world and hitting
 * the obstacle in the Game scene. Hit drops a copy of Play.Enemy onto the player. It returns what
 * was written to standard error during the two frames the copy lands, where the played sound names
 * appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests {
	static PlayerHealth Health => Play.Player.GetComponent<PlayerHealth>();

	static string Hit() {
		// Eleven frames let any earlier hit's repeat period run out.
		// DamageComesNoFasterThanTheRepeatPeriod shows that a gap of 10 frames is enough.
		Host.RunFrames(11);
		return Play.Log(() => {
			Play.Drop(Play.Enemy, Play.Player.transform.position);
			Host.RunFrames(2);
		});
	}

	[Fact]
	public void EnemyHitTakesTenShrinksAndReddensTheBarAndPlaysTheHurtClip() {
		Play.Game(setUp: () => PlayerPrefs.SetString("sound", "SoundEnable"));
		Vector3 bar = GameObject.Find("lifebar").transform.localScale;
		Assert.Contains("Sound: Ouch", Hit());
		Assert.Equal(90f, Health.health);
		// Health 100 to 90 leaves the bar 0.9 of its width, and its red channel drops to 0.1.
		Assert.Equal(bar.x * 0.9f, GameObject.Find("lifebar").transform.localScale.x, 4);
		Assert.Equal(0.1f, GameObject.Find("lifebar").GetComponent<SpriteRenderer>().material.color.r, 4);

		// With sound off the hurt clip is no longer played, though the hit still takes 10.
		Play.State.soundEn = false;
		Assert.DoesNotContain("Ouch", Hit());
		Assert.Equal(80f, Health.health);
	}

	[Fact]
	public void DamageComesNoFasterThanTheRepeatPeriod() {
		Play.Game();
		Host.RunFrames(10);
		Play.Drop(Play.Enemy, Play.Player.transform.position);
		Host.RunFrames(2);
		Play.Drop(Play.Enemy, Play.Player.transform.position);
		// The second drop lands 2 frames after the first and takes nothing. The third, 10 frames
		// after the second hit, takes another 10.
		Host.RunFrames(2);
		Assert.Equal(90f, Health.health);
		Host.RunFrames(8);
		Play.Drop(Play.Enemy, Play.Player.transform.position);
		Host.RunFrames(2);
		Assert.Equal(80f, Health.health);
	}

	[Fact]
	public void AtZeroHealthALifeRefillsOnceThenTheHitKills() {
		Play.Game();
		Health.health = 0;
		// With checkForLife set, a hit at zero refills health to 100 and clears the flag.
		Play.State.checkForLife = true;
		Hit();
		Assert.Equal(100f, Health.health);
		Assert.False(Play.State.checkForLife);

		Health.health = 0;
		// With the flag already cleared, the hit kills the player: its colliders become triggers,
		// control stops, the Die parameter is set and the sprite moves to the UI sorting layer.
		Hit();
		Assert.True(Play.Player.GetComponents<Collider2D>().All(c => c.isTrigger));
		Assert.False(Play.Player.GetComponent<PlatformerCharacter2D>().enabled || Play.Player.GetComponent<Platformer2DUserControl>().enabled);
		Assert.True(Play.Player.GetComponent<Animator>().GetBool("Die"));
		Assert.Equal("UI", Play.Player.GetComponent<SpriteRenderer>().sortingLayerName);

		Health.Reset();
		// A canceled relife is reset by the fatal hit, which also sets checkForLife again, and the
		// player still dies.
		Play.State.reLifeCanceled = true;
		Play.State.checkForLife = true;
		Health.health = 0;
		Hit();
		Assert.False(Play.State.reLifeCanceled);
		Assert.True(Play.State.checkForLife);
		Assert.True(Play.Player.GetComponents<Collider2D>().All(c => c.isTrigger));
	}

	[Fact]
	public void FallingEndsTheRunAndDestroysWhatFallsInButTheMagnet() {
		Play.Game();
		GameObject enemy = Play.Drop(Play.Enemy, new Vector3(0, -14, 0));
		// Both copies fall to y -14. The ordinary one is destroyed, while the one tagged "magnet"
		// survives.
		GameObject magnet = Play.Drop(Play.Enemy, new Vector3(5, -14, 0));
		magnet.tag = "magnet";
		Host.RunFrames(1);
		Assert.True(enemy == null);
		Assert.True(magnet != null);
		Assert.NotNull(Play.Player);

		// When the player falls there, the player, the health bar and the moving layer's animation
		// all go, and the game over screen shows.
		Play.Player.transform.position = new Vector3(0, -14, 0);
		Host.RunFrames(1);
		Assert.Null(Play.Player);
		Assert.Null(GameObject.FindGameObjectWithTag("HealthBar"));
		Assert.False(GameObject.Find("Moving LayerObj").GetComponent<Animator>().enabled);
		Assert.NotNull(GameObject.Find("GameOverScreen"));

		Play.Game();
		// The game over screen still appears when the life display has been switched off.
		GameObject.Find("UI_life Display").SetActive(false);
		Play.Player.transform.position = new Vector3(0, -14, 0);
		Host.RunFrames(1);
		Assert.Null(Play.Player);
		Assert.NotNull(GameObject.Find("GameOverScreen"));
	}

	[Fact]
	public void ObstacleEndsTheRunAndPutsTheHiddenPlayerBackAtTheStart() {
		Play.Game();
		Play.Player.transform.position = GameObject.Find("Remover").transform.position;
		Host.RunFrames(1);
		Assert.NotNull(GameObject.Find("GameOverScreen"));
		// The player is expected back at its starting x, hidden and without control, with the
		// camera and the life display no longer following it.
		Assert.Equal(-9.045844f, Play.Player.transform.position.x, 3);
		Assert.False(Play.Player.GetComponent<SpriteRenderer>().enabled || Play.Player.GetComponent<PlatformerCharacter2D>().enabled);
		Assert.False(GameObject.Find("Main Camera").GetComponent<SmoothCamera2D>().enabled);
		Assert.False(GameObject.Find("UI_life Display").GetComponent<FollowPlayer>().enabled);
	}
}
