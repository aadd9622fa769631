/*
 * Checks the race scene. The start countdown hides the speed and brake buttons and holds back
 * steering and traffic, and the chosen track, car and colour appear. Speed, brake and horn change
 * the HUD, the road, the lights and the sounds, while tilt keeps the car between x -4.4 and 4.4.
 * Traffic spawns ahead, is counted as it is passed, and feeds the game-over totals;
 * Obstacle_Control's static counters are read directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	[Fact]
	public void Start_countdown_runs_3_2_1_GO_with_speed_and_brake_hidden_until_it_ends()
	{
		ToTracks();
		// Only 5 frames are run so the countdown can be read from its first value.
		Do("click GameModeScript.OnSuburbClick", "frames 5");
		Assert.Equal("Level1", Scene);
		Frames(1);
		Assert.Equal("3", TextOf("StartCountDownText"));
		Assert.Equal("3", TextOf("CountDownText"));
		Assert.False(Shown("SpeedButton"));
		Assert.False(Shown("BrakeButton"));
		Do("click SBHScript.OnSpeedDown");
		// A click on a button that is not on screen is logged rather than run.
		Assert.Contains("no button on screen for SBHScript.OnSpeedDown", log);
		Frames(60);
		Assert.Equal("2", TextOf("StartCountDownText"));
		Frames(50);
		Assert.Equal("1", TextOf("StartCountDownText"));
		Frames(50);
		// GO! shows while the speed button is still hidden; the button appears 50 frames later.
		Assert.Equal("GO!", TextOf("CountDownText"));
		Assert.False(Shown("SpeedButton"));
		Frames(50);
		Assert.True(Shown("SpeedButton"));
		Assert.True(Shown("BrakeButton"));
		Assert.False(Shown("CountDownOnStart"));
		Assert.False(Shown("CountDownPanel"));
	}

	[Fact]
	public void Countdown_holds_back_steering_and_traffic_until_it_ends_and_speed_is_pressed()
	{
		ToTracks();
		Do("click GameModeScript.OnSuburbClick", "frames 6", "tilt 1", "frames 150");
		// Tilt during the countdown leaves the car at x 0; once the countdown ends, the car
		// reaches the right edge at 4.4.
		Assert.Equal(0, Position("PlayerCar").x);
		Frames(100);
		Assert.Equal(4.4f, Position("PlayerCar").x);
		Assert.Null(Car("obst1"));
		Click("SBHScript.OnSpeedDown");
		Frames(1);
		// Four obstacles, tagged obst1 to obst4 in that order, appear in the frame after speed is
		// first pressed.
		Assert.Equal(new[] { "obst1", "obst2", "obst3", "obst4" }, Engine.ActiveObjects.Where(o => o.tag.StartsWith("obst")).Select(o => o.tag));
	}

	[Fact]
	public void The_race_shows_the_chosen_track_headlights_at_night_race_music_and_the_chosen_car_colour()
	{
		Saved("NightPurchased", 1);
		ToGarage();
		// Two Next clicks select Car3 and the Y colour gives texture c3_y, which is checked after
		// the countdown.
		Click("GarageScript.OnNextClick");
		Click("GarageScript.OnNextClick");
		Click("GarageScript.OnYColorClick");
		Click("GarageScript.OnPlayClick");
		Click("GameModeScript.OnNightClick");
		Frames(10);
		Assert.True(Shown("NightEnvironment"));
		Assert.False(Shown("SuburbEnvironment"));
		Assert.True(Shown("HeadlightRight"));
		Assert.True(Shown("HeadlightLeft"));
		Assert.True(Heard("RaceMusic plays race_music"));
		Frames(200);
		Assert.True(Shown("Car3"));
		Assert.False(Shown("Car1"));
		Assert.Equal("c3_y", GameObject.Find("Car3").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void Speed_brake_and_horn_drive_the_HUD_scroll_the_road_flash_the_lights_and_sound()
	{
		Saved("NightPurchased", 1);
		Race("OnNightClick");
		float road = Position("Road1").z, light = Position("streetlight2").z;
		Vector2 offset = GameObject.Find("NightSurface").GetComponent<Renderer>().material.mainTextureOffset;
		Click("SBHScript.OnSpeedDown");
		Frames(120);
		Assert.True(Number(TextOf("SpeedText")) > 20);
		Assert.True(Number(TextOf("ScoreText")) > 0);
		Assert.True(Number(TextOf("DistanceText")) > 0);
		Assert.True(Position("Road1").z < road);
		Assert.True(Position("streetlight2").z < light);
		Assert.NotEqual(offset.y, GameObject.Find("NightSurface").GetComponent<Renderer>().material.mainTextureOffset.y);

		// The horn doubles the headlight intensity from 4 to 8, and releasing it puts it back to
		// 4.
		Assert.Equal(4, GameObject.Find("HeadlightRight").GetComponent<Light>().intensity);
		Click("SBHScript.OnHornDown");
		Assert.Equal(8, GameObject.Find("HeadlightRight").GetComponent<Light>().intensity);
		Frames(10);
		Assert.Single(log, l => l.Contains("horn"));
		Click("SBHScript.OnHornUp");
		Assert.Equal(4, GameObject.Find("HeadlightLeft").GetComponent<Light>().intensity);

		Click("SBHScript.OnSpeedUp");
		double speed = Number(TextOf("SpeedText"));
		Click("SBHScript.OnBreakDown");
		Frames(10);
		Assert.True(Number(TextOf("SpeedText")) < speed - 5);
		Assert.True(Shown("BrakeLights"));
		Assert.Single(log, l => l.Contains("brake"));
		// Releasing the brake and pressing it again plays the brake sound a second time, so each
		// press sounds once.
		Do("click SBHScript.OnBreakUp", "frames 1", "click SBHScript.OnBreakDown", "frames 1");
		Assert.Equal(2, log.FindAll(l => l.Contains("sounds brake")).Count);
	}

	[Fact]
	public void Tilt_steers_the_car_inside_the_road_with_the_wall_sound_at_each_edge()
	{
		Race();
		Do("tilt 0.5", "frames 12");
		// A tilt of 0.5 over 12 frames reaches x 2.0 to two decimals, short of the 4.4 edge.
		Assert.Equal(2.0f, Position("PlayerCar").x, 2);
		Do("tilt 1", "frames 60");
		Assert.Equal(4.4f, Position("PlayerCar").x);
		// The wall sound plays once on reaching each edge, not on every frame held against it.
		Assert.Single(log, l => l.Contains("sounds wall"));
		Do("tilt -1", "frames 60");
		Assert.Equal(-4.4f, Position("PlayerCar").x);
		Assert.Equal(2, log.Count(l => l.Contains("sounds wall")));
	}

	[Fact]
	public void Traffic_comes_with_speed_pulls_away_on_the_brake_and_each_passed_car_counts_and_returns_ahead()
	{
		Race();
		Frames(30);
		Assert.Null(Car("obst1"));
		Do("tilt -1");
		Click("SBHScript.OnSpeedDown");
		Frames(1);
		// The first obstacle spawns at z 50; after 100 frames of speed it is nearer than 45, and
		// braking lets it pull away.
		Assert.Equal(50, Position("Obstacle1(Clone)").z, 0);
		Frames(100);
		float near = Car("obst1").transform.position.z;
		Assert.True(near < 45);
		Click("SBHScript.OnBreakDown");
		Frames(30);
		Assert.True(Car("obst1").transform.position.z > near);
		Click("SBHScript.OnBreakUp");

		Until(() => Car("obst1") == null);
		Assert.Equal(1, Obstacle_Control.overtakeCount);
		// A passed car comes back beyond z 100 under the next tag, and an overtake below 100 speed
		// does not count as high speed.
		Assert.True(Car("obst5").transform.position.z > 100);
		Assert.Equal(1.2f, Car("obst5").transform.position.x);
		Assert.Equal(0, Obstacle_Control.highSpeedOvertakeCount);
	}

	[Fact]
	public void Overtakes_above_100_count_as_high_speed_and_the_game_over_adds_them_to_score_and_cash()
	{
		Race();
		Do("tilt -1");
		Click("SBHScript.OnSpeedDown");
		Until(() => Time.timeScale == 0);
		int slow = Obstacle_Control.overtakeCount;
		// Holding left at full speed, four slow overtakes happen before the first crash freezes
		// time.
		Assert.Equal(4, slow);
		Assert.Equal(0, Obstacle_Control.highSpeedOvertakeCount);
		// The speed held through the continue offer keeps rising while the race is frozen.
		Frames(150);
		// Watching the video continues the race, and the speed, now above 100, makes the next two
		// overtakes high speed.
		Click("PlayUnityAdsScript.ShowVideoAd");
		Until(() => Time.timeScale == 1);
		Assert.True(Number(TextOf("SpeedText")) > 100);
		Until(() => Obstacle_Control.overtakeCount == slow + 2);
		Assert.Equal(2, Obstacle_Control.highSpeedOvertakeCount);

		DriveIntoTraffic();
		Frames(210);
		double score = double.Parse(TextOf("TotalDistanceTextC"));
		int overtakes = (int)Number(TextOf("TotalOTText")), fast = (int)Number(TextOf("HighSpeedOTText"));
		Assert.True(overtakes >= slow + 2 && fast >= 2);
		// For a score of 300 with 6 overtakes, 2 of them high speed, the total reads
		// 300+120+60=480 and the cash 300+60+40=400.
		Assert.Equal("YOUR SCORE :   " + (score + overtakes * 20 + fast * 30) + "   HIGHSCORE !!", TextOf("TotalScoreText"));
		Assert.Equal("CASH EARNED :   " + (score + overtakes * 10 + fast * 20), TextOf("CashText"));
		Assert.Equal("" + (overtakes * 10), TextOf("TotalOTTextC"));
		Assert.Equal("" + (fast * 20), TextOf("HighSpeedOTTextC"));
	}
}
