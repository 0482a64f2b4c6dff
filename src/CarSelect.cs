/*
 * Runs a car showroom menu that shows one car at a time and lets the player buy or pick it. The
 * index of the shown car is saved under "CarID", ownership of each car under "Car" plus its index
 * (3 means owned), and coins under "Tcoins". Start restores the saved car, and NextCar and PrevCar
 * step through the list, each redrawing the same arrow, Buy/Select and price state. BuyCar spends
 * coins, while SelectCar and the mode methods hand control to MainMenu's menu transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class CarSelect : MonoBehaviour {

    /// <summary>
    /// Showroom cars in display order; the same index is used for Values and for the "Car"
    /// ownership key.
    /// </summary>
    public GameObject[] cars;
	public Transform point;
	public Transform point2;
	/// <summary>
	/// Price of each car, indexed like cars and shown as "$ " plus the value while the car is not
	/// owned.
	/// </summary>
	public int[] Values;

	public string[] Names;

	public GameObject Lock;

	public GameObject Buy;

	public GameObject Select;

	public GameObject PrevBtn;

	public GameObject NextBtn;

	/// <summary>
	/// Index of the shown car. Start uses the stored "CarID" directly, so it must lie in
	/// 0..cars.Length-1.
	/// </summary>
	int ID;

	public Text TotalScore;
	public Text TotalScore2;
	public Text TotalScore3;
	public Text TotalScore4;
	public Text TotalScore5;

	public Text CarValue;
	public Text playerName;

	public GameObject CarSelectObj;

	public GameObject LevelPgObj;

	public MainMenu gamemanagerObj;

	public GameObject LoadingMenuObj;

	public DOTweenAnimation[] powerAnim;

	public DOTweenAnimation preanim, nextanim;

	AsyncOperation ao;

	public Image fillImage;

	/// <summary>
	/// Fixed Y height the shown car is moved to each time it is displayed; x and z are kept.
	/// </summary>
	private float carheight;

	public GameObject[] respawns;

	void Start () {
		gamemanagerObj =FindObjectOfType<MainMenu> ();

		// GetInt returns 0 for a missing key, so this runs on the first launch and gives the
		// player the first car.
		if (PlayerPrefs.GetInt ("FirstRun") != 3) {
			PlayerPrefs.SetInt ("Car" + 0, 3);
			PlayerPrefs.SetInt ("FirstRun", 3);
		}

        // Car 0 is marked owned on every start as well, so the default car can always be selected.
        PlayerPrefs.SetInt("Car" + 0, 3);

        ID = PlayerPrefs.GetInt ("CarID");
        

        // The arrows hide at the ends of the list, so with a single car both are hidden.
        if (ID == 0) {
			PrevBtn.SetActive (false);
		} 

		if (ID == (cars.Length-1)) {
			NextBtn.SetActive (false);
		}

		carheight = 0.21f;

		// Every car is hidden first so that only the current one stays visible.
		for (int i = 0; i < cars.Length; i++) {
			cars [i].SetActive (false);
		}


		cars [ID].transform.position = new Vector3 (cars [ID].transform.position.x, carheight, cars [ID].transform.position.z);
		cars [ID].SetActive (true);
		TotalScore.text = "Coins : " + PlayerPrefs.GetInt ("Tcoins");
		// An owned car hides the price label's parent panel, and an unowned one shows its price.
		if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
			CarValue.text = string.Empty;
			CarValue.transform.parent.gameObject.SetActive (false);
		} else {
			CarValue.text = "$ " + Values [ID];
			CarValue.transform.parent.gameObject.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
			Select.SetActive (true);
			Buy.SetActive (false);
		} else {
			Select.SetActive (false);
			Buy.SetActive (true);
		}

	}


	void Update () {
		
	}


	IEnumerator TotalcoinsShow()
	{
		// After one second, writes the plain coin count, without the "Coins : " prefix, to all
		// five labels.
		yield return new WaitForSeconds (1f);
		TotalScore.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore2.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore3.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore4.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore5.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
	}

	public void NextCar()
	{
		if (ID < (cars.Length - 1)) {
			ID++;
			// Moving forward makes Prev reachable again, so it reappears and its tween restarts.
			// Reaching the last index hides Next and plays its tween backwards.
			if (PrevBtn.activeSelf == false) {
				PrevBtn.SetActive (true);
				preanim.DORestart ();
			}

			if (ID == cars.Length-1) {
				NextBtn.SetActive (false);
				nextanim.DOPlayBackwards ();
			}

			// The index is saved while browsing, so the next Start shows this car even if it was
			// never bought or selected.
			PlayerPrefs.SetInt ("CarID", ID);

			for (int i = 0; i < cars.Length; i++) {
				cars [i].SetActive (false);
			}

			cars [ID].transform.position = new Vector3 (cars [ID].transform.position.x, carheight, cars [ID].transform.position.z);
			cars [ID].SetActive (true);

			if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
				Buy.SetActive (false);
				Select.SetActive (true);
			} else {
				Buy.SetActive (true);
				Select.SetActive (false);
			}

			if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
				CarValue.text = string.Empty;
				CarValue.transform.parent.gameObject.SetActive (false);
			} else {
				CarValue.text = "$ " + Values [ID];
				CarValue.transform.parent.gameObject.SetActive (true);
			}


		} else {
			NextBtn.SetActive (false);
		}
	}


	/// <summary>
	/// Mirror of NextCar that steps backwards and swaps the roles of the two arrows.
	/// </summary>
	public void PrevCar()
	{
		if (ID > 0) {
			ID--;
			if (NextBtn.activeSelf == false) {
				NextBtn.SetActive (true);
				nextanim.DORestart ();
			}

			if (ID == 0) {
				PrevBtn.SetActive (false);
				preanim.DOPlayBackwards ();
			}

			PlayerPrefs.SetInt ("CarID", ID);

			for (int i = 0; i < cars.Length; i++) {
				cars [i].SetActive (false);
			}

			cars [ID].transform.position = new Vector3 (cars [ID].transform.position.x, carheight, cars [ID].transform.position.z);
			cars [ID].SetActive (true);

			if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
				Buy.SetActive (false);
				Select.SetActive (true);
			} else {
				Buy.SetActive (true);
				Select.SetActive (false);
			}

			if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
				CarValue.text = string.Empty;
				CarValue.transform.parent.gameObject.SetActive (false);
			} else {
				CarValue.text = "$ " + Values [ID];
				CarValue.transform.parent.gameObject.SetActive (true);
			}

		} else {
			PrevBtn.SetActive (false);
		}
	}

	/// <summary>
	/// Deactivates the GameObject of every powerAnim entry.
	/// </summary>
	public void showPowerOnStart()
	{
		for(int i = 0; i < powerAnim.Length; i++)
		{
			powerAnim[i].gameObject.SetActive (false);
		}
		
	}

	/// <summary>
	/// Only an owned car can be chosen; for an unowned car nothing happens.
	/// </summary>
	public void SelectCar()
	{
		if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
			PlayerPrefs.SetInt ("CarID", ID);

            gamemanagerObj.SeltoModeMenu();
        }

	}

	public void BuyCar()
	{
		// Equal coins are enough. For example, 500 coins and a price of 300 leave 200 and mark the
		// car as 3.
		if (Values [ID] <= PlayerPrefs.GetInt ("Tcoins")) {
			PlayerPrefs.SetInt ("Car" + ID, 3);

			PlayerPrefs.SetInt ("Tcoins", PlayerPrefs.GetInt ("Tcoins") - Values [ID]);

			Buy.SetActive (false);
			Select.SetActive (true);

			TotalScore.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
			// Because the flag was just set to 3, this always takes the owned branch and hides the
			// price.
			if (PlayerPrefs.GetInt ("Car" + ID) == 3) {
				CarValue.text = string.Empty;
				CarValue.transform.parent.gameObject.SetActive (false);
			} else {
				CarValue.text = "$ " + Values [ID];
				CarValue.transform.parent.gameObject.SetActive (true);
			}

		} else {
			// Not enough coins: nothing is saved, and MainMenu shows its prompt.
			gamemanagerObj.BuypromtShow ();
		}
	}

	/// <summary>
	/// Shows the loading menu and copies the load progress into the fill image each frame until the
	/// scene is done.
	/// </summary>
	IEnumerator LoadAsynchronously(string levelName)
	{
		ao = SceneManager.LoadSceneAsync (levelName);
		LoadingMenuObj.SetActive (true);
		while (!ao.isDone)
		{
			fillImage.fillAmount = ao.progress;
			yield return null;
		}
	}

	/// <summary>
	/// "Arrival" stores Mode 1 and opens the level menu, while "FreeMode" stores 4 and opens the
	/// free-mode menu. Any other string does nothing.
	/// </summary>
	public void ModeSelection(string name)
	{
		if (name == "Arrival")
		{
			gamemanagerObj.HomeMode = MainMenu.MenuMode.Arrivial;
			PlayerPrefs.SetInt ("Mode", 1);
			gamemanagerObj.ModetoLevelMenu ();
		}

		else if (name == "FreeMode")
		{
			gamemanagerObj.HomeMode = MainMenu.MenuMode.FreeMode;
			PlayerPrefs.SetInt ("Mode", 4);
			gamemanagerObj.ModetoFreeModeMenu ();
		}


	}

	public void SelectMode()
	{
		// Any stored value other than 1, including 0 when Mode was never set, opens the free-mode
		// menu.
		if (PlayerPrefs.GetInt ("Mode") == 1) {
			gamemanagerObj.ModetoLevelMenu ();
		} else {
			gamemanagerObj.ModetoFreeModeMenu ();
		}

	}


}
