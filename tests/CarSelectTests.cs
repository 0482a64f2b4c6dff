/*
 * Checks the car showroom through the same commands the console takes. Each test saves a CarID,
 * opens the showroom from Home, then presses CarSelect's buttons. It asserts which cars, buttons
 * and panels are active and what PlayerPrefs ends up holding. Run, Active, Int, Menu and Find come
 * from the GameTest base, and Shows bundles the checks for one displayed car.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarSelectTests : GameTest
{
	static CarSelect Cars => Find<CarSelect> ();

	static void Open (int carId)
	{
		PlayerPrefs.SetInt ("CarID", carId);
		Run ("MainMenu.HometoSelMenu");
	}

	/// <summary>
	/// Exactly one of the three cars is shown, raised to y = 0.21. An owned car offers Select; an
	/// unowned one offers Buy and its price, for example "$ 40000" for car 1.
	/// </summary>
	static void Shows (int car, bool owned)
	{
		var c = Cars;
		Assert.Equal (new [] { car }, Enumerable.Range (0, 3).Where (i => c.cars [i].activeSelf));
		Assert.Equal (0.21f, c.cars [car].transform.position.y);
		Active (owned, c.Select);
		Active (!owned, c.Buy, c.CarValue.transform.parent.gameObject);
		Assert.Equal (owned ? "" : "$ " + c.Values [car], c.CarValue.text);
	}

	[Fact]
	public void ShowroomStartsAtTheLastCarWithItsPriceOrOwned ()
	{
		Open (2);
		Shows (2, false);
		Active (false, Cars.NextBtn);
		Active (true, Cars.PrevBtn);
		Assert.Equal ("Coins : 200", Cars.TotalScore.text);
		// Restarting reloads Home but keeps PlayerPrefs, so the second opening starts from the
		// saved car 0.
		Program.Start ();
		Open (0);
		Shows (0, true);
		Active (false, Cars.PrevBtn);
		Active (true, Cars.NextBtn);
	}

	[Fact]
	public void NextAndPrevBrowseAndStopAtTheEnds ()
	{
		Open (0);
		Run ("CarSelect.NextCar");
		Shows (1, false);
		Assert.Equal (1, Int ("CarID"));
		Active (true, Cars.PrevBtn, Cars.NextBtn);
		Run ("CarSelect.NextCar", "CarSelect.NextCar");
		Shows (2, false);
		Active (false, Cars.NextBtn);
		Run ("CarSelect.PrevCar", "CarSelect.PrevCar", "CarSelect.PrevCar");
		Shows (0, true);
		Active (false, Cars.PrevBtn);
		Active (true, Cars.NextBtn);
	}

	[Fact]
	public void BuyCarPaysAPriceUpToTheBalanceOrOpensTheBuyPrompt ()
	{
		Open (1);
		Run ("CarSelect.BuyCar");
		Active (true, Menu.BuypromptObj);
		Assert.Equal (0, Int ("Car1"));
		// The balance equals car 1's price, so the purchase leaves 0 coins and stores Car1 as 3.
		PlayerPrefs.SetInt ("Tcoins", 40000);
		Run ("CarSelect.BuyCar");
		Assert.Equal (new [] { 3, 0 }, new [] { "Car1", "Tcoins" }.Select (Int));
		Shows (1, true);
	}

	[Fact]
	public void SelectCarMovesOnOnlyWithAnOwnedCar ()
	{
		Open (0);
		// Car 1 is not owned, so SelectCar stays on the showroom; back on car 0, it moves on to
		// the mode menu.
		Run ("CarSelect.NextCar", "CarSelect.SelectCar");
		Active (true, Menu.SelectionMenuObj);
		Run ("CarSelect.PrevCar", "CarSelect.SelectCar");
		Active (true, Menu.ModeMenuObj);
		Active (false, Menu.SelectionMenuObj);
		Assert.Equal (0, Int ("CarID"));
	}

	[Fact]
	public void ModeSelectionAndSelectModeOpenTheLevelPageOrTheFreeDriveMaps ()
	{
		Open (0);
		Run ("CarSelect.SelectCar", "CarSelect.ModeSelection FreeMode");
		Active (true, Menu.FreeModeMenuObj);
		Assert.Equal (MainMenu.MenuMode.FreeModeMenu, Menu.HomeMode);
		Run ("MainMenu.FeeModeMenutoModeMenu", "CarSelect.ModeSelection Arrival");
		Active (true, Menu.LevelPageObj);
		Assert.Equal (1, Int ("Mode"));
		Run ("MainMenu.LeveltoModeMenu", "CarSelect.SelectMode");
		Active (true, Menu.LevelPageObj);
		PlayerPrefs.SetInt ("Mode", 4);
		Run ("MainMenu.LeveltoModeMenu", "CarSelect.SelectMode");
		Active (true, Menu.FreeModeMenuObj);
	}

	[Fact]
	public void ShowPowerOnStartHidesThePowerBars ()
	{
		Open (0);
		Run ("CarSelect.showPowerOnStart");
		Active (false, Cars.powerAnim.Select (p => p.gameObject).ToArray ());
	}
}
