/*
 * Checks the garage: paging through five cars with Next and Previous, their stats and lock icons,
 * free and paid colours, the purchase and buy-cash panels, and carrying the chosen car and colour
 * into a race. Three helpers turn the screen into short strings: the visible car's name, each lock
 * as locked or open, and a car's texture name. Prefs saved before ToGarage set the cash and the
 * bought colours.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
	/// <summary>
	/// Exactly one visible car gives a single name such as "Car2"; if two showed at once, both
	/// would appear in a comma list and the comparison would fail.
	/// </summary>
	static string ShownCar() { return string.Join(",", new[] { "Car1", "Car2", "Car3", "Car4", "Car5" }.Where(Shown)); }
	/// <summary>
	/// Locks are read blue, black, purple, and an enabled image counts as locked, so a hidden blue
	/// lock gives "open,locked,locked".
	/// </summary>
	static string Locks() { return string.Join(",", new[] { "BlueLock", "BlackLock", "PurpleLock" }.Select(l => ImageOf(l).enabled ? "locked" : "open")); }
	static string Texture(string car) { return GameObject.Find(car).GetComponent<Renderer>().material.mainTexture.name; }

	[Fact]
	public void Next_and_previous_show_one_car_its_stats_red_end_buttons_and_its_locks()
	{
		// The saved array holds 24 and 46 among zeros; the asserts below expect only Car2's first
		// lock and Car4's last lock to show open.
		Saved("PurchasedCarColorArray", new[] { 0, 24, 0, 0, 0, 0, 0, 0, 0, 0, 0, 46 });
		ToGarage();
		Assert.Equal("Car1", ShownCar());
		Assert.Equal("locked,locked,locked", Locks());
		Click("GarageScript.OnNextClick");
		Assert.Equal("Car2", ShownCar());
		Assert.Equal("Speed : 10", TextOf("Speed"));
		Assert.Equal("open,locked,locked", Locks());
		Click("GarageScript.OnNextClick");
		Click("GarageScript.OnNextClick");
		Assert.Equal("Car4", ShownCar());
		Assert.Equal("locked,locked,open", Locks());
		string car4Stats = TextOf("Speed") + TextOf("Handeling") + TextOf("Breaking");
		Click("GarageScript.OnNextClick");
		Assert.Equal("Car5", ShownCar());
		Assert.Equal("Speed : 40", TextOf("Speed"));
		// At each end, the button that can go no further turns red and a further click keeps the
		// same car; stepping back from the end turns it white again.
		Assert.Equal(Color.red, ImageOf("NextButton").color);
		Assert.False(Shown("ColorPanel"));
		Click("GarageScript.OnNextClick");
		Assert.Equal("Car5", ShownCar());

		Click("GarageScript.OnPreviousClick");
		Assert.Equal("Car4", ShownCar());
		// Car4's three stat texts must read the same after going to Car5 and back.
		Assert.Equal(car4Stats, TextOf("Speed") + TextOf("Handeling") + TextOf("Breaking"));
		Assert.Equal(Color.white, ImageOf("NextButton").color);
		Assert.Equal("locked,locked,open", Locks());
		Click("GarageScript.OnPreviousClick");
		Click("GarageScript.OnPreviousClick");
		Assert.Equal("open,locked,locked", Locks());
		Click("GarageScript.OnPreviousClick");
		Assert.Equal("Car1", ShownCar());
		Assert.Equal("Speed : 20", TextOf("Speed"));
		Assert.Equal(Color.red, ImageOf("PreviousButton").color);
		Click("GarageScript.OnPreviousClick");
		Assert.Equal("Car1", ShownCar());
	}

	[Fact]
	public void Free_colours_apply_their_texture_and_colour_code_at_once()
	{
		ToGarage();
		Click("GarageScript.OnYColorClick");
		Assert.Equal("c1_y", Texture("Car1"));
		Assert.Equal(12, GarageScript.selectedCarColorNo);
		Click("GarageScript.OnNextClick");
		Click("GarageScript.OnGColorClick");
		Assert.Equal("c2_g", Texture("Car2"));
		Assert.Equal(23, GarageScript.selectedCarColorNo);
		Click("GarageScript.OnRColorClick");
		Assert.Equal("c2_r", Texture("Car2"));
		Assert.Equal(21, GarageScript.selectedCarColorNo);
	}

	[Fact]
	public void Paid_colours_cost_3000_show_the_shortfall_and_stay_bought()
	{
		Saved("CashCount", 3500);
		ToGarage();
		Click("GarageScript.OnBColorClick");
		// With 3500 saved, blue prompts at the 3000 price; buying leaves 3500 - 3000 = 500,
		// applies c1_b at once and opens the blue lock.
		Assert.Equal("You need to buy this color with cash 3000. Your current cash is Rs. 3500", TextOf("PurchasePanelText"));
		Click("GarageScript.OnBuyNowClick");
		Assert.False(Shown("PurchasePanel"));
		Assert.Equal(500, Pref("CashCount"));
		Assert.Equal("c1_b", Texture("Car1"));
		Assert.Equal(14, GarageScript.selectedCarColorNo);
		Assert.Equal("open,locked,locked", Locks());

		Click("GarageScript.OnBlackColorClick");
		Click("GarageScript.OnBuyNowClick");
		Assert.False(Shown("PurchasePanel"));
		// Black can't be bought with 500, so the second panel shows the shortfall of 3000 - 500 =
		// 2500, and its button opens the buy-cash panel instead.
		Assert.Equal("You need Rs. 2500 more cash to buy this color.", TextOf("PurchasePanelText2"));
		Assert.Equal(500, Pref("CashCount"));
		Click("GarageScript.OnBuyNow2Click");
		Assert.False(Shown("PurchasePanel2"));
		Assert.True(Shown("BuyCashPanel"));
		Click("GarageScript.OnCancelClick");
		Assert.False(Shown("BuyCashPanel"));
		Click("GarageScript.OnPurpleColorClick");
		Click("GarageScript.OnCancelClick");
		Assert.False(Shown("PurchasePanel"));

		// After Restart blue is still owned, so tapping it applies the texture with no purchase
		// panel and no charge.
		Restart();
		ToGarage();
		Assert.Equal("open,locked,locked", Locks());
		Click("GarageScript.OnBColorClick");
		Assert.False(Shown("PurchasePanel"));
		Assert.Equal("c1_b", Texture("Car1"));
		Assert.Equal(500, Pref("CashCount"));
	}

	[Fact]
	public void Back_closes_the_buy_cash_panel_then_leaves_and_play_carries_car_and_colour_to_the_race()
	{
		ToGarage();
		Click("GarageScript.OnBuyCashClick");
		// The first Back only closes the buy-cash panel and the scene is still Garage a frame
		// later; a second Back returns to MainMenu.
		Click("GarageScript.OnBackClick");
		Assert.False(Shown("BuyCashPanel"));
		Frames(1);
		Assert.Equal("Garage", Scene);
		Click("GarageScript.OnBackClick");
		Assert.Equal("MainMenu", Scene);

		ToGarage();
		Click("GarageScript.OnNextClick");
		Click("GarageScript.OnYColorClick");
		Click("GarageScript.OnPlayClick");
		Assert.Equal("GameMode", Scene);
		Click("GameModeScript.OnDesertClick");
		// Car2 in yellow, chosen before Play, must be the car shown in the Desert race, with
		// texture c2_y.
		Frames(10);
		Frames(201);
		Assert.Equal("Car2", ShownCar());
		Assert.Equal("c2_y", Texture("Car2"));
	}
}
