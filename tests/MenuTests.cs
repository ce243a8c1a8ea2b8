/*
 * Plays through the menus from the splash screen: the main menu's sliding buttons, the music and
 * effects toggles, the optional rate and more-apps links, the level grid, and the LevelsManager
 * that names and unlocks levels. Clicks are given as screen points. Results are read from what was
 * drawn, the printed sound and load lines, PlayerPrefs and the loaded level name. Each test runs
 * in its own copy of the game through Fresh.Run, so the kept managers and the backdrop start fresh
 * every time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashOpensTheMainMenuKeepingTheManagersWithLevelOneUnlocked() => Fresh.Run(() =>
	{
		Play.Start();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Splash"));
		// Start has already passed the splash. 300 frames let the buttons slide in before the Play
		// click, and the level menu loads within 200 more frames.
		Assert.Contains("Loaded LevelsMenu", Play.Do("frames 300", "click 100 300", "frames 200"));
		Assert.True(GameObject.Find("AudioManager") && GameObject.Find("bgm") && GameObject.Find("LevelsManager"));
		Assert.True(PlayerPrefs.HasKey("Level1"));
		Assert.False(PlayerPrefs.HasKey("Level2"));
	});

	[Fact]
	public void MainMenuSlidesInPlaySlidesItOutAndTheCornerRestartsIt() => Fresh.Run(() =>
	{
		Play.Start();
		// Before the slide-in, the play button is off the left edge and the effects button sits 80
		// above the screen. After 300 frames they rest at x 0 and y 20, with the title at x 480.
		Assert.True(Play.Drawn("playButtonStyle").rect.x < 0);
		Assert.Equal(-80, Play.Drawn("texture_SFXOn").rect.y);
		Play.Do("frames 300");
		Assert.Equal(0, Play.Drawn("playButtonStyle").rect.x);
		Assert.Equal(0, Play.Drawn("bg_transparent").rect.x);
		Assert.Equal(480, Play.Drawn("title_game").rect.x);
		Assert.Equal(20, Play.Drawn("texture_SFXOn").rect.y);

		// The corner click plays the button sound and sends the panel back off screen. A Play
		// click 300 frames later sends it out again. The level menu loads only between 60 and 210
		// frames after that click.
		Assert.Contains("Play buttonsSound", Play.Do("click 50 50", "frames 1"));
		Assert.True(Play.Drawn("bg_transparent").rect.x < -400);
		Play.Do("frames 300", "click 100 300", "frames 60");
		Assert.True(Play.Drawn("bg_transparent").rect.x < -400);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("Loaded LevelsMenu", Play.Do("frames 150"));
	});

	[Fact]
	public void MusicAndEffectsButtonsToggleAndAreKeptForTheNextStart() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Do("frames 300");
		// Clicks at these two points toggle music and then effects. Each click pauses or plays
		// bgm, swaps the texture and stores 0 or 1 under bgm or sfx. With effects off, the click
		// makes no button sound. Reopening the splash reads the stored values back.
		Assert.Contains("Pause bgm", Play.Do("click 800 60", "frames 1"));
		Assert.NotNull(Play.Drawn("texture_BGMOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("bgm"));
		Assert.Contains("Play bgm", Play.Do("click 800 60", "frames 1"));
		Assert.NotNull(Play.Drawn("texture_BGMOn"));
		Assert.Equal(1, PlayerPrefs.GetInt("bgm"));

		Assert.DoesNotContain("Play buttonsSound", Play.Do("click 900 60", "frames 1"));
		Assert.NotNull(Play.Drawn("texture_SFXOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("sfx"));

		Play.Open("Splash");
		Assert.False(AudioManager.SharedInstance().isSFXOn);
		Assert.True(AudioManager.SharedInstance().isBackgroundMusicOn);
	});

	[Fact]
	public void MenuWithLinksOpensRateAndMoreAppsWithAClickAndPlays() => Fresh.Run(() =>
	{
		Play.Start(links: true);
		Play.Do("frames 300");
		// With links on, the three buttons stack 146 apart, starting at y 126. The middle and
		// bottom buttons print the button sound and an open line and stay on the menu; only the
		// top one loads the level menu.
		Assert.Equal(new[] { 126f, 272f, 418f }, new[] { "playButtonStyle", "rateButtonStyle", "moreButtonStyle" }.Select(b => Play.Drawn(b).rect.y));
		string rate = Play.Do("click 100 300", "frames 1");
		Assert.Contains("Play buttonsSound", rate);
		Assert.Contains("Open https://rate.example/parking", rate);
		string more = Play.Do("click 100 450", "frames 1");
		Assert.Contains("Play buttonsSound", more);
		Assert.Contains("Open https://apps.example/more", more);
		Assert.Contains("Loaded LevelsMenu", Play.Do("click 100 150", "frames 300"));
	});

	[Fact]
	public void LevelMenuOpensUnlockedLevelsOnlyAndGoesBack() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Do("frames 300", "click 100 300", "frames 300");
		// Twelve level buttons are drawn, and each one's style shows whether it is locked.
		// Clicking the locked second level loads nothing, and the bottom click returns to the main
		// menu. Once Level2 is unlocked in PlayerPrefs, the same click opens it.
		Assert.Equal(12, Engine.Drawn.Count(d => d.name.EndsWith("lockedButtonStyle")));
		Assert.Equal("unlockedButtonStyle", Play.Drawn("1").name);
		Assert.Equal("lockedButtonStyle", Play.Drawn("2").name);
		Assert.DoesNotContain("Loaded", Play.Do("click 400 200", "frames 300"));
		Assert.Contains("Loaded MainMenu", Play.Do("click 100 600", "frames 300"));

		PlayerPrefs.SetInt("Level2", 1);
		Play.Do("frames 300", "click 100 300", "frames 300");
		Assert.Equal("unlockedButtonStyle", Play.Drawn("2").name);
		Assert.Contains("Loaded Level2", Play.Do("click 400 200", "frames 300"));
	});

	[Fact]
	public void BackdropIsMadeOnceShownInMenusHiddenInLevelsAndTurns() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Do("frames 1");
		float heading = GameObject.Find("Turntable").transform.rotation.eulerAngles.y;
		Play.Do("frames 60");
		// The turntable turns 8 degrees in 60 frames. ENVIRONMENT is shown in the level menu and
		// gone in Level1. Loading LevelsMenu straight from a level brings it back without an
		// exception, and after opening the main menu there is still only one.
		Assert.Equal(heading + 8, GameObject.Find("Turntable").transform.rotation.eulerAngles.y, 2);
		Play.Do("frames 300", "click 100 300", "frames 300");
		Assert.True(GameObject.Find("ENVIRONMENT"));
		Play.Do("click 200 200", "frames 300");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Null(GameObject.Find("ENVIRONMENT"));
		Application.LoadLevel("LevelsMenu");
		Assert.DoesNotContain("Exception", Play.Do("frames 1"));
		Assert.True(GameObject.Find("ENVIRONMENT"));
		Play.Open("MainMenu");
		Assert.Single(Engine.Objects, o => o.name == "ENVIRONMENT");
	});

	[Fact]
	public void LevelsManagerNamesLevelsInOrderAndUnlocksTheNextOfTheLoadedOne() => Fresh.Run(() =>
	{
		Play.Start();
		LevelsManager levels = LevelsManager.SharedInstance();
		// Names run from Level1 to Level12, each next name one number higher. After Level4 is
		// loaded and one frame has run, UnlockNextLevel unlocks level 5 and nothing further.
		for (int i = 1; i <= 12; i++) Assert.Equal("Level" + i, levels.GetLevelName(i));
		for (int i = 1; i < 12; i++) Assert.Equal("Level" + (i + 1), levels.GetNextLevelName("Level" + i));
		Play.Open("Level4");
		Play.Do("frames 1");
		levels.UnlockNextLevel();
		Assert.True(levels.IsLevelUnlocked(5));
		Assert.True(levels.IsNextLevelUnlocked("Level4"));
		Assert.False(levels.IsLevelUnlocked(6));
	});

	[Fact]
	public void OutOfRangeLevelNumbersAndTheLastLevelLogAnError() => Fresh.Run(() =>
	{
		Play.Start();
		LevelsManager levels = LevelsManager.SharedInstance();
		// Play.Do with no commands clears what has been printed so far. The count then holds only
		// the two errors, from levels 0 and 13, both of which fall back to Level1. Level12 and an
		// unknown name have no next level.
		Play.Do();
		Assert.Equal("Level1", levels.GetLevelName(0));
		Assert.Equal("Level1", levels.GetLevelName(13));
		Assert.Equal(2, Play.Count(Play.Do(), "Error: Invalid Level Number."));
		Assert.Null(levels.GetNextLevelName("Level12"));
		Assert.False(levels.IsNextLevelUnlocked("Level12"));
		Assert.Null(levels.GetNextLevelName("Nowhere"));
	});
}
