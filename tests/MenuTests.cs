using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void ShopPurchaseTakesThePriceOrShowsTheAlert() {
		Play.Load("Menu");
		Play.Get<Buttons>("Buttons").goCharge();
		PlayerPrefs.SetFloat("totalCollectedCoins", 600);
		Play.Get<shopManager>("ShopPanel").magnetButClicked();
		Host.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("magnetCound"));
		Assert.Equal("100", Play.Text("TotalCoin"));
		Play.Get<shopManager>("ShopPanel").magnetButClicked();
		Host.RunFrames(1);
		Assert.Equal("You Don't Have Coin", Play.Text("Alert"));
	}
}
