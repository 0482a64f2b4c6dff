/*
 * Drives the level-select menu. Start syncs the main menu's mode with the saved Mode, unlocks the
 * level buttons below the saved ArrivalLevelNum and fills the best-time labels from saved minutes
 * and seconds. Button handlers store LevelID, Mode and FreeMode in PlayerPrefs, play the menu
 * tweens backwards and load the matching scene through a coroutine that fills a progress bar.
 * LevelManager in the loaded scene reads LevelID and Mode back. Level ids map to scenes by
 * remainder modulo 4, the same mapping LevelManager.NextLevel uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public GameObject[] ArrivalLevels;

    [HideInInspector]
    public int temp1;
    [HideInInspector]
    public int temp2;
    [HideInInspector]
    public int temp3;

    public Text[] ArrivalbestTime;

    public GameObject ArrivalLevel;


    public MainMenu mainmenuSR;

    //////////////Tweeners Section/////////
    public DOTweenAnimation[] LevelAnim;
    //////////////Tweeners Section Done Here/////////

    public GameObject LoadingMenuObj;
    AsyncOperation ao;
    public Image fillImage;

    public Sprite[] LevelsSP;
    // Use this for initialization
    void Start()
    {
        // No saved Mode counts as Arrival; Mode values other than 1 and 2 leave HomeMode as it
        // was.
        if (PlayerPrefs.GetInt("Mode") == 1 || !PlayerPrefs.HasKey("Mode"))
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;
        }
        else if (PlayerPrefs.GetInt("Mode") == 2)
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;
        }

        temp1 = PlayerPrefs.GetInt("ArrivalLevelNum");
        // The loop runs up to temp1 inclusive, but the inner check changes only ids below it, so
        // ArrivalLevelNum 3 unlocks buttons 0, 1 and 2. On each unlocked button, children 1 and 3
        // are shown and child 2 is hidden.
        for (int i = 0; i <= temp1; i++)
        {
            if (temp1 > i)
            {
                ArrivalLevels[i].transform.GetChild(1).gameObject.SetActive(true);
                ArrivalLevels[i].transform.GetChild(2).gameObject.SetActive(false);
                ArrivalLevels[i].transform.GetChild(3).gameObject.SetActive(true);
                SetLevelImages(i);
                Debug.Log("Level page.............................");
            }
        }

        ///////////  Arrival Time Text  //////////////
        for (int i = 0; i < ArrivalbestTime.Length; i++)
        {
            // Saved times read as 0 when missing. Each part is padded to two digits and the
            // seconds are floored, so 2 minutes 7.8 seconds shows 02:07.
            float minutes = PlayerPrefs.GetFloat("ArrivalMinutes" + i.ToString());
            float seconds = PlayerPrefs.GetFloat("ArrivalSeconds" + i.ToString());

            string minuteText = minutes.ToString();
            string secondText = Mathf.Floor(seconds).ToString();
            if (minutes < 10)
            {
                minuteText = "0" + minutes.ToString();
            }
            if (seconds < 10)
            {
                secondText = "0" + Mathf.Floor(seconds).ToString();
            }
            ArrivalbestTime[i].text = minuteText + ":" + secondText;
        }
        ///////////  Arrival Time Text Done Here    //////////////
    }
    public void ContinueMenu()
    {
        StartCoroutine(LoadAsynchronously("Play2"));
    }
    /// <summary>
    /// Picks the button sprite by id modulo 4, in the same order as the scenes, so LevelsSP needs
    /// four entries; ids above 19 keep their sprite.
    /// </summary>
    public void SetLevelImages(int id)
    {
        if (id == 0 ||
                    id == 4 ||
                    id == 8 ||
                    id == 12 ||
                    id == 16)
        {
            ArrivalLevels[id].GetComponent<Image>().sprite = LevelsSP[0];
        }
        else if (id == 1 ||
                    id == 5 ||
                    id == 9 ||
                    id == 13 ||
                    id == 17)
        {
            ArrivalLevels[id].GetComponent<Image>().sprite = LevelsSP[1];
        }
        else if (id == 2 ||
                    id == 6 ||
                    id == 10 ||
                    id == 14 ||
                    id == 18)
        {
            ArrivalLevels[id].GetComponent<Image>().sprite = LevelsSP[2];
        }
        else if (id == 3 ||
                    id == 7 ||
                    id == 11 ||
                    id == 15 ||
                    id == 19)
        {
            ArrivalLevels[id].GetComponent<Image>().sprite = LevelsSP[3];
        }
    }
    public void LoadLevel(int id)
    {
        // Locked ids do nothing. Otherwise LevelID is saved and Mode is forced to 1 before the
        // scene for id modulo 4 loads; for example, id 9 loads Summer_4_day.
        if (id < temp1)
        {
            PlayerPrefs.SetInt("LevelID", id);
            for (int i = 0; i < LevelAnim.Length; i++)
            {
                LevelAnim[i].DOPlayBackwards();
            }
            PlayerPrefs.SetInt("Mode", 1);
            if (id == 0 ||
                    id == 4 ||
                    id == 8 ||
                    id == 12 ||
                    id == 16)
            {
               
                StartCoroutine(LoadAsynchronously("Level1"));
            }
            else if (id == 1 ||
                    id == 5 ||
                    id == 9 ||
                    id == 13 ||
                    id == 17)
            {
               
                StartCoroutine(LoadAsynchronously("Summer_4_day"));
            }
            else if (id == 2 ||
                    id == 6 ||
                    id == 10 ||
                    id == 14 ||
                    id == 18)
            {
               
                StartCoroutine(LoadAsynchronously("Level2"));
            }
            else if (id == 3 ||
                    id == 7 ||
                    id == 11 ||
                    id == 15 ||
                    id == 19)
            {
                
                StartCoroutine(LoadAsynchronously("Autumn_5_day"));
            }
        }

    }
    /// <summary>
    /// Each free-mode loader stores Mode 2 and its own FreeMode number before loading: Level1 uses
    /// 1, Summer_4_day 2, Level2 3 and Autumn_5_day 4.
    /// </summary>
    public void LoadMountainMode()
    {
        PlayerPrefs.SetInt("Mode", 2);
        PlayerPrefs.SetInt("FreeMode", 1);
        StartCoroutine(LoadAsynchronously("Level1"));
    }
    public void LoadLakeMode()
    {
        PlayerPrefs.SetInt("Mode", 2);
        PlayerPrefs.SetInt("FreeMode", 3);
        StartCoroutine(LoadAsynchronously("Level2"));
    }
    public void LoadSummereMode()
    {
        PlayerPrefs.SetInt("Mode", 2);
        PlayerPrefs.SetInt("FreeMode", 2);
        StartCoroutine(LoadAsynchronously("Summer_4_day"));
    }
    public void LoadAutumnMode()
    {
        PlayerPrefs.SetInt("Mode", 2);
        PlayerPrefs.SetInt("FreeMode", 4);
        StartCoroutine(LoadAsynchronously("Autumn_5_day"));
    }
    /// <summary>
    /// Shows the loading panel and copies load progress into fillImage each frame until the scene
    /// is done loading.
    /// </summary>
    IEnumerator LoadAsynchronously(string levelName)
    {
        ao = SceneManager.LoadSceneAsync(levelName);
        LoadingMenuObj.SetActive(true);
        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            yield return null;
        }
    }
    /// <summary>
    /// Loads the scene for the saved LevelID without the unlock check LoadLevel makes. An unsaved
    /// LevelID reads as 0 and loads Level1.
    /// </summary>
    public void LoadLevelGO()
    {
        for (int i = 0; i < LevelAnim.Length; i++)
        {
            LevelAnim[i].DOPlayBackwards();
        }
        int id = PlayerPrefs.GetInt("LevelID");
        
            if (id == 0 ||
                    id == 4 ||
                    id == 8 ||
                    id == 12 ||
                    id == 16)
            {

                StartCoroutine(LoadAsynchronously("Level1"));
            }
            else if (id == 1 ||
                    id == 5 ||
                    id == 9 ||
                    id == 13 ||
                    id == 17)
            {

                StartCoroutine(LoadAsynchronously("Summer_4_day"));
            }
            else if (id == 2 ||
                    id == 6 ||
                    id == 10 ||
                    id == 14 ||
                    id == 18)
            {

                StartCoroutine(LoadAsynchronously("Level2"));
            }
            else if (id == 3 ||
                    id == 7 ||
                    id == 11 ||
                    id == 15 ||
                    id == 19)
            {

                StartCoroutine(LoadAsynchronously("Autumn_5_day"));
            }
    }

    public void ModeSelection(string name)
    {
        // Arrival stores Mode 1, plays the first tween forward and the second backward, and moves
        // the main menu to the level list. FreeMode stores Mode 2, hides the arrival panel, swaps
        // the tweens and loads at once. Other names do nothing.
        if (name == "Arrival")
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;
            PlayerPrefs.SetInt("Mode", 1);
            LevelAnim[0].DORestart(false);
            LevelAnim[1].DOPlayBackwards();

            mainmenuSR.ModetoLevelMenu();
        }
        else if (name == "FreeMode")
        {
            mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;
            PlayerPrefs.SetInt("Mode", 2);
            ArrivalLevel.SetActive(false);
            LevelAnim[0].DOPlayBackwards();
            LevelAnim[1].DORestart(false);
            LoadLevelGO();
        }
    }
}
