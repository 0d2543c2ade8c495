/*
 * Drives the Menu scene and checks the logo timing, the shop panel buttons, purchases and their
 * alert, the video reward and its button, quitting, loading a scene, and the ad placements written
 * to standard error.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LogoGivesWayToMainScreenPanelsShowAndHideSceneLoadsAndQuitStoresLogo() {
		Play.Load("Menu");
		// LogoScreen lasts 151 frames, and MainScreen replaces it on the next frame.
		Host.RunFrames(151);
		Assert.NotNull(GameObject.Find("LogoScreen"));
		Assert.Null(GameObject.Find("MainScreen"));
		Host.RunFrames(1);
		Assert.Null(GameObject.Find("LogoScreen"));
		Assert.NotNull(GameObject.Find("MainScreen"));

		Buttons buttons = Play.Get<Buttons>("Buttons");
		buttons.goCharge();
		Assert.True(buttons.panel.activeSelf && buttons.button.activeSelf);
		buttons.backBtn();
		Assert.False(buttons.panel.activeSelf || buttons.button.activeSelf);

		// Quitting stores "logo" as the screen to show and asks the host to quit. The scene keeps
		// running, so clickScene can still load Game afterwards.
		Play.Get<MenuController>("MenuController").gameQuit();
		Assert.Equal("logo", PlayerPrefs.GetString("screen"));
		Assert.True(Host.quitRequested);
		Play.Get<MenuController>("MenuController").clickScene("Game");
		Host.RunFrames(1);
		Assert.NotNull(GameObject.Find("GameControl"));
	}

	[Fact]
	public void ScreenSettingChoosesLogoOrMainScreenAtStart() {
		Play.Load("Menu");
		Host.RunFrames(1);
		Assert.Equal("logo", PlayerPrefs.GetString("screen"));
		PlayerPrefs.SetString("screen", "menu");
		// Host.Load is used instead of Play.Load so that the stored "menu" value is not wiped.
		// With it, the reload opens straight on MainScreen.
		Host.Load("Menu");
		Host.RunFrames(1);
		Assert.NotNull(GameObject.Find("MainScreen"));
		Assert.Null(GameObject.Find("LogoScreen"));
	}

	[Fact]
	public void ShopPurchaseTakesThePriceOrShowsTheAlert() {
		Play.Load("Menu");
		Play.Get<Buttons>("Buttons").goCharge();
		PlayerPrefs.SetFloat("totalCollectedCoins", 600);
		Play.Get<shopManager>("ShopPanel").magnetButClicked();
		Host.RunFrames(1);
		// 600 coins leave 100 after the magnet, so the magnet costs 500. The second attempt then
		// fails with the alert.
		Assert.Equal(1, PlayerPrefs.GetInt("magnetCound"));
		Assert.Equal("100", Play.Text("TotalCoin"));
		Play.Get<shopManager>("ShopPanel").magnetButClicked();
		Host.RunFrames(1);
		Assert.Equal("You Don't Have Coin", Play.Text("Alert"));
	}

	[Fact]
	public void PricesAreTakenWholeAndTheAlertLasts121Frames() {
		Play.Load("Menu");
		Play.Get<Buttons>("Buttons").goCharge();
		shopManager shop = Play.Get<shopManager>("ShopPanel");
		PlayerPrefs.SetFloat("totalCollectedCoins", 3000.5f);
		shop.magnetButClicked();
		shop.coin5XButClicked();
		shop.relifeButClicked();
		// The three purchases bring 3000.5 coins to exactly 0, and each count goes to 1.
		Assert.Equal(0f, PlayerPrefs.GetFloat("totalCollectedCoins"));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("magnetCound"), PlayerPrefs.GetInt("coin5XCound"), PlayerPrefs.GetInt("relifeCound") });

		shop.coin5XButClicked();
		// The failed purchase's alert is still shown after 121 frames and empty 2 frames later.
		// The failed purchase leaves the stored count at 1.
		Host.RunFrames(121);
		Assert.Equal("You Don't Have Coin", Play.Text("Alert"));
		Host.RunFrames(2);
		Assert.Equal("", Play.Text("Alert"));
		Assert.Equal(1, PlayerPrefs.GetInt("coin5XCound"));
	}

	[Fact]
	public void ShownVideoAddsThreeHundredAndTheButtonReturnsWhenAVideoIsAvailable() {
		Play.Load("Menu");
		Host.RunFrames(1);
		Assert.Contains("Play AdColony Video", Play.Log(Play.Get<VideoAD>("VideoButton").PlayAVideo));
		Host.RunFrames(1);
		// The shown video adds 300 coins one frame later.
		Assert.Equal(300f, PlayerPrefs.GetFloat("totalCollectedCoins"));
		Assert.NotNull(GameObject.Find("VideoButton"));

		// A finished video hides the button. Only availability in the YOUR_ADCOLONY_ZONE_ID zone
		// shows it again, and another zone does not.
		AdColony.OnVideoFinished(true);
		Assert.Null(GameObject.Find("VideoButton"));
		AdColony.OnAdAvailabilityChange(true, "another zone");
		Assert.Null(GameObject.Find("VideoButton"));
		AdColony.OnAdAvailabilityChange(true, "YOUR_ADCOLONY_ZONE_ID");
		Assert.NotNull(GameObject.Find("VideoButton"));
	}

	[Fact]
	public void IntroPopupShowsOnceAndTheGameOverPopupOnAboutHalf() {
		string log = Play.Log(() => { Play.Load("Menu"); Host.RunFrames(3); });
		// The intro placement is requested once in three frames of the menu.
		Assert.Single(Regex.Matches(log, "YOUR_INTRO_PLACEMENT_ID"));

		Play.Game();
		GameControl control = Play.Get<GameControl>("GameControl");
		log = Play.Log(() => { for (int i = 0; i < 400; i++) control.gameOver(); });
		// 400 game overs should show the game over placement about half the time. The range 140 to
		// 260 allows for chance.
		Assert.InRange(Regex.Matches(log, "YOUR_GAMEOVER_PLACEMENT_ID").Count, 140, 260);
	}
}
