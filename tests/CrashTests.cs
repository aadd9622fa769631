/*
 * Drives the race from a crash onward and checks what follows: the video offer and its countdown,
 * the brake-held escape, game over and its saved score, and the buttons that restart or leave the
 * race. Each test acts through taps, tilts and stepped frames. It then reads back panel
 * visibility, on-screen text, object positions, Time.timeScale and saved prefs. Panels are checked
 * only after at least one frame has been stepped past the crash. Where a test has a second part,
 * that part starts after Restart and so runs on the prefs the first part saved.
 */
using UnityEngine;
using Xunit;

public class CrashTests : Play
{
	[Fact]
	public void Crash_without_brake_freezes_and_counts_down_the_offer_then_game_over_and_at_once_with_no_connection()
	{
		Race();
		DriveIntoTraffic();
		Assert.True(Heard("PlayerCar sounds crash"));
		Frames(1);
		Assert.True(Shown("OfferV4VCPanel"));
		Assert.Equal("3", TextOf("OfferCountDownText"));
		// Road1's z is taken while the offer shows and compared 100 frames later, so the road must
		// stay still during the countdown; the suspend in between must not bring up the pause
		// panel over the offer.
		float road = Position("Road1").z;
		Do("suspend");
		Assert.False(Shown("PausePanel"));
		Frames(100);
		Assert.Equal("1", TextOf("OfferCountDownText"));
		Assert.Equal(road, Position("Road1").z);
		Assert.False(Shown("GameOverPanel"));
		// 110 more frames, 210 after the crash, run the offer out; only then does game over
		// replace it, with an interstitial in the log.
		Frames(110);
		Assert.True(Shown("GameOverPanel"));
		Assert.False(Shown("OfferV4VCPanel"));
		Assert.Contains("[admob] interstitial shown", log);

		Restart();
		Race();
		// With the network off, the offer is skipped and game over shows on the first frame after
		// the crash.
		Do("network off");
		DriveIntoTraffic();
		Frames(1);
		Assert.True(Shown("GameOverPanel"));
		Assert.False(Shown("OfferV4VCPanel"));
	}

	[Fact]
	public void Crash_with_the_brake_held_flashes_the_car_moves_it_back_up_the_road_and_the_race_goes_on()
	{
		Race();
		Do("tilt -1");
		Click("SBHScript.OnSpeedDown");
		Frames(1);
		// The test waits until the first cloned obstacle's z drops below 2, then holds the brake
		// and tilts the other way, so that the hit comes with the brake held.
		Until(() => Position("Obstacle1(Clone)").z < 2);
		Do("click SBHScript.OnBreakDown", "tilt 1");
		Until(() => !Shown("Obstacle1(Clone)"));
		Do("tilt 0");
		Until(() => Shown("Obstacle1(Clone)"));
		Until(() => !Shown("Obstacle1(Clone)"));
		Frames(50);
		// 50 frames after the obstacle hides a second time it must be far up the road, past z 140,
		// with time running, no offer and no crash sound.
		Assert.True(Position("Obstacle1(Clone)").z > 140);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("OfferV4VCPanel"));
		Assert.False(Heard("crash"));
		Frames(60);
		Assert.False(Shown("GameOverPanel"));
	}

	[Fact]
	public void Brake_hint_still_goes_six_seconds_after_it_shows_when_a_car_is_hit_with_the_brake_held()
	{
		Race();
		Do("tilt -1");
		Click("SBHScript.OnSpeedDown");
		Until(() => Shown("BreakInfoImage"));
		// Timing starts when the hint shows; the brake-held hit must not change its removal time
		// of 6 s, give or take 0.1 s.
		float shownAt = Time.time;
		Until(() => Position("Obstacle1(Clone)").z < 2);
		Do("click SBHScript.OnBreakDown", "tilt 1");
		Until(() => !Shown("Obstacle1(Clone)"));
		Until(() => !Shown("BreakInfoImage"));
		Assert.InRange(Time.time - shownAt, 5.9f, 6.1f);
	}

	[Fact]
	public void Continue_by_video_resumes_with_the_crashed_car_moved_away_and_a_new_countdown()
	{
		Race();
		DriveIntoTraffic();
		Frames(1);
		Click("PlayUnityAdsScript.ShowVideoAd");
		Assert.Contains("[ads] video played", log);
		Assert.False(Shown("OfferV4VCPanel"));
		// While suspended for 70 frames no countdown panel may show; on resume the pause panel
		// stays hidden and a fresh countdown starts at 3 with time frozen.
		Do("suspend");
		Frames(30);
		Assert.False(Shown("CountDownPanel"));
		Frames(40);
		Do("resume");
		Assert.False(Shown("PausePanel"));
		Assert.Equal("3", TextOf("CountDownText"));
		Assert.True(Position("Obstacle1(Clone)").z > 140);
		Assert.Equal(0, Time.timeScale);
		Frames(200);
		Assert.Equal(1, Time.timeScale);
		float road = Position("Road1").z;
		Frames(10);
		Assert.True(Position("Road1").z < road);
		Assert.False(Shown("GameOverPanel"));
	}

	[Fact]
	public void A_video_not_loaded_yet_ends_in_game_over_once_its_panel_is_closed()
	{
		// The network is off when the race starts and back on just before the crash, so the offer
		// appears but its video isn't ready.
		Do("network off");
		Race();
		Do("tilt 0");
		Click("SBHScript.OnSpeedDown");
		Frames(1);
		Until(() => Position("Obstacle1(Clone)").z < 10);
		Do("network on");
		DriveIntoTraffic();
		Frames(1);
		Click("PlayUnityAdsScript.ShowVideoAd");
		Assert.True(Shown("V4VcNotReadyPanel"));
		Assert.False(Shown("GameOverPanel"));
		Click("PlayUnityAdsScript.NoPressed");
		Assert.False(Shown("V4VcNotReadyPanel"));
		Frames(1);
		Assert.True(Shown("GameOverPanel"));
	}

	[Fact]
	public void Game_over_shows_and_saves_the_run_and_its_buttons_reset_the_race()
	{
		Saved("CashCount", 100);
		Race();
		DriveIntoTraffic();
		Frames(210);
		// The score is read from the distance text and every other game-over line is checked
		// against it; with 100 saved beforehand, a score of 7 would give "Total Cash :   107", and
		// a first run's score also becomes HighScore.
		double score = double.Parse(TextOf("TotalDistanceTextC"));
		Assert.True(score > 0);
		Assert.Equal("YOUR SCORE :   " + score + "   HIGHSCORE !!", TextOf("TotalScoreText"));
		Assert.StartsWith("TOTAL DISTANCE :   0.", TextOf("TotalDistanceText"));
		Assert.Equal("TOTAL OVERTAKES :   0", TextOf("TotalOTText"));
		Assert.Equal("CASH EARNED :   " + score, TextOf("CashText"));
		Assert.Equal("Total Cash :   " + (100 + score), TextOf("TotalCashText"));
		Assert.Equal(100 + score, Pref("CashCount"));
		Assert.Equal(score, Pref("HighScore"));
		Assert.Contains("[admob] interstitial shown", log);

		Click("GameOverScript.onPlayAgainClicked");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("GameOverPanel"));
		Frames(211);
		Assert.Equal("SPEED : 20 KMH", TextOf("SpeedText"));
		Assert.Equal("SCORE : 0", TextOf("ScoreText"));
		DriveIntoTraffic();
		Frames(210);
		Click("GameOverScript.onGarageClicked");
		Assert.Equal("Garage", Scene);
		Assert.Equal(1, Time.timeScale);
		// Static fields outlive a scene change, so the overtake counter is checked as zero once
		// the garage has loaded.
		Assert.Equal(0, Obstacle_Control.overtakeCount);

		Click("GarageScript.OnPlayClick");
		Click("GameModeScript.OnSuburbClick");
		Frames(220);
		DriveIntoTraffic();
		Frames(210);
		Click("GameOverScript.onMainMenuClicked");
		Assert.Equal("MainMenu", Scene);
		Frames(1);
		int cash = Pref("CashCount");
		GameObject.Find("MenuScripts").GetComponent<CashScript>().UpdateCash();
		// UpdateCash, called by hand in the menu, must add GameOverScript.scoreText to the
		// CashCount read just before it.
		Assert.Equal(cash + (int)GameOverScript.scoreText, Pref("CashCount"));
	}

	[Fact]
	public void After_a_crash_and_Play_again_tilt_steers_as_soon_as_GO_ends()
	{
		Race();
		DriveIntoTraffic();
		Frames(210);
		Click("GameOverScript.onPlayAgainClicked");
		Do("tilt 1", "frames 250");
		Assert.Equal(4.4f, Position("PlayerCar").x);
	}

	[Fact]
	public void The_saved_high_score_is_the_best_total_so_far_and_survives_a_restart()
	{
		Race();
		Do("tilt -1");
		Click("SBHScript.OnSpeedDown");
		Until(() => Time.timeScale == 0);
		Frames(210);
		Assert.EndsWith("HIGHSCORE !!", TextOf("TotalScoreText"));
		int best = (int)GameOverScript.totalScore;
		Assert.Equal(best, Pref("HighScore"));

		Click("GameOverScript.onPlayAgainClicked");
		Frames(210);
		DriveIntoTraffic();
		Frames(210);
		// A second, worse run drops the HIGHSCORE tag and leaves the pref at the first total,
		// which also survives Restart.
		Assert.True(GameOverScript.totalScore < best);
		Assert.Equal("YOUR SCORE :   " + GameOverScript.totalScore, TextOf("TotalScoreText"));
		Assert.Equal(best, Pref("HighScore"));

		Restart();
		Race();
		DriveIntoTraffic();
		Frames(210);
		Assert.Equal("YOUR SCORE :   " + GameOverScript.totalScore, TextOf("TotalScoreText"));
		Assert.Equal(best, Pref("HighScore"));
	}
}
