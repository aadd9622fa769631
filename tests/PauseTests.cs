/*
 * Checks pausing and quitting inside a race. Suspending or pressing Escape freezes time at
 * timeScale 0, and the pause and quit panels lead back to the race, restart it, or leave for the
 * main menu. Time.timeScale is read as the pause flag throughout. A race entered after leaving
 * must start at 20 with no score or overtakes.
 */
using UnityEngine;
using Xunit;

public class PauseTests : Play
{
	[Fact]
	public void Suspending_pauses_the_race_and_continue_restores_the_speed_after_a_countdown()
	{
		Race();
		Click("SBHScript.OnSpeedDown");
		Frames(100);
		Click("SBHScript.OnSpeedUp");
		// Number takes the first word after the colon, so "SPEED : 20 KMH" gives 20.
		double speed = Number(TextOf("SpeedText"));
		Do("suspend");
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, Time.timeScale);
		// Even 300 frames after resume the panel stays up, and the shown speed has fallen more
		// than 5 below the value read before suspending.
		Do("resume", "frames 300");
		Assert.True(Shown("PausePanel"));
		Assert.True(Number(TextOf("SpeedText")) < speed - 5);

		Click("SBHScript.OnOptionsClicked");
		Assert.True(Shown("OptionsPanel"));
		Assert.False(Shown("PausePanel"));
		Click("SBHScript.OnOptionsOKClicked");
		Assert.False(Shown("OptionsPanel"));
		Click("SBHScript.OnContinueClicked");
		Assert.False(Shown("PausePanel"));
		Frames(1);
		// Continue puts the speed back to the value read before suspending, then holds timeScale
		// at 0 for the "3" countdown, which ends within 200 frames.
		Assert.Equal(speed, Number(TextOf("SpeedText")), 0);
		Assert.Equal("3", TextOf("CountDownText"));
		Assert.Equal(0, Time.timeScale);
		Frames(200);
		Assert.Equal(1, Time.timeScale);

		Do("suspend");
		Click("SBHScript.OnPlayAgainClicked");
		Frames(1);
		Assert.Equal("Level1", Scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Assert.Equal("SPEED : 20 KMH", TextOf("SpeedText"));
		Do("suspend");
		Click("SBHScript.OnMainMenuClicked");
		Frames(1);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Back_key_in_a_race_asks_to_quit_with_sound_paused_Exit_resumes_or_restores_game_over_Yes_leaves()
	{
		Race();
		Do("key Escape", "frames 1");
		Assert.True(Shown("QuitPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Heard("all sound paused"));
		Click("QuitAppScript.OnExitClicked");
		Assert.False(Shown("QuitPanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Heard("sound resumed"));

		// After the crash and 210 frames the game-over panel is up; Escape must hide it behind the
		// quit panel, and Exit must bring it back.
		DriveIntoTraffic();
		Frames(210);
		Do("key Escape", "frames 1");
		Assert.False(Shown("GameOverPanel"));
		Assert.True(Shown("QuitPanel"));
		Click("QuitAppScript.OnExitClicked");
		Assert.True(Shown("GameOverPanel"));
		Assert.False(Shown("QuitPanel"));

		Do("key Escape", "frames 1");
		Click("QuitAppScript.OnYesClicked");
		Frames(1);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void A_race_entered_after_Yes_starts_anew_at_20_with_no_score_or_overtakes_carried()
	{
		Race();
		Do("tilt -1");
		Click("SBHScript.OnSpeedDown");
		Until(() => Obstacle_Control.overtakeCount > 0);
		Do("key Escape", "frames 1");
		Click("QuitAppScript.OnYesClicked");
		Race();
		Assert.Equal("SPEED : 20 KMH", TextOf("SpeedText"));
		Assert.Equal("SCORE : 0", TextOf("ScoreText"));
		// overtakeCount is static, so this checks that leaving resets the count itself, not only
		// the HUD.
		Assert.Equal(0, Obstacle_Control.overtakeCount);
	}

	[Fact]
	public void After_Yes_from_a_game_over_the_next_race_drives_and_steers_and_Exit_brings_no_old_game_over()
	{
		Race();
		Do("network off");
		DriveIntoTraffic();
		Frames(1);
		Assert.True(Shown("GameOverPanel"));
		Do("key Escape", "frames 1");
		Click("QuitAppScript.OnYesClicked");
		Race();
		int cash = Pref("CashCount");
		Do("key Escape", "frames 1");
		Click("QuitAppScript.OnExitClicked");
		Assert.False(Shown("GameOverPanel"));
		// Exit from this new race must not show the earlier game over or pay its cash again.
		Assert.Equal(cash, Pref("CashCount"));
		float road = Position("Road1").z;
		Do("tilt 1", "frames 60");
		Assert.True(Position("Road1").z < road);
		Assert.Equal(4.4f, Position("PlayerCar").x);
	}
}
