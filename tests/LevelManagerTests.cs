/*
 * Drives Arrival levels and free-drive maps through the command runner and checks what
 * LevelManager and the FinishLine clock leave behind. It covers the level layout, the countdown
 * and fuel drain, finishing with unlocks, rewards and best times, pausing, leaving with an ad,
 * sound and control settings, health sprites, reloading and brake-zone gizmos. The GameTest
 * constructor gives each test a fresh player, so prefs start at first-run defaults.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelManagerTests : GameTest
{
	/// <summary>
	/// FinishLine holds the level clock, with its minutes, seconds and label; tests set seconds
	/// directly to jump ahead.
	/// </summary>
	static FinishLine Clock => Find<FinishLine> ();

	[Fact]
	public void LevelStartPlacesTheCarAndShowsTheLevelsPieces ()
	{
		// Both values must be stored before Drive, because the level reads them when it starts.
		// Scheme 2 shows the accelerometer toggle on and the wheel and arrow toggles off.
		PlayerPrefs.SetInt ("CarID", 2);
		PlayerPrefs.SetInt ("controll", 2);
		Drive (5);
		var l = Level;
		// Exactly one car, one level piece and one obstacle set are active, each at the chosen
		// index.
		Assert.Equal (new [] { 2 }, Enumerable.Range (0, 3).Where (i => l.AllCars [i].activeSelf));
		Assert.Equal (new [] { 5 }, Enumerable.Range (0, 20).Where (i => l.AllLevels [i].activeSelf));
		Assert.Equal (new [] { 5 }, Enumerable.Range (0, 20).Where (i => l.AllObstacles [i].activeSelf));
		Assert.Equal (l.PlayerPos [5].position, l.playerCar.position);
		Assert.Equal (l.PlayerPos [5].eulerAngles, l.playerCar.eulerAngles);
		Assert.Same (l.AllCars [2].GetComponent<RCC_CarControllerV3> (), l.PlayerSrObj);
		Assert.Equal ("SKIP", l.skipbtntxt.text);
		Active (false, l.FreetimerObj, Clock._text.gameObject);
		Active (true, l.fuelbarImage.gameObject, l.wheelSteerOFF, l.ArrowSteerOFF, l.AccelSteerON);
		Active (false, l.wheelSteerON, l.ArrowSteerON, l.AccelSteerOFF);
		Assert.Equal (0.5f, l.soundsliderObj.value);
		Assert.Equal (60, l.val);
	}

	[Fact]
	public void FreeDriveStartsAtTheFirstSpawnWithEveryObstacleAndNoBars ()
	{
		// A stale LevelID of 3 does not pick the spawn: free drive still places the car at spawn
		// 0.
		PlayerPrefs.SetInt ("LevelID", 3);
		Run ("MainMenu.LoadMountainMode");
		var l = Level;
		Active (false, l.AllLevels);
		Active (true, l.AllObstacles);
		Active (false, l.fuelbarObj, l.timerbarObj);
		Active (true, l.FreetimerObj);
		Assert.Equal (l.PlayerPos [0].position, l.playerCar.position);
		Assert.Equal ("NEXT", l.skipbtntxt.text);
		Assert.Equal (120, l.val);
	}

	[Fact]
	public void CountdownBorrowsAMinuteDrainsFuelAndFailsAtZero ()
	{
		Drive (1);
		// The countdown starts a minute down, with minutes at 0 and the label at 0:59; two seconds
		// later, seconds sit near 57.
		Assert.Equal ("0:59", Clock._text.text);
		Run ("wait 2");
		Assert.Equal (0, Clock.minutes);
		Assert.InRange (Clock.seconds, 56.9f, 57.1f);
		// The bounds allow 120 to 122 of 3600 parts of the fuel bar to be used during the
		// two-second wait.
		Assert.InRange (Level.fuelbarImage.fillAmount, 1 - 122 / 3600f, 1 - 120 / 3600f);
		// Seconds just above zero let the next short wait cross zero, which opens the failed menu
		// and freezes time.
		Clock.seconds = 0.01f;
		Run ("wait 0.1");
		Active (true, Level.levFailedObj);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("00:00", Clock._text.text);
		Run ("LevelManager.ResumeCrashMenu");
		Assert.Equal (new [] { 0f, 0f }, new [] { Clock.minutes, Clock.seconds });
		Assert.Equal ("0:00", Clock._text.text);
		Active (true, Level.levFailedObj);
	}

	[Fact]
	public void FreeDriveClockCountsUpAndRollsOverAMinute ()
	{
		Run ("MainMenu.LoadLakeMode", "wait 1");
		Assert.Equal ("00:01", Clock._text.text);
		// 59.99 plus 0.05 passes 60, so seconds wrap and minutes become 1. Free drive counts up
		// and never fails.
		Clock.seconds = 59.99f;
		Run ("wait 0.05");
		Assert.Equal (1, Clock.minutes);
		Assert.StartsWith ("01:00", Clock._text.text);
		Active (false, Level.levFailedObj);
	}

	[Fact]
	public void FinishOpensTheCompleteMenuUnlocksPaysAndKeepsTheBestTime ()
	{
		Drive (0);
		// After three seconds on level 0, the first finish pays 400 and 800 on top of the 200
		// starting coins. It shows the total of 1200 and raises ArrivalLevelNum to 2.
		Run ("wait 3", "finish");
		Active (true, Level.LevComptMenu);
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		Assert.Equal (new [] { 2, 200 + 400 + 800 }, new [] { "ArrivalLevelNum", "Tcoins" }.Select (Int));
		Assert.Equal (new [] { "00:03", "$ 400", "$ 800", "$ 1200" }, Level.finishTXT.Select (t => t.text));
		// The first finish here is sent while the complete menu is already open and pays nothing.
		// The two after retries pay 1200 each, giving three paid finishes in all. The one-second
		// run becomes the shown best time.
		Run ("finish", "LevelManager.RetryLevel", "wait 1", "finish", "LevelManager.RetryLevel", "wait 2", "finish");
		Assert.Equal (new [] { 2, 200 + 3 * 1200 }, new [] { "ArrivalLevelNum", "Tcoins" }.Select (Int));
		Run ("LevelManager.BacktoHome", "MainMenu.ModetoLevelMenu");
		Assert.Equal ("00:01", Find<LevelSelect> ().ArrivalbestTime [0].text);
	}

	[Fact]
	public void ReplayingAnEarlierLevelOrFinishingTheLastUnlocksNothing ()
	{
		PlayerPrefs.SetInt ("ArrivalLevelNum", 5);
		Run ("MainMenu.ModetoLevelMenu", "LevelSelect.LoadLevel 2", "finish");
		Assert.Equal (5, Int ("ArrivalLevelNum"));
		Run ("LevelManager.BacktoHome");
		// Drive stores 20 for the last level, and finishing it leaves 20 because there is no level
		// after 19 to unlock.
		Drive (19);
		Run ("wait 2", "finish", "LevelManager.BacktoHome", "MainMenu.ModetoLevelMenu");
		Assert.Equal (20, Int ("ArrivalLevelNum"));
		Assert.Equal ("00:02", Find<LevelSelect> ().ArrivalbestTime [19].text);
	}

	// The reward is the level's tier plus the tier of the time left on the clock.
	[Theory]
	[InlineData (3, 40, 1200)]
	[InlineData (4, 39.9f, 1300)]
	[InlineData (8, 29, 1300)]
	[InlineData (15, 19, 1400)]
	[InlineData (16, 9, 1400)]
	public void RewardTiersByLevelAndTimeLeftAndTheDoubleReward (int id, float secondsLeft, int reward)
	{
		// Level 3 with 40 seconds left pays 1200, while level 4 with 39.9 seconds left pays 1300,
		// so the rows sit beside tier edges. The double reward adds the reward once more, shows
		// the doubled total and hides its button.
		Drive (id);
		Clock.seconds = secondsLeft;
		Run ("finish");
		Assert.Equal (200 + reward, Int ("Tcoins"));
		Assert.Equal ("$ " + reward, Level.finishTXT [3].text);
		Run ("LevelManager.DoubleRewardShow");
		Assert.Equal (200 + 2 * reward, Int ("Tcoins"));
		Assert.Equal ("$ " + 2 * reward, Level.finishTXT [3].text);
		Assert.EndsWith (" X 2", Level.finishTXT [2].text);
		Active (false, Level.twoxrewardbtn);
	}

	[Fact]
	public void EscapePausesAndResumesClosingTheSettingsPromptFirst ()
	{
		Drive (0);
		// VSoundOFF is stored after the level has started, so only the resume step applies it and
		// mutes the car.
		PlayerPrefs.SetInt ("VSoundOFF", 1);
		Run ("key Escape");
		Active (true, Level.pauseMenuObj);
		Assert.Equal (new [] { 0f, 0f }, new [] { Time.timeScale, AudioListener.volume });
		Assert.True (AudioListener.pause);
		// Escape first closes the open settings prompt, and only the next press resumes play.
		Run ("open settingPromptObj", "key Escape");
		Active (false, Level.settingPromptObj);
		Active (true, Level.pauseMenuObj);
		Run ("key Escape");
		Active (false, Level.pauseMenuObj);
		Assert.Equal (new [] { 1f, 1f }, new [] { Time.timeScale, AudioListener.volume });
		Assert.True (Level.playerCar.GetComponent<AudioSource> ().mute);
		Run ("finish", "key Escape");
		Active (false, Level.pauseMenuObj);
	}

	[Fact]
	public void LeavingALevelShowsAnAdAndLoadsTheNextOrHome ()
	{
		Drive (2);
		// Output captures console text, so a printed Advertisement.Show line means an ad was
		// requested. Leaving level 2 stores LevelID 3 and loads that id's scene.
		Assert.Contains ("Advertisement.Show", Output ("LevelManager.NextLevel"));
		Assert.Equal ("Autumn_5_day", Scene);
		Assert.Equal (3, Int ("LevelID"));
		// NextFreeMode shows no ad and steps through the free-drive maps: Level1 first, then
		// Summer_4_day.
		Assert.DoesNotContain ("Advertisement.Show", Output ("LevelManager.NextFreeMode"));
		Assert.Equal ("Level1", Scene);
		Run ("LevelManager.NextFreeMode");
		Assert.Equal ("Summer_4_day", Scene);
		Assert.Contains ("Advertisement.Show", Output ("LevelManager.RetryLevel"));
		Assert.Equal ("Summer_4_day", Scene);
		Assert.Contains ("Advertisement.Show", Output ("LevelManager.BacktoHome"));
		Active (true, Menu.MainMenuObj);
		Drive (0);
		// PausetoHome restores time scale and volume, and Home then opens on the mode menu.
		Assert.Contains ("Advertisement.Show", Output ("key Escape", "LevelManager.PausetoHome"));
		Assert.Equal (new [] { 1f, 1f }, new [] { Time.timeScale, AudioListener.volume });
		Active (true, Menu.ModeMenuObj);
		Active (false, Menu.MainMenuObj);
	}

	[Theory]
	[InlineData (3, "Level1", 4)]
	[InlineData (19, "Autumn_5_day", 19)]
	public void NextLevelPicksTheSceneByIdModuloFourUpToTheLast (int id, string scene, int next)
	{
		// Id 3 moves to 4, whose scene is Level1 because 4 mod 4 is 0. Id 19 is the last level, so
		// LevelID stays 19 and its own scene reloads.
		Drive (id);
		Run ("LevelManager.NextLevel");
		Assert.Equal (scene, Scene);
		Assert.Equal (next, Int ("LevelID"));
	}

	[Fact]
	public void InGameSoundSettings ()
	{
		Drive (0);
		var car = Level.playerCar.GetComponent<AudioSource> ();
		// The set command moves a slider, so these lines exercise the change handlers: volume goes
		// to the car, and both values are stored.
		Run ("set LevelManager.soundsliderObj 0.4", "set LevelManager.musicsliderObj 0.6");
		Assert.Equal (0.4f, car.volume);
		Assert.Equal (new [] { 0.4f, 0.6f }, new [] { PlayerPrefs.GetFloat ("VSound"), PlayerPrefs.GetFloat ("GMusic") });
		Run ("LevelManager.gameSoundToOFF", "LevelManager.vehicleSoundToOFF");
		Active (true, Level.MusicOFF, Level.vehicleOFF);
		Active (false, Level.MusicON, Level.vehicleON);
		Assert.Equal (new [] { 1, 1 }, new [] { "GMusicOFF", "VSoundOFF" }.Select (Int));
		Assert.True (car.mute);
		Run ("LevelManager.gameSoundToON", "LevelManager.vehicleSoundToON");
		Active (true, Level.MusicON, Level.vehicleON);
		Assert.Equal (new [] { 0, 0 }, new [] { "GMusicOFF", "VSoundOFF" }.Select (Int));
		Assert.False (car.mute);
	}

	[Fact]
	public void InGameControllMenuStoresTheScheme ()
	{
		Drive (0);
		Run ("LevelManager.ControllMenu 2");
		Assert.Equal (3, Int ("controll"));
		Active (true, Level.wheelSteerON, Level.ArrowSteerOFF, Level.AccelSteerOFF);
		Active (false, Level.wheelSteerOFF, Level.ArrowSteerON, Level.AccelSteerON);
	}

	[Fact]
	public void HealthBarSpritesFollowTheFill ()
	{
		Drive (0);
		var l = Level;
		// The sprite pair follows the fill amount: 0.1 gives sprites 0 and 1, and 0.2 gives
		// sprites 2 and 3.
		l.playerhealth.fillAmount = 0.1f;
		Run ("LevelManager.SetHealthBar");
		Assert.Equal (new [] { l.healthImgs [0], l.healthImgs [1] }, new [] { l.playerbaseimg.sprite, l.playerhealth.sprite });
		l.playerhealth.fillAmount = 0.2f;
		Run ("LevelManager.SetHealthBar");
		Assert.Equal (new [] { l.healthImgs [2], l.healthImgs [3] }, new [] { l.playerbaseimg.sprite, l.playerhealth.sprite });
	}

	[Fact]
	public void KeyRReloadsTheScene ()
	{
		Drive (1);
		var before = Level;
		// R loads a new LevelManager in the same scene, and the clock restarts near 59 instead of
		// continuing from 58.
		Run ("wait 1", "key R");
		Assert.Equal ("Summer_4_day", Scene);
		Assert.NotSame (before, Level);
		Assert.Equal (0.5f, Level.soundsliderObj.value);
		Assert.InRange (Clock.seconds, 58.9f, 59);
	}

	[Fact]
	public void BrakeZoneGizmosDrawEachZone ()
	{
		Drive (0);
		// The regex keeps only translucent red cubes and pairs each cube's size with its position,
		// one per brake zone.
		var cubes = Regex.Matches (Output ("gizmos"), @"DrawCube size \((.*?)\) color RGBA\(1.000, 0.000, 0.000, 0.250\) at \((.*?)\)");
		Assert.Equal (new [] { "8.00, 2.00, 4.00|20.00, 0.00, 5.00", "8.00, 2.00, 8.00|60.00, 0.00, 5.00" },
			cubes.Select (m => m.Groups [1].Value + "|" + m.Groups [2].Value));
	}
}
