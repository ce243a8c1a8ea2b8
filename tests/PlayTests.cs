/*
 * Plays a level to each of its end states: parked in the zone, out of time, crashed into the
 * hurdle, and paused. It also checks the camera button, the minimap and the countdown. The tests
 * place the car with put and send hits and clicks. They then read the popup title, the order of
 * the drawn buttons, the printed sound, ad and load lines, and StoryController's flags. Each test
 * runs in its own copy of the game through Fresh.Run. Popups are read after 120 frames have
 * passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Names of the drawn buttons in drawing order, which the tests compare with each popup's
	/// expected layout.
	/// </summary>
	static string[] Buttons() { return Engine.Drawn.Where(d => d.kind == "Button").Select(d => d.name).ToArray(); }

	[Fact]
	public void ParkingCompletesTheLevelOnceAndNextOpensTheNextLevel() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		// Near the zone but outside it, nothing happens. At (37, 35) the level completes in one
		// frame: the idle sound stops, an interstitial and then a banner are shown, and Level2 is
		// unlocked. No second ad follows in the next 120 frames, and the right button loads
		// Level2.
		Assert.DoesNotContain("Ads", Play.Do("put PlayerCar 30 40", "frames 30"));
		string parked = Play.Do("put PlayerCar 37 35", "frames 1");
		Assert.Contains("Stop CarEngineIdleSound", parked);
		Assert.Contains("Ads: show interstitial\nAds: show banner", parked.Replace("\r", ""));
		Assert.True(PlayerPrefs.HasKey("Level2"));
		Assert.DoesNotContain("Ads", Play.Do("frames 120"));
		Assert.NotNull(Play.Drawn("txt_LevelCompleted"));
		Assert.Equal(new[] { "menuButtonStyle", "retryButtonStyle", "nextButtonStyle" }, Buttons());
		Assert.Contains("Loaded Level2", Play.Do("click 700 380", "frames 1"));
	});

	[Fact]
	public void OnTheLastLevelTheNextButtonStaysDisabled() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level12");
		// On Level12, parking logs the invalid level error but still counts as parked. The next
		// button is drawn disabled, and clicking it loads nothing.
		Assert.Contains("Error: Invalid Level", Play.Do("put PlayerCar 40 40", "frames 120"));
		Assert.True(StoryController.SharedInstance().carParked);
		Assert.Equal("nextButtonDisabledStyle", Buttons().Last());
		Assert.DoesNotContain("Loaded", Play.Do("click 700 380", "frames 5"));
	});

	[Fact]
	public void TimeLimitCountsDownBeepsOverTheLastTenAndFailsAtZero() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level2");
		// Level2 starts at 1:00, and 60 frames take one second off. Over the next 3600 frames the
		// beep plays 11 times, one interstitial is shown, and the level fails with the next button
		// disabled.
		Assert.NotNull(Play.Drawn("1:00"));
		Assert.NotNull(Play.Drawn("bgTimeLabel"));
		Play.Do("frames 60");
		Assert.NotNull(Play.Drawn("0:59"));
		string end = Play.Do("frames 3600");
		Assert.Equal(11, Play.Count(end, "Play beepSound"));
		Assert.Equal(1, Play.Count(end, "Ads: show interstitial"));
		Assert.Contains("Stop CarEngineIdleSound", end);
		Assert.True(StoryController.SharedInstance().timeOver);
		Assert.NotNull(Play.Drawn("txt_LevelFailed"));
		Assert.Equal(new[] { "menuButtonStyle", "retryButtonStyle", "nextButtonDisabledStyle" }, Buttons());
	});

	[Fact]
	public void PauseHidesTheControlsBrakesAndResumeGivesTheSpeedBackThenRetryAndMenu() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level2");
		CarScript car = Play.Get<CarScript>("PlayerCar");
		// The velocity is set before the pause so the test can show that resume restores it after
		// it is zeroed by hand. Pausing shows a banner and then an interstitial, the reverse of
		// the parking order. It also hides the wheel, the forward button, buttonStyle and the
		// timer, and brakes with 200. Resume hides the banner.
		car.rigidbody.velocity = new Vector3(0, 0, 8);
		string paused = Play.Do("click 910 50", "frames 1");
		Assert.Contains("Stop CarEngineIdleSound", paused);
		Assert.Contains("Ads: show banner\nAds: show interstitial", paused.Replace("\r", ""));
		Play.Do("frames 120");
		Assert.NotNull(Play.Drawn("txt_GamePaused"));
		Assert.Equal(new[] { "resumeButtonStyle", "retryButtonStyle", "menuButtonStyle" }, Buttons());
		foreach (string hidden in new[] { "wheelTexture", "ForwardButtonTexture", "buttonStyle", "bgTimeLabel" })
			Assert.Null(Play.Drawn(hidden));
		Assert.Equal(200, car.RearLeftWheel.brakeTorque);
		car.rigidbody.velocity = Vector3.zero;

		Assert.Contains("Ads: hide banner", Play.Do("click 250 380", "frames 2"));
		Assert.Null(Play.Drawn("txt_GamePaused"));
		Assert.NotNull(Play.Drawn("wheelTexture"));
		Assert.Equal(new Vector3(0, 0, 8), car.rigidbody.velocity);

		// From the pause popup, the middle button reloads Level2 and the right button goes to the
		// main menu.
		Assert.Contains("Loaded Level2", Play.Do("click 910 50", "frames 120", "click 480 380", "frames 1"));
		Assert.Contains("Loaded MainMenu", Play.Do("frames 1", "click 910 50", "frames 120", "click 700 380", "frames 1"));
	});

	[Fact]
	public void HittingTheHurdleWithTheCarFailsTheLevelOnce() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		Play.Do("frames 30");
		// The hurdle touching itself prints nothing. The car hitting it prints these lines in this
		// order, and a second hit prints nothing at all.
		Assert.Empty(Play.Do("hit Hurdle Hurdle"));
		string crash = Play.Do("hit Hurdle PlayerCar");
		Assert.Equal(new[] { "Stop CarEngineIdleSound", "Ads: show banner", "Ads: show interstitial", "Play CarCrashSound" }, crash.Trim().Split('\n').Select(l => l.Trim()));
		Assert.Empty(Play.Do("hit Hurdle PlayerCar"));
		Play.Do("frames 120");
		Assert.NotNull(Play.Drawn("txt_LevelFailed"));
	});

	[Fact]
	public void CameraButtonCyclesTheThreeViews() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		// The camera button at (800, 50) first moves to a higher follow view. The next press
		// switches to an inner camera and disables the follow script and the main camera. A third
		// press returns to the first view and removes the inner camera.
		Assert.Contains("Camera at (10, 3, 5) heading 0", Play.Do("show"));
		Assert.Contains("Camera at (10, 8, 6) heading 0", Play.Do("click 800 50", "frames 2", "show"));
		Play.Do("click 800 50", "frames 1");
		Assert.True(GameObject.Find("InnerCamera"));
		Assert.False(Play.Get<SmoothFollow>("Camera").enabled);
		Assert.False(Play.Get<Camera>("Camera").enabled);
		Assert.Contains("Camera at (10, 3, 5) heading 0", Play.Do("click 800 50", "frames 2", "show"));
		Assert.Null(GameObject.Find("InnerCamera"));
		Assert.True(Play.Get<Camera>("Camera").enabled);
	});

	[Fact]
	public void MinimapShowsTheCarTurnedToItsHeadingAndTheParkingWithinItsEdge() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		// The map is 200 square. The car marker turns to the car's heading of 90, while the
		// parking marker never turns. With the parking area far off at (400, 0, 25), its marker's
		// centre is held on the right edge: 190 + 10 = 200. With a map of 50 the same holds: 40 +
		// 10 = 50.
		Assert.Equal("(0, 0, 200, 200)", Play.Drawn("background_minimap").rect.ToString());
		Assert.Equal("(28, 148, 24, 24)", Play.Drawn("carTexture").rect.ToString());
		Assert.Equal("(150, 30, 20, 20)", Play.Drawn("parkingTexture").rect.ToString());
		GameObject.Find("PlayerCar").transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject.Find("ParkingArea").transform.position = new Vector3(400, 0, 25);
		Play.Do("put PlayerCar 25 30", "frames 1");
		Assert.Equal("(88, 68, 24, 24)", Play.Drawn("carTexture").rect.ToString());
		Assert.Equal(90, Play.Drawn("carTexture").angle, 3);
		Assert.Equal(0, Play.Drawn("parkingTexture").angle);
		Assert.Equal("(190, 90, 20, 20)", Play.Drawn("parkingTexture").rect.ToString());

		Application.LoadLevel("Level1");
		Play.Do("frames 1");
		Play.Get<MinimapScript>("PlayUI").mapSize = 50;
		GameObject.Find("ParkingArea").transform.position = new Vector3(400, 0, 25);
		Play.Do("frames 1");
		Assert.Equal("(0, 0, 50, 50)", Play.Drawn("background_minimap").rect.ToString());
		Assert.Equal("(40, 15, 20, 20)", Play.Drawn("parkingTexture").rect.ToString());
	});

	[Fact]
	public void TheZoneReachesScaleEitherWayWithItsEdgesIn() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		// Each point lies just past one side of a zone around (40, 40) that reaches 3 each way in
		// x and 5 each way in z. None of them parks the car. The corner (43, 45) does, so the
		// edges count as inside.
		foreach (string outside in new[] { "43.1 40", "36.9 40", "40 45.1", "40 34.9" })
			Play.Do("put PlayerCar " + outside, "frames 1");
		Assert.False(StoryController.SharedInstance().carParked);
		Play.Do("put PlayerCar 43 45", "frames 1");
		Assert.True(StoryController.SharedInstance().carParked);
	});

	[Fact]
	public void ParkedShowsBeforeFailedAndFailedBeforePaused() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		StoryController story = StoryController.SharedInstance();
		// With the parked, crashed and paused flags all set, only one title shows at a time, in
		// the order completed, failed, paused. Clearing the flag of the title shown reveals the
		// next title.
		story.carParked = story.carCrashed = true;
		story.SetGamePaused(true);
		foreach (string title in new[] { "txt_LevelCompleted", "txt_LevelFailed", "txt_GamePaused" })
		{
			Play.Do("frames 1");
			Assert.Equal(new[] { title }, Engine.Drawn.Where(d => d.name.StartsWith("txt_")).Select(d => d.name));
			if (story.carParked) story.carParked = false;
			else story.carCrashed = false;
		}
	});

	[Fact]
	public void CountdownHoldsWhilePausedAndStopsOnceParked() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level2");
		// After 3600 paused frames and a resume, the timer still reads 0:59, so it holds while
		// paused. Once the car is parked, the countdown stops: no beeps, no ads and no time over.
		Play.Do("click 910 50", "frames 3600", "click 250 380", "frames 2");
		Assert.False(StoryController.SharedInstance().timeOver);
		Assert.NotNull(Play.Drawn("0:59"));
		Play.Do("put PlayerCar 40 40", "frames 1");
		string after = Play.Do("frames 3600");
		Assert.DoesNotContain("beepSound", after);
		Assert.DoesNotContain("Ads", after);
		Assert.False(StoryController.SharedInstance().timeOver);
	});

	[Fact]
	public void CountdownShowsMinutesAndTwoDigitSeconds() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level2");
		// 5 seconds shows as 0:05. 125 shows as 2:05: 125 / 60 = 2 minutes, and 125 % 60 = 5
		// seconds padded to two digits.
		StoryController.SharedInstance().timeInSeconds = 5;
		Play.Do("frames 1");
		Assert.NotNull(Play.Drawn("0:05"));
		StoryController.SharedInstance().timeInSeconds = 125;
		Play.Do("frames 1");
		Assert.NotNull(Play.Drawn("2:05"));
	});

	[Fact]
	public void TimedLevelWithNoTimeLogsAnErrorAndFailsAtOnce() => Fresh.Run(() =>
	{
		Play.Start();
		// A plain LoadLevel followed by one frame lets the test set the time to 0 before the next
		// frame. That frame logs the error and fails the level at once, with no interstitial.
		Application.LoadLevel("Level2");
		Play.Do("frames 1");
		Play.Get<StoryController>("ParkingArea").timeInSeconds = 0;
		string started = Play.Do("frames 1");
		Assert.Contains("Error: Time Mode is enabled..But time allowed is too much less.", started);
		Assert.DoesNotContain("interstitial", started);
		Assert.True(StoryController.SharedInstance().timeOver);
		Play.Do("frames 120");
		Assert.NotNull(Play.Drawn("txt_LevelFailed"));
	});

	[Fact]
	public void NextButtonOfTheFailedPopupWorksOnlyOnceTheNextLevelIsUnlocked() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		// After a crash on Level1, the next button is disabled while Level2 is locked. Once Level2
		// is unlocked, the button is enabled on the next frame and loads Level2.
		Play.Do("hit Hurdle PlayerCar", "frames 120");
		Assert.Equal("nextButtonDisabledStyle", Buttons().Last());
		Assert.DoesNotContain("Loaded", Play.Do("click 700 380", "frames 2"));
		PlayerPrefs.SetInt("Level2", 1);
		Play.Do("frames 1");
		Assert.Equal("nextButtonStyle", Buttons().Last());
		Assert.Contains("Loaded Level2", Play.Do("click 700 380", "frames 1"));
	});
}
