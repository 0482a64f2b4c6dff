/*
 * Checks MainMenu on the Home scene, starting with first-run defaults and what a later start
 * keeps. It covers the panel and HomeMode each navigation call sets, the order in which Escape
 * closes prompts and panels, settings sliders, control schemes, car purchases and the calls that
 * leave for a level. Program.Start reruns the menu's start on stored prefs, so several tests store
 * a value and restart to see what the menu reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void FirstRunSetsDefaultsAndALaterStartKeepsThem ()
	{
		// The constructor's start ran on empty prefs, so these are first-run defaults; the restart
		// below must keep the changed coins and unlocks.
		Assert.Equal (new [] { 3, 1, 1, 3, 200 }, new [] { "FirstRun", "ArrivalLevelNum", "controll", "Car0", "Tcoins" }.Select (Int));
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("VSound"));
		PlayerPrefs.SetInt ("Tcoins", 900);
		PlayerPrefs.SetInt ("ArrivalLevelNum", 4);
		Program.Start ();
		Assert.Equal (900, Int ("Tcoins"));
		Assert.Equal (4, Int ("ArrivalLevelNum"));
	}

	[Fact]
	public void StartScreenShowsSavedControlsCoinsAndSlidersOnTheHomePanel ()
	{
		PlayerPrefs.SetInt ("controll", 3);
		PlayerPrefs.SetInt ("Tcoins", 750);
		PlayerPrefs.SetFloat ("GMusic", 0.2f);
		Program.Start ();
		var m = Menu;
		Active (true, m.wheelSteerON, m.ArrowSteerOFF, m.AccelSteerOFF, m.MainMenuObj);
		Active (false, m.wheelSteerOFF, m.ArrowSteerON, m.AccelSteerON);
		Assert.All (new [] { m.TotalScore, m.TotalScore2, m.TotalScore3, m.TotalScore4, m.TotalScore5 }, t => Assert.Equal ("750", t.text));
		Assert.Equal (0.2f, m.musicsliderObj.value);
		Assert.Equal (0.5f, m.soundsliderObj.value);
	}

	[Fact]
	public void StartRightAfterPausetoHomeOpensTheModeMenuOnce ()
	{
		// With isFromGamePlay set, the next start opens the mode menu; the second start shows the
		// main panel, so the flag acts once.
		LevelManager.isFromGamePlay = true;
		Program.Start ();
		Assert.True (Menu.ModeMenuObj.activeSelf);
		Assert.False (Menu.MainMenuObj.activeSelf);
		Program.Start ();
		Assert.True (Menu.MainMenuObj.activeSelf);
	}

	[Fact]
	public void PanelNavigationSwapsPanelsAndMode ()
	{
		var m = Menu;
		void Step (string command, GameObject shown, MainMenu.MenuMode mode)
		{
			Run ("MainMenu." + command);
			// Step requires exactly one of the five panels to be active after each call.
			Assert.Equal (new [] { shown }, new [] { m.MainMenuObj, m.SelectionMenuObj, m.ModeMenuObj, m.FreeModeMenuObj, m.LevelPageObj }.Where (o => o.activeSelf));
			Assert.Equal (mode, m.HomeMode);
		}
		Step ("HometoSelMenu", m.SelectionMenuObj, MainMenu.MenuMode.CarSelection);
		Step ("SeltoHomeMenu", m.MainMenuObj, MainMenu.MenuMode.MainMenu);
		Run ("MainMenu.HometoSelMenu");
		Step ("SeltoModeMenu", m.ModeMenuObj, MainMenu.MenuMode.ModeSelection);
		// The level page's first Start sets the mode from the stored Mode.
		Step ("ModetoLevelMenu", m.LevelPageObj, MainMenu.MenuMode.Arrivial);
		Assert.Equal (1, Int ("Mode"));
		Step ("LeveltoModeMenu", m.ModeMenuObj, MainMenu.MenuMode.ModeSelection);
		Step ("ModetoFreeModeMenu", m.FreeModeMenuObj, MainMenu.MenuMode.FreeModeMenu);
		Assert.Equal (2, Int ("Mode"));
		Step ("FeeModeMenutoModeMenu", m.ModeMenuObj, MainMenu.MenuMode.ModeSelection);
		Step ("SelectMode", m.FreeModeMenuObj, MainMenu.MenuMode.FreeModeMenu);
		Run ("MainMenu.FeeModeMenutoModeMenu");
		Step ("ModetoSelMenu", m.SelectionMenuObj, MainMenu.MenuMode.CarSelection);
		PlayerPrefs.SetInt ("Mode", 1);
		Run ("MainMenu.SeltoModeMenu");
		// SelectMode opens the panel for the stored Mode: 2 gives the free-drive menu and 1 the
		// level page.
		Step ("SelectMode", m.LevelPageObj, MainMenu.MenuMode.LevelSelection);
	}

	[Fact]
	public void EscapeClosesTheTopmostPromptOrPanelFirst ()
	{
		var m = Menu;
		Run ("MainMenu.HometoSelMenu", "MainMenu.SettingMenu", "MainMenu.VehicleSel 2");
		// Escape closes one layer per press, topmost first: privacy prompt, coin prompt, settings,
		// then the selection panel. From the main panel it opens the exit dialog, which the next
		// press closes.
		Run ("open privacyprompt", "key Escape");
		Active (false, m.privacyprompt);
		Active (true, m.coinbuyprompt, m.SettingMenuObj);
		Run ("key Escape");
		Active (false, m.coinbuyprompt);
		Active (true, m.SettingMenuObj);
		Run ("key Escape");
		Active (false, m.SettingMenuObj);
		Active (true, m.SelectionMenuObj);
		Run ("key Escape");
		Active (true, m.MainMenuObj);
		Run ("key Escape");
		Active (true, m.ExitMenuObj);
		Active (false, m.MainMenuObj);
		Run ("key Escape");
		Active (false, m.ExitMenuObj);
	}

	[Fact]
	public void EscapeStepsBackFromModeFreeDriveAndLevelPanelsAndWaitsOnTheConsentPrompt ()
	{
		var m = Menu;
		Run ("MainMenu.HometoSelMenu", "MainMenu.SeltoModeMenu", "key Escape");
		Active (true, m.SelectionMenuObj);
		Run ("MainMenu.SeltoModeMenu", "MainMenu.ModetoFreeModeMenu", "key Escape");
		Active (true, m.ModeMenuObj);
		// While the consent prompt is open, Escape changes nothing; once it is hidden, Escape
		// returns from the level page to the mode menu.
		Run ("MainMenu.ModetoLevelMenu", "open gdprprompt", "key Escape");
		Active (true, m.gdprprompt, m.LevelPageObj);
		m.gdprprompt.SetActive (false);
		Run ("key Escape");
		Active (true, m.ModeMenuObj);
	}

	[Fact]
	public void ExitDialogOpensCancelsAndEndsTheGame ()
	{
		var m = Menu;
		Run ("MainMenu.ExitMenu");
		Active (true, m.ExitMenuObj);
		Active (false, m.MainMenuObj);
		Run ("MainMenu.CancelMenu");
		Active (false, m.ExitMenuObj);
		Active (true, m.MainMenuObj);
		// EndGame makes Program.Run return false.
		Assert.False (Program.Run ("MainMenu.EndGame"));
	}

	[Fact]
	public void SettingsPanelAndVolumeSliders ()
	{
		var m = Menu;
		// The music slider sets the menu music's volume, and both sliders store their value.
		// SettingMenu toggles the panel, so a second call closes it.
		Run ("MainMenu.SettingMenu", "set MainMenu.musicsliderObj 0.3", "set MainMenu.soundsliderObj 0.8");
		Assert.Equal (0.3f, m.musicaudiosourObj.volume);
		Assert.Equal (0.3f, PlayerPrefs.GetFloat ("GMusic"));
		Assert.Equal (0.8f, PlayerPrefs.GetFloat ("VSound"));
		Active (true, m.SettingMenuObj);
		Run ("MainMenu.SettingMenu");
		Active (false, m.SettingMenuObj);
	}

	// Arguments 1 to 3 step to the next scheme, 4 to 6 pick one; the toggles then match a new start's.
	[Theory]
	[InlineData (1, 2)]
	[InlineData (2, 3)]
	[InlineData (3, 1)]
	[InlineData (4, 1)]
	[InlineData (5, 2)]
	[InlineData (6, 3)]
	public void ControllMenuStoresTheSchemeAndItsToggles (int argument, int scheme)
	{
		// The stored scheme starts at 4, outside 1 to 3. The restart checks that the stored scheme
		// alone rebuilds the same six toggles, with wheel-off shown unless the scheme is 3.
		PlayerPrefs.SetInt ("controll", 4);
		Program.Start ();
		Run ("MainMenu.ControllMenu " + argument);
		Assert.Equal (scheme, Int ("controll"));
		var m = Menu;
		var toggles = new [] { m.wheelSteerOFF, m.wheelSteerON, m.ArrowSteerOFF, m.ArrowSteerON, m.AccelSteerOFF, m.AccelSteerON }.Select (o => o.activeSelf).ToArray ();
		Program.Start ();
		m = Menu;
		Assert.Equal (new [] { m.wheelSteerOFF, m.wheelSteerON, m.ArrowSteerOFF, m.ArrowSteerON, m.AccelSteerOFF, m.AccelSteerON }.Select (o => o.activeSelf), toggles);
		Assert.Equal (scheme != 3, toggles [0]);
	}

	[Fact]
	public void BuyPromptShowsAndHides ()
	{
		Run ("MainMenu.BuypromtShow");
		Active (true, Menu.BuypromptObj);
		Run ("MainMenu.BuypromtHide");
		Active (false, Menu.BuypromptObj);
	}

	[Fact]
	public void VehicleSelBuysOnceAtItsPriceOrOpensTheCoinPrompt ()
	{
		// With only the 200 starting coins, car 1 opens the coin prompt and CarID stays 0.
		Run ("MainMenu.VehicleSel 1");
		Active (true, Menu.coinbuyprompt);
		Assert.Equal (0, Int ("CarID"));
		Run ("MainMenu.CashStoreHide");
		Active (false, Menu.coinbuyprompt);
		PlayerPrefs.SetInt ("Tcoins", 130000);
		// Coins drop from 130000 to 90000 and then to 10000, so car 1 costs 40000 and car 2 costs
		// 80000. Each is charged once although selected twice, and BusBuy and TruckBuy record the
		// purchases. Car 3 changes nothing.
		Run ("MainMenu.VehicleSel 1", "MainMenu.VehicleSel 1");
		Assert.Equal (new [] { 1, 1, 90000 }, new [] { "CarID", "BusBuy", "Tcoins" }.Select (Int));
		Run ("MainMenu.VehicleSel 2", "MainMenu.VehicleSel 0", "MainMenu.VehicleSel 2");
		Assert.Equal (new [] { 2, 1, 10000 }, new [] { "CarID", "TruckBuy", "Tcoins" }.Select (Int));
		Run ("MainMenu.VehicleSel 3");
		Assert.Equal (2, Int ("CarID"));
	}

	[Theory]
	[InlineData ("LoadMountainMode", 1, "Level1")]
	[InlineData ("LoadSummerMode", 2, "Summer_4_day")]
	[InlineData ("LoadLakeMode", 3, "Level2")]
	[InlineData ("LoadAutumnMode", 4, "Autumn_5_day")]
	public void FreeDriveMapsLoadWithTheLoadingBarAndSelectFreeModeReloadsThem (string map, int freeMode, string scene)
	{
		// Calling the method directly lets the test see the loading panel and its 0.9 fill before
		// the next frame loads the scene.
		typeof (MainMenu).GetMethod (map).Invoke (Menu, null);
		Active (true, Menu.LoadingMenuObj);
		Assert.Equal (0.9f, Menu.fillImage.fillAmount);
		EngineHost.Frame ();
		Assert.Equal (scene, Scene);
		Assert.Equal (new [] { 2, freeMode }, new [] { "Mode", "FreeMode" }.Select (Int));
		// SelectFreeMode reloads the map stored in FreeMode.
		Run ("LevelManager.BacktoHome", "MainMenu.SelectFreeMode");
		Assert.Equal (scene, Scene);
	}

	[Fact]
	public void StartGameAndLoadLevelLoadByBuildIndex ()
	{
		Run ("MainMenu.StartGame");
		Assert.Equal ("Level1", Scene);
		Run ("LevelManager.BacktoHome", "MainMenu.LoadLevel 4");
		Assert.Equal ("Autumn_5_day", Scene);
	}

	[Fact]
	public void PrivacyLinkOpensThePolicy ()
	{
		// The printed line shows the policy address being opened through Application.OpenURL.
		Assert.Contains ("Application.OpenURL https://privacy.example/", Output ("MainMenu.PrivacyLinkShow"));
	}
}
