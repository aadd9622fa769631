/*
 * Checks the track select screen. Suburb and desert load Level1 behind a loading bar that keeps
 * growing. Snowy and night stay locked until bought with saved cash, and a shortfall message
 * appears when the cash is too low. Environment reports which environment object is active after
 * loading.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrackTests : Play
{
	static string Environment()
	{
		foreach (string name in new[] { "SuburbEnvironment", "DesertEnvironment", "SnowyEnvironment", "NightEnvironment" })
			if (Shown(name)) return name;
		// "none" means that none of the four environment objects is shown.
		return "none";
	}

	[Fact]
	public void Suburb_and_desert_start_the_race_on_their_own_track_behind_the_loading_bar()
	{
		foreach (string track in new[] { "Suburb", "Desert" })
		{
			Restart();
			ToTracks();
			Do("click GameModeScript.On" + track + "Click");
			Assert.True(Shown("LoadingImage"));
			Frames(2);
			float bar = GameObject.Find("LoadingBar").GetComponent<Slider>().value;
			// Two frames in, the bar is part way, between 0.1 and 0.99, and it grows again the
			// next frame.
			Assert.InRange(bar, 0.1f, 0.99f);
			Frames(1);
			Assert.True(GameObject.Find("LoadingBar").GetComponent<Slider>().value > bar);
			Frames(5);
			Assert.Equal("Level1", Scene);
			Frames(1);
			Assert.Equal(track + "Environment", Environment());
			Assert.False(Shown("HeadlightRight"));
		}
	}

	[Fact]
	public void Snowy_and_night_are_sold_for_cash_show_the_shortfall_and_stay_bought()
	{
		Saved("CashCount", 12000);
		ToTracks();
		Assert.True(ImageOf("SnowLock").enabled);
		Click("GameModeScript.OnSnowyClick");
		// Snowy costs 10000, so the saved 12000 leaves 2000 after the purchase.
		Assert.Equal("You need to buy this environment with cash 10000. Your current cash is Rs. 12000", TextOf("PurchasePanelText"));
		Click("GameModeScript.OnCancelClick");
		Assert.False(Shown("PurchasePanel"));
		Click("GameModeScript.OnSnowyClick");
		Click("GameModeScript.OnPurchaseClick");
		Assert.Equal("Level1", Scene);
		Assert.Equal(2000, Pref("CashCount"));
		Assert.Equal(1, Pref("SnowPurchased"));
		Frames(1);
		Assert.Equal("SnowyEnvironment", Environment());

		Restart();
		ToTracks();
		Assert.False(ImageOf("SnowLock").enabled);
		Assert.True(ImageOf("NightLock").enabled);
		Click("GameModeScript.OnNightClick");
		Assert.Equal("You need to buy this environment with cash 15000. Your current cash is Rs. 2000", TextOf("PurchasePanelText"));
		Click("GameModeScript.OnPurchaseClick");
		Assert.False(Shown("PurchasePanel"));
		// Night costs 15000 against the 2000 held, so the shortfall shown is 13000 and nothing is
		// spent.
		Assert.Equal("You need Rs. 13000 more cash to buy this environment.", TextOf("PurchasePanelText2"));
		Click("GameModeScript.OnBuyNowClick");
		Assert.False(Shown("PurchasePanel2"));
		Assert.True(Shown("BuyCashPanel"));
		Click("GameModeScript.OnCancelClick");
		Assert.False(Shown("BuyCashPanel"));
		Assert.Equal(2000, Pref("CashCount"));
		Assert.Equal(0, Pref("NightPurchased"));

		// Once bought, snowy skips the purchase panel and goes straight to loading.
		Click("GameModeScript.OnSnowyClick");
		Assert.False(Shown("PurchasePanel"));
		Assert.True(Shown("LoadingImage"));
		Frames(10);
		Assert.Equal("SnowyEnvironment", Environment());
	}
}
