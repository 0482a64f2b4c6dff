/*
 * Drives the front-end menu. On first launch it seeds PlayerPrefs with defaults, then shows one
 * panel at a time (home, car selection, mode selection, level page, free-mode page), with overlays
 * for settings, exit, coin store and buy prompt. Each panel switch plays the outgoing panel's
 * DOTween animations backwards, swaps which GameObjects are active, restarts the incoming panel's
 * animations and records the panel in HomeMode. PlayerPrefs is the shared state: coins, car
 * ownership and choice, control scheme, audio levels and chosen mode are read and written here and
 * left for the gameplay scenes. Escape walks back through open panels, and scenes load either at
 * once by build index or asynchronously behind a loading panel with a progress fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{

	public  enum MenuMode
    {
        MainMenu,
        CarSelection,
        LevelSelection,
        Arrivial,
        Checkpoint,
        Parking,
        ModeSelection,
        FreeMode,
        FreeModeMenu
    }
    /// <summary>
    /// Records which panel the transition methods last opened; Escape handling does not use it and
    /// checks the active GameObjects instead.
    /// </summary>
    public	MenuMode HomeMode; 

	public GameObject ExitMenuObj;
	public GameObject SettingMenuObj;
	public GameObject MainMenuObj;
	public GameObject SelectionMenuObj;
	public GameObject ModeMenuObj;
	public GameObject FreeModeMenuObj;
	public GameObject LevelPageObj;
	public GameObject privacyprompt ;                                         
	public GameObject gdprprompt ;                                                                                            
	public GameObject coinbuyprompt;
	/// <summary>
	/// Tween sets, one array per panel; a transition restarts the incoming panel's set and plays
	/// the outgoing panel's set backwards.
	/// </summary>
	public DOTweenAnimation[] homeAnim;
	public DOTweenAnimation[] carSelAnim;
	public DOTweenAnimation[] modeSelAnim;
	public DOTweenAnimation[] levelAnim;
	public DOTweenAnimation[] FreeModeAnim;
	public DOTweenAnimation exitAnim;
	public DOTweenAnimation[] settingdAnim;
	public GameObject BuypromptObj;
	public DOTweenAnimation BuypromptAnim;
	public GameObject LoadingMenuObj;
	/// <summary>
	/// Handle of the scene load in progress, polled each frame by LoadAsynchronously to drive
	/// fillImage.
	/// </summary>
	AsyncOperation ao;
	public Image fillImage;


	/// <summary>
	/// Written to Tcoins only inside the first-launch block of Awake, so changing it later does not
	/// affect an existing save.
	/// </summary>
	public int StartingScore = 200;
	/// <summary>
	/// Paired OFF/ON indicators for the three control schemes; for stored scheme 1, 2 or 3, exactly
	/// one ON object ends up active.
	/// </summary>
	public GameObject wheelSteerOFF;
	public GameObject wheelSteerON;
	public GameObject ArrowSteerOFF;
	public GameObject ArrowSteerON;
	public GameObject AccelSteerOFF;
	public GameObject AccelSteerON;
	
	/// <summary>
	/// Five labels that all mirror the Tcoins balance, refreshed every frame by Update.
	/// </summary>
	public Text TotalScore;
	public Text TotalScore2;
	public Text TotalScore3;
	public Text TotalScore4;
	public Text TotalScore5;
	public Slider soundsliderObj;
	public Slider musicsliderObj;
	public AudioSource musicaudiosourObj;

	void Awake ()
	{
		// GetInt returns 0 for a missing key, so on a fresh install the sentinel differs from 3
		// and the defaults below are written once; later launches skip the block and keep saved
		// progress.
		if (PlayerPrefs.GetInt ("FirstRun") != 3) {
			PlayerPrefs.SetInt ("FirstRun", 3);

			PlayerPrefs.SetInt ("ArrivalLevelNum", 1);
			PlayerPrefs.SetInt ("CkPointLevelNum", 1);
			PlayerPrefs.SetInt ("ParkingLevelNum", 1);
			PlayerPrefs.SetInt ("controll", 1);
				PlayerPrefs.SetInt ("pauseback", 0);
				PlayerPrefs.SetInt ("Car0", 3);
				PlayerPrefs.SetInt ("Tcoins", StartingScore);

			PlayerPrefs.SetFloat ("GMusic", 0.5f);
			PlayerPrefs.SetFloat ("VSound", 0.5f);

			PlayerPrefs.SetInt ("vibration", 0);

			PlayerPrefs.SetInt ("Quality", 2);
			Debug.Log ("First Enter" + PlayerPrefs.GetInt ("ArrivalLevelNum"));
			Time.timeScale = 1;
		}

		// Runs on every menu load, outside the first-run check, so global audio always comes back
		// unpaused at full volume.
		AudioListener.volume = 1;
		AudioListener.pause = false;
	}
	void Start ()
	{
		// Rebuilds the indicators from the stored scheme; a value outside 1 to 3 leaves the
		// objects as they were set in the scene.
		if (PlayerPrefs.GetInt ("controll") == 1) {

			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (false);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (true);
			AccelSteerOFF.SetActive (true);
			AccelSteerON.SetActive (false);

		} else if (PlayerPrefs.GetInt ("controll") == 2) {

			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (false);
			AccelSteerOFF.SetActive (false);
			AccelSteerON.SetActive (true);


		} else if (PlayerPrefs.GetInt ("controll") == 3) {

			wheelSteerOFF.SetActive (false);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (true);
			ArrowSteerON.SetActive (false);
			AccelSteerOFF.SetActive (true);
			AccelSteerON.SetActive (false);
		}
	     
		// Puts the menu back at normal speed, whatever time scale the previous scene ended with.
		Time.timeScale = 1;
		TotalcoinsShow ();
	             
		// Sliders start from the saved levels that MusicSetting and SoundSetting write.
		musicsliderObj.value = PlayerPrefs.GetFloat ("GMusic");
		soundsliderObj.value = PlayerPrefs.GetFloat ("VSound");
		// The static flag is cleared before use, so only the first menu load after gameplay jumps
		// to mode selection. In that path MainMenuObj is never activated.
		if (LevelManager.isFromGamePlay)
        {
            LevelManager.isFromGamePlay = false;
			SeltoModeMenu();
		}
		else
		{
			MainMenuObj.SetActive (true);
		}
		
	}

	void Update ()
	{
		// Escape closes the topmost overlay first, then steps back one panel. The order of these
		// checks sets that priority. Only when nothing else is open does it toggle the exit
		// prompt, which a second Escape then closes.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (privacyprompt.activeInHierarchy) {
				privacyprompt.SetActive (false);

			} else if (gdprprompt.activeInHierarchy) {
                              
			} else if (coinbuyprompt.activeInHierarchy) {
				coinbuyprompt.SetActive (false);
			} else if (SettingMenuObj.activeInHierarchy) {
				SettingMenu ();
			} else if (SelectionMenuObj.activeInHierarchy) {
				SeltoHomeMenu ();
			} else if (ModeMenuObj.activeInHierarchy) {
				ModetoSelMenu ();
			} else if (FreeModeMenuObj.activeInHierarchy) {
				FeeModeMenutoModeMenu ();
			} else if (LevelPageObj.activeInHierarchy) {
				LeveltoModeMenu ();
			}	else {
					ExitMenu ();
				}

		}

		// Refreshed every frame, so a purchase made in VehicleSel shows at once in all five
		// labels.
		TotalcoinsShow ();

	}

	/// <summary>
	/// Reads the balance from PlayerPrefs on each call instead of caching it, so the labels always
	/// match the stored value.
	/// </summary>
	public void TotalcoinsShow ()
	{
		TotalScore.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore2.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore3.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore4.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
		TotalScore5.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
	}

	public void StartGame ()
	{
		Time.timeScale = 1;
		// Loads build index 1 synchronously, after resetting the time scale.
		SceneManager.LoadScene (1);
	}

	public void LoadLevel (int index)
	{
		Time.timeScale = 1;
		SceneManager.LoadScene (index);
	}

	public void MusicSetting ()
	{
		// The slider value drives the live music source and is saved to GMusic, so the next Start
		// restores it.
		musicaudiosourObj.volume = musicsliderObj.value;
		PlayerPrefs.SetFloat ("GMusic", musicaudiosourObj.volume);
	}

	public void SoundSetting ()
	{
		// Only saves the effects level; nothing in this class applies it to an AudioSource.
		PlayerPrefs.SetFloat ("VSound", soundsliderObj.value);
	}

	public void ExitMenu ()
	{
		// Does nothing if no exit prompt is assigned. Opening the prompt hides the home panel and
		// replays its tween; closing it plays the tween backwards and shows home again.
		if (ExitMenuObj != null) {
			if (!ExitMenuObj.activeSelf) {
				ExitMenuObj.SetActive (true);
				exitAnim.DORestart (false);
				MainMenuObj.SetActive (false);
			} else {
				ExitMenuObj.SetActive (false);
				exitAnim.DOPlayBackwards ();
				MainMenuObj.SetActive (true);
			}
		}
	}

	public void LoadMountainMode ()
	{
		// Each free-mode loader stores Mode 2 and a map id from 1 to 4 before loading, so
		// SelectFreeMode can later reload the same map from the saved id.
		PlayerPrefs.SetInt ("Mode", 2);
		PlayerPrefs.SetInt ("FreeMode", 1);
		StartCoroutine (LoadAsynchronously ("Level1"));
	}
	public void LoadSummerMode ()
	{
		PlayerPrefs.SetInt ("Mode", 2);
		PlayerPrefs.SetInt ("FreeMode", 2);
		StartCoroutine (LoadAsynchronously ("Summer_4_day"));
	}

	public void LoadLakeMode ()
	{
		PlayerPrefs.SetInt ("Mode", 2);
		PlayerPrefs.SetInt ("FreeMode", 3);
		StartCoroutine (LoadAsynchronously ("Level2"));
	}

	public void LoadAutumnMode ()
	{
		PlayerPrefs.SetInt ("Mode", 2);
		PlayerPrefs.SetInt ("FreeMode", 4);
		StartCoroutine (LoadAsynchronously ("Autumn_5_day"));
	}

	public void SelectFreeMode ()
	{
		
		// Loads the map matching the saved id. A 0 or a missing key also goes to Level1, and ids
		// above 4 load nothing.
		if (PlayerPrefs.GetInt ("FreeMode") <=1 ) {
			
			StartCoroutine (LoadAsynchronously ("Level1"));
		} 
		else if (PlayerPrefs.GetInt ("FreeMode")==2) {
			StartCoroutine (LoadAsynchronously ("Summer_4_day"));
		}
		else if (PlayerPrefs.GetInt ("FreeMode") == 3) {
			
			StartCoroutine (LoadAsynchronously ("Level2"));
		} else if (PlayerPrefs.GetInt ("FreeMode") == 4) {
			
			StartCoroutine (LoadAsynchronously ("Autumn_5_day"));
		}
	}

	IEnumerator LoadAsynchronously (string levelName)
	{
		// The load starts before the loading panel is shown. The loop copies progress into the
		// fill each frame until the operation reports done, when the new scene replaces this one.
		ao = SceneManager.LoadSceneAsync (levelName);
		LoadingMenuObj.SetActive (true);
		while (!ao.isDone) {
			fillImage.fillAmount = ao.progress;
			yield return null;
		}

	}

	public void CashStoreShow ()
	{
		coinbuyprompt.SetActive (true);
	}

	public void CashStoreHide ()
	{
		coinbuyprompt.SetActive (false);
	}

	public void BuypromtShow ()
	{
		BuypromptObj.SetActive (true);
		BuypromptAnim.DORestart (false);
	}

	public void BuypromtHide ()
	{
		BuypromptObj.SetActive (false);
		BuypromptAnim.DOPlayBackwards ();

	}

	/// <summary>
	/// Closing plays every settings tween backwards and opening restarts them from the start.
	/// Nothing happens if the panel is unassigned.
	/// </summary>
	public void SettingMenu ()
	{
		if (SettingMenuObj != null) {
			if (SettingMenuObj.activeSelf) {
				SettingMenuObj.SetActive (false);
				for (int i = 0; i < settingdAnim.Length; i++) {
					settingdAnim [i].DOPlayBackwards ();
				}
			} else {
				SettingMenuObj.SetActive (true);
				for (int i = 0; i < settingdAnim.Length; i++) {
					settingdAnim [i].DORestart (false);
				}
			}
		}
	}

	/// <summary>
	/// Same pattern as the transitions below: reverse the outgoing tweens, swap the active panels,
	/// restart the incoming tweens and set HomeMode.
	/// </summary>
	public void HometoSelMenu ()
	{
		for (int i = 0; i < homeAnim.Length; i++) {
			homeAnim [i].DOPlayBackwards ();
		}
		MainMenuObj.SetActive (false);
		SelectionMenuObj.SetActive (true);
		for (int i = 0; i < carSelAnim.Length; i++) {
			carSelAnim [i].DORestart (false);
		}

		HomeMode = MenuMode.CarSelection;
	}

	public void SeltoHomeMenu ()
	{
		for (int i = 0; i < carSelAnim.Length; i++) {
			carSelAnim [i].DOPlayBackwards ();
		}
		SelectionMenuObj.SetActive (false);
		MainMenuObj.SetActive (true);
		HomeMode = MenuMode.MainMenu;
		for (int i = 0; i < homeAnim.Length; i++) {
			homeAnim [i].DORestart (false);
		}
	}

	/// <summary>
	/// Also called from Start when returning from gameplay. There the selection panel is already
	/// inactive and only the mode panel opens.
	/// </summary>
	public void SeltoModeMenu ()
	{
		for (int i = 0; i < carSelAnim.Length; i++) {
			carSelAnim [i].DOPlayBackwards ();
		}
		SelectionMenuObj.SetActive (false);
		ModeMenuObj.SetActive (true);
		for (int i = 0; i < modeSelAnim.Length; i++) {
			modeSelAnim [i].DORestart (false);
		}
		HomeMode = MenuMode.ModeSelection;
	}

	public void ModetoLevelMenu ()
	{
		for (int i = 0; i < modeSelAnim.Length; i++) {
			modeSelAnim [i].DOPlayBackwards ();
		}

		ModeMenuObj.SetActive (false);
		LevelPageObj.SetActive (true);
		for (int i = 0; i < levelAnim.Length; i++) {
			levelAnim [i].DORestart (false);
		}

		HomeMode = MenuMode.LevelSelection;
		// Storing Mode 1 makes SelectMode reopen the level page.
		PlayerPrefs.SetInt ("Mode", 1);
	}
	public void ModetoFreeModeMenu ()
	{
		for (int i = 0; i < modeSelAnim.Length; i++) {
			modeSelAnim [i].DOPlayBackwards ();
		}

		ModeMenuObj.SetActive (false);
		FreeModeMenuObj.SetActive (true);
		for (int i = 0; i < FreeModeAnim.Length; i++) {
			FreeModeAnim [i].DORestart (false);
		}

		HomeMode = MenuMode.FreeModeMenu;
		// Mode 2 is the same value the free-mode loaders store, so SelectMode sends the player
		// back to this page.
		PlayerPrefs.SetInt ("Mode", 2);
	}

	public void SelectMode ()
	{
		// Any Mode other than 1, including 0 when it was never set, opens the free-mode page.
		if (PlayerPrefs.GetInt ("Mode") == 1) {
			ModetoLevelMenu ();
		} else {
			ModetoFreeModeMenu ();
		}
	}

	public void LeveltoModeMenu ()
	{
		for (int i = 0; i < levelAnim.Length; i++) {
			levelAnim [i].DOPlayBackwards ();
		}

		ModeMenuObj.SetActive (true);
		LevelPageObj.SetActive (false);
		for (int i = 0; i < modeSelAnim.Length; i++) {
			modeSelAnim [i].DORestart (false);
		}

		HomeMode = MenuMode.ModeSelection;
	}

	public void FeeModeMenutoModeMenu ()
	{
		for (int i = 0; i < FreeModeAnim.Length; i++) {
			FreeModeAnim [i].DOPlayBackwards ();
		}

		ModeMenuObj.SetActive (true);
		FreeModeMenuObj.SetActive (false);
		
		for (int i = 0; i < modeSelAnim.Length; i++) {
			modeSelAnim [i].DORestart (false);
		}

		HomeMode = MenuMode.ModeSelection;
	}

	public void ModetoSelMenu ()
	{
		for (int i = 0; i < modeSelAnim.Length; i++) {
			modeSelAnim [i].DOPlayBackwards ();
		}
		ModeMenuObj.SetActive (false);
		SelectionMenuObj.SetActive (true);
		for (int i = 0; i < carSelAnim.Length; i++) {
			carSelAnim [i].DORestart (false);
		}

		HomeMode = MenuMode.CarSelection;
	}

	/// <summary>
	/// Index 0 is always selectable. Index 1 costs 40000 coins and index 2 costs 80000, each paid
	/// once and remembered by its BusBuy or TruckBuy flag. For example, with 50000 coins and the
	/// bus unbought, index 1 selects it, sets BusBuy and leaves 10000; index 2 then opens the coin
	/// store, since 10000 is below 80000. Indices outside 0 to 2 change nothing.
	/// </summary>
	public void VehicleSel (int index)
	{
		if (index == 0) {
			PlayerPrefs.SetInt ("CarID", index);
		} else if (index == 1 && PlayerPrefs.GetInt ("Tcoins") >= 40000 && PlayerPrefs.GetInt ("BusBuy") == 0) {
				PlayerPrefs.SetInt ("CarID", index);
				PlayerPrefs.SetInt ("BusBuy", 1);
				PlayerPrefs.SetInt ("Tcoins", PlayerPrefs.GetInt ("Tcoins") - 40000);
		} else if (index == 1 && PlayerPrefs.GetInt ("Tcoins") < 40000 && PlayerPrefs.GetInt ("BusBuy") == 0) {
				CashStoreShow ();
		} else if (index == 1 && PlayerPrefs.GetInt ("BusBuy") == 1) {
				PlayerPrefs.SetInt ("CarID", index);
		} else if (index == 2 && PlayerPrefs.GetInt ("Tcoins") >= 80000 && PlayerPrefs.GetInt ("TruckBuy") == 0) {
				PlayerPrefs.SetInt ("CarID", index);
				PlayerPrefs.SetInt ("TruckBuy", 1);
				PlayerPrefs.SetInt ("Tcoins", PlayerPrefs.GetInt ("Tcoins") - 80000);
		} else if (index == 2 && PlayerPrefs.GetInt ("Tcoins") < 80000 && PlayerPrefs.GetInt ("TruckBuy") == 0) {
				CashStoreShow ();
		} else if (index == 2 && PlayerPrefs.GetInt ("TruckBuy") == 1) {
				PlayerPrefs.SetInt ("CarID", index);
		}
	}

	public void ControllMenu (int controll)
	{
		// Codes 1 to 3 advance to the next scheme in a 1, 2, 3, 1 cycle; codes 4 to 6 select
		// scheme 1, 2 or 3 directly. Each branch saves the scheme and sets the indicators to the
		// layout Start uses for it.
		if (controll == 1) {
			
			PlayerPrefs.SetInt ("controll", 2);
			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (false);
			AccelSteerOFF.SetActive (false);
			AccelSteerON.SetActive (true);
		} else if (controll == 2) {
			

			PlayerPrefs.SetInt ("controll", 3);
			wheelSteerOFF.SetActive (false);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (true);
			ArrowSteerON.SetActive (false);
			AccelSteerOFF.SetActive (true);
			AccelSteerON.SetActive (false);

		} else if (controll == 3) {
			
			PlayerPrefs.SetInt ("controll", 1);
			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (false);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (true);
			AccelSteerOFF.SetActive (true);
			AccelSteerON.SetActive (false);


		} else if (controll == 4) {
			

			PlayerPrefs.SetInt ("controll", 1);
			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (false);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (true);
			AccelSteerOFF.SetActive (true);
			AccelSteerON.SetActive (false);
		} else if (controll == 5) {
			

			PlayerPrefs.SetInt ("controll", 2);
			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (false);
			AccelSteerOFF.SetActive (false);
			AccelSteerON.SetActive (true);

		} else if (controll == 6) {
			

			PlayerPrefs.SetInt ("controll", 3);
			wheelSteerOFF.SetActive (false);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (true);
			ArrowSteerON.SetActive (false);
			AccelSteerOFF.SetActive (true);
			AccelSteerON.SetActive (false);
		}
	}

	/// <summary>
	/// Application.Quit has no effect when running in the editor.
	/// </summary>
	public void EndGame ()
	{
		Application.Quit ();
	}

	public void PrivacyLinkShow ()
	{
		Application.OpenURL ("https://privacy.example/");
	}
	/// <summary>
	/// Closes the exit prompt and shows home, whatever the current state; ExitMenu toggles instead.
	/// </summary>
	public void CancelMenu ()
	{
		ExitMenuObj.SetActive (false);
		exitAnim.DOPlayBackwards ();
		MainMenuObj.SetActive (true);
	}
}
