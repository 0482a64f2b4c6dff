/*
 * Checks the Arrival level page: which tiles are unlocked, with artwork and best times, at its
 * first start, and how that start sets the menu mode. It also checks which scene each level id and
 * free-drive map loads, and the continue and mode-selection buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
	static LevelSelect Page => Find<LevelSelect> ();

	[Fact]
	public void PageStartUnlocksTilesWithArtworkAndShowsBestTimes ()
	{
		// Six unlocked levels mean tiles 0 to 5 show children 1 and 3 and take LevelsSP [i % 4].
		// Tile 6 shows only child 2 and has no sprite.
		PlayerPrefs.SetInt ("ArrivalLevelNum", 6);
		PlayerPrefs.SetFloat ("ArrivalMinutes5", 3);
		PlayerPrefs.SetFloat ("ArrivalSeconds5", 7.8f);
		Run ("MainMenu.ModetoLevelMenu");
		var tiles = Page.ArrivalLevels;
		for (int i = 0; i < 7; i++) {
			var t = tiles [i].transform;
			Assert.Equal (new [] { i < 6, i >= 6, i < 6 }, new [] { 1, 2, 3 }.Select (c => t.GetChild (c).gameObject.activeSelf));
			Assert.Equal (i < 6 ? Page.LevelsSP [i % 4] : null, tiles [i].GetComponent<Image> ().sprite);
		}
		// Seconds are cut, not rounded: 3 minutes and 7.8 seconds shows 03:07, and a level with no
		// stored time shows 00:00.
		Assert.Equal ("03:07", Page.ArrivalbestTime [5].text);
		Assert.Equal ("00:00", Page.ArrivalbestTime [4].text);
		Assert.Equal (MainMenu.MenuMode.Arrivial, Menu.HomeMode);
	}

	[Fact]
	public void PageStartInFreeDriveKeepsFreeMode ()
	{
		Run ("MainMenu.ModetoFreeModeMenu", "MainMenu.FeeModeMenutoModeMenu");
		Page.gameObject.SetActive (true);
		EngineHost.Frame ();
		Assert.Equal (MainMenu.MenuMode.FreeMode, Menu.HomeMode);
	}

	[Theory]
	[InlineData (4, "Level1")]
	[InlineData (9, "Summer_4_day")]
	[InlineData (14, "Level2")]
	[InlineData (19, "Autumn_5_day")]
	public void LoadLevelPicksTheSceneByIdModuloFour (int id, string scene)
	{
		// The scene follows id mod 4: 0 is Level1, 1 is Summer_4_day, 2 is Level2 and 3 is
		// Autumn_5_day. Mode 1 marks Arrival.
		Drive (id);
		Assert.Equal (scene, Scene);
		Assert.Equal (new [] { id, 1 }, new [] { "LevelID", "Mode" }.Select (Int));
	}

	[Fact]
	public void LoadLevelIgnoresALockedLevel ()
	{
		// A fresh player has ArrivalLevelNum 1, so level 1 is locked: the call stays on Home and
		// stores no LevelID.
		Run ("MainMenu.ModetoLevelMenu", "LevelSelect.LoadLevel 1");
		Assert.Equal ("Home", Scene);
		Assert.False (PlayerPrefs.HasKey ("LevelID"));
	}

	[Theory]
	[InlineData ("LoadMountainMode", 1, "Level1")]
	[InlineData ("LoadSummereMode", 2, "Summer_4_day")]
	[InlineData ("LoadLakeMode", 3, "Level2")]
	[InlineData ("LoadAutumnMode", 4, "Autumn_5_day")]
	public void FreeDriveMapsLoadFromThePage (string map, int freeMode, string scene)
	{
		Run ("MainMenu.ModetoLevelMenu", "LevelSelect." + map);
		Assert.Equal (scene, Scene);
		Assert.Equal (new [] { 2, freeMode }, new [] { "Mode", "FreeMode" }.Select (Int));
	}

	[Fact]
	public void LoadLevelGOContinueMenuAndModeSelection ()
	{
		PlayerPrefs.SetInt ("LevelID", 6);
		Run ("MainMenu.ModetoLevelMenu", "LevelSelect.LoadLevelGO");
		Assert.Equal ("Level2", Scene);
		Run ("LevelManager.BacktoHome", "MainMenu.ModetoLevelMenu", "LevelSelect.ContinueMenu");
		Assert.Equal ("Play2", Scene);
		Run ("LevelManager.BacktoHome", "MainMenu.ModetoFreeModeMenu", "MainMenu.FeeModeMenutoModeMenu", "LevelSelect.ModeSelection Arrival");
		Active (true, Menu.LevelPageObj);
		Assert.Equal (1, Int ("Mode"));
		Run ("LevelSelect.ModeSelection FreeMode");
		Assert.Equal ("Level2", Scene);
		Assert.Equal (2, Int ("Mode"));
		Active (false, Level.AllLevels);
	}
}
