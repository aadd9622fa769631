/*
 * Checks the main menu through the Play helpers. Saved preferences decide the cash label, the
 * option icons and whether menu music starts, and the option buttons flip those preferences. The
 * back key closes panels in a fixed order, and the free-cash video depends on network state and
 * elapsed frames. One persistent Music object survives scene changes. Each test starts with no
 * saved data, so cash begins at 0 unless Saved sets it.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Opening_shows_saved_cash_and_settings_and_plays_menu_music_unless_off()
	{
		// Saved writes the preferences and restarts, so the menu reads them as a returning
		// player's data; in these tests a stored 1 for MusicOn or SoundOn shows the "off" icon and
		// keeps that sound silent.
		Saved("CashCount", 700, "MusicOn", 1, "SoundOn", 0);
		Frames(2);
		Assert.Equal("Cash: 700", TextOf("CashCountText"));
		Assert.False(Heard("menu_music"));
		Do("open OptionsPanel");
		Assert.Equal("off", ImageOf("MusicButton").overrideSprite.name);
		Assert.Equal("on", ImageOf("SoundButton").overrideSprite.name);

		// A second Saved call restarts with the flags reversed, so both mappings are checked in
		// one test.
		Saved("MusicOn", 0, "SoundOn", 1);
		Frames(2);
		Assert.True(Heard("Music plays menu_music"));
		Do("open OptionsPanel");
		Assert.Equal("on", ImageOf("MusicButton").overrideSprite.name);
		Assert.Equal("off", ImageOf("SoundButton").overrideSprite.name);
	}

	[Fact]
	public void Options_toggles_flip_flags_icons_and_music_and_sound_off_silences_the_race()
	{
		Frames(2);
		Do("open OptionsPanel");
		// Click runs the handler and then one frame, so the icon and the preference are read after
		// that frame's updates.
		Click("SBHScript.OnMusicOnClick");
		Assert.Equal(1, Pref("MusicOn"));
		Assert.Equal("off", ImageOf("MusicButton").overrideSprite.name);
		Assert.True(Heard("Music pauses menu_music"));
		// The log is cleared so the next Heard only sees audio lines from the second toggle.
		log.Clear();
		Click("SBHScript.OnMusicOnClick");
		Assert.Equal(0, Pref("MusicOn"));
		Assert.Equal("on", ImageOf("MusicButton").overrideSprite.name);
		Assert.True(Heard("Music plays menu_music"));

		Click("SBHScript.OnSoundOnClick");
		Assert.Equal(1, Pref("SoundOn"));
		Assert.Equal("off", ImageOf("SoundButton").overrideSprite.name);
		log.Clear();
		Race();
		// With SoundOn at 1, the horn, brake, a full tilt to the wall and a crash are all driven,
		// and none of their clips may reach the audio log.
		Do("click SBHScript.OnHornDown", "click SBHScript.OnBreakDown", "tilt 1", "frames 30", "click SBHScript.OnBreakUp", "click SBHScript.OnHornUp");
		DriveIntoTraffic();
		foreach (string clip in new[] { "horn", "brake", "skid", "wall", "crash" })
			Assert.False(Heard(clip), clip);
	}

	[Fact]
	public void Free_cash_video_needs_a_connection_and_a_loaded_video_and_pays_500()
	{
		Frames(1);
		Click("PlayUnityAdsScript.FreeCashPressed");
		Assert.True(Shown("OfferV4VCPanel"));
		// With the network off, asking for the video swaps the offer panel for the connection
		// panel instead of playing anything.
		Do("network off");
		Click("PlayUnityAdsScript.ShowVideoAd");
		Assert.False(Shown("OfferV4VCPanel"));
		Assert.True(Shown("ConnectionProblemPanel"));
		Click("PlayUnityAdsScript.NoPressed");
		Assert.False(Shown("ConnectionProblemPanel"));

		Do("network on");
		Click("PlayUnityAdsScript.FreeCashPressed");
		Click("PlayUnityAdsScript.ShowVideoAd");
		Assert.True(Shown("V4VcNotReadyPanel"));
		Click("PlayUnityAdsScript.NoPressed");
		Assert.False(Shown("V4VcNotReadyPanel"));

		// After 120 more frames the same two clicks play the video and add 500 to the empty
		// starting cash.
		Frames(120);
		Click("PlayUnityAdsScript.FreeCashPressed");
		Click("PlayUnityAdsScript.ShowVideoAd");
		Assert.Contains("[ads] video played", log);
		Assert.Equal("Thanks for watching this video. You earned Rs.500 cash!", TextOf("TextThanks"));
		Assert.Equal(500, Pref("CashCount"));
		Assert.Equal("Cash: 500", TextOf("CashCountText"));
		Click("PlayUnityAdsScript.NoPressed");
		Assert.False(Shown("V4VCDonePanel"));
	}

	[Fact]
	public void Back_key_closes_info_then_options_then_asks_to_quit_Yes_shares_Exit_quits()
	{
		Frames(1);
		Do("open InfoPanel", "open OptionsPanel", "key Escape", "frames 1");
		Assert.False(Shown("InfoPanel"));
		Assert.True(Shown("OptionsPanel"));
		Do("key Escape", "frames 1");
		Assert.False(Shown("OptionsPanel"));
		Assert.False(Shown("QuitPanel"));
		Do("key Escape", "frames 1");
		Assert.True(Shown("QuitPanel"));
		Click("QuitAppScript.OnYesClicked");
		// Yes is expected to log a url request and close the panel without asking the engine to
		// quit.
		Assert.Contains(log, l => l.StartsWith("[url] http://ads.example/share_ads.php"));
		Assert.False(Shown("QuitPanel"));
		Assert.False(Engine.quitRequested);
		Do("key Escape", "frames 1");
		// Host.Run's result is checked false here, while the engine's quit request turns true.
		Assert.False(Host.Run("click QuitAppScript.OnExitClicked"));
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void Back_key_on_the_menu_leaves_the_sound_on_for_the_race()
	{
		Frames(1);
		// Escape closes only the info panel; the race that follows must still hear the horn, so
		// this path leaves sound unpaused.
		Do("open InfoPanel", "key Escape", "frames 1");
		Assert.False(Shown("InfoPanel"));
		Race();
		Do("click SBHScript.OnHornDown", "frames 5", "click SBHScript.OnHornUp");
		Assert.True(Heard("sounds horn"));
	}

	[Fact]
	public void Play_leads_from_the_main_menu_to_the_garage()
	{
		ToGarage();
		Assert.Equal("Garage", Scene);
		Assert.Equal("Speed : 20", TextOf("Speed"));
	}

	[Fact]
	public void One_music_object_plays_menu_music_on_menus_and_the_race_music_in_a_race()
	{
		Frames(1);
		GameObject music = GameObject.Find("Music");
		ToTracks();
		// The same reference after the scene change shows that the Music object is carried over,
		// not created again.
		Assert.Same(music, GameObject.Find("Music"));
		Assert.True(Heard("Music plays menu_music"));
		log.Clear();
		Click("GameModeScript.OnSuburbClick");
		Frames(10);
		Assert.True(Heard("Music stops menu_music"));
		Assert.True(Heard("RaceMusic plays race_music"));
		log.Clear();
		Do("suspend");
		Click("SBHScript.OnMainMenuClicked");
		Frames(1);
		Assert.Equal("MainMenu", Scene);
		Assert.Same(music, GameObject.Find("Music"));
		// Returning to the main menu after a race must leave exactly one active Music object.
		Assert.Single(Engine.ActiveObjects, o => o.name == "Music");
		Assert.True(Heard("Music plays menu_music"));
	}
}
