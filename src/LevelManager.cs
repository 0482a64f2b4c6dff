/*
 * Runs one gameplay scene. On load it activates the car, level and obstacle objects chosen by the
 * saved CarID, LevelID and Mode preferences, places the car at the matching spawn point, and sets
 * up the HUD and control-scheme buttons. Each frame it drains the fuel bar over a span taken from
 * the finish line's time and toggles pause on Escape. UI buttons call the other methods to pause,
 * resume, change sound and control settings, award coins when a level is completed, and load the
 * next scene through a coroutine that fills a progress bar. Start relies on playerCar, which Awake
 * sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first LevelManager to wake; later instances leave it as it is.
        /// </summary>
        public static LevelManager StaticInstance;

        /// <summary>
        /// Spawn points indexed by LevelID in Mode 1; only index 0 is used in other modes.
        /// </summary>
        public Transform[] PlayerPos;
        public Transform[] EndPos;
        /// <summary>
        /// AllLevels and AllObstacles are indexed by LevelID and AllCars by CarID, so each needs an
        /// entry for every id that can be saved.
        /// </summary>
        public GameObject[] AllLevels;
        public GameObject[] AllCars;
        public GameObject[] AllObstacles;
        [HideInInspector]
        public Transform playerCar;
        public bool isReadytoGo;
        public GameObject LevComptMenu;
        public GameObject levFailedObj;
        public RCC_CarControllerV3 PlayerSrObj;
        public FinishLine gameFinishedObj;
        public GameObject pauseMenuObj;
        /// <summary>
        /// ON/OFF button pairs for the control schemes; Start and ControllMenu set all six together
        /// from the saved 'controll' value.
        /// </summary>
        public GameObject wheelSteerOFF, wheelSteerON, ArrowSteerOFF, ArrowSteerON;

        public GameObject LoadingMenuObj;
        /// <summary>
        /// Holds the scene load in progress so the loading coroutines can copy its progress into
        /// fillImage.
        /// </summary>
        AsyncOperation ao;
        public Image fillImage;
        public Image fuelbarImage;
        public GameObject fuelbarObj;
        public GameObject timerbarObj;
        /// <summary>
        /// Completion texts: 0 is the finish time, 1 the level bonus, 2 the time bonus and 3 the
        /// total.
        /// </summary>
        public Text[] finishTXT;

        public GameObject FreetimerObj;
        public GameObject AccelSteerOFF, AccelSteerON;

        public GameObject MusicON;
        public GameObject MusicOFF;

        public GameObject vehicleON;
        public GameObject vehicleOFF;

        public Text speedTxt;
        public Slider soundsliderObj;
        public Slider musicsliderObj;

        public Image playerhealth;
        public Image playerbaseimg;
        public Sprite[] healthImgs;
        public Text skipbtntxt;
        /// <summary>
        /// Static, so it keeps its value across a scene load; Start clears it and PausetoHome sets
        /// it just before loading Home.
        /// </summary>
        public static bool isFromGamePlay;
        public GameObject settingPromptObj;

        public GameObject twoxrewardbtn;
        public UnityAdsExample unityAdsObj;
        public static int freeupgradeCounter;

        /// <summary>
        /// Seconds the fuel bar takes to drain from full. In Mode 1 with a FinishLine it is
        /// minutes*60+seconds; other modes use a fixed 120. For example, 2 minutes 30 seconds gives
        /// 150, so the bar loses 1/150 of its fill per second.
        /// </summary>
        public float val;
        void Awake()
        {
            // Only the first instance registers itself, but every instance still runs the setup
            // below.
            if (StaticInstance == null)
            {
                StaticInstance = this;
            }

            // Restores normal time in case the scene was loaded while time scale was 0 from a
            // pause.
            Time.timeScale = 1;

            // Every level and car is switched off first so that only the ones picked from
            // preferences end up active.
            for (int i = 0; i < AllLevels.Length; i++)
            {
                AllLevels[i].SetActive(false);
            }

            for (int i = 0; i < AllCars.Length; i++)
            {
                AllCars[i].SetActive(false);
            }

            // CarID reads as 0 when it was never saved, so the first car is used; an id beyond
            // AllCars throws.
            AllCars[PlayerPrefs.GetInt("CarID")].SetActive(true);

            // Level geometry is shown only in Mode 1, while the obstacles for the saved level are
            // enabled in any mode.
            if (PlayerPrefs.GetInt("Mode") == 1)
            {
                AllLevels[PlayerPrefs.GetInt("LevelID")].SetActive(true);
            }

            AllObstacles[PlayerPrefs.GetInt("LevelID")].SetActive(true);

            // Reads through StaticInstance rather than this; with one LevelManager in the scene
            // the two are the same object.
            playerCar = StaticInstance.AllCars[PlayerPrefs.GetInt("CarID")].transform;

            AudioListener.volume = 1;
            AudioListener.pause = false;
        }

        // Use this for initialization
        void Start()
        {
            // Stores Mode 1 when no mode has been saved, so the branches below take the Mode 1
            // path.
            if (!PlayerPrefs.HasKey("Mode"))
            {
                PlayerPrefs.SetInt("Mode", 1);
            }

            isFromGamePlay = false;
            isReadytoGo = true;

            if (PlayerPrefs.GetInt("Mode") == 1)
            {
                if (FreetimerObj != null)
                {
                    FreetimerObj.SetActive(false);
                }
            }

            // Uses the car Awake activated; GetComponent gives null if that car has no controller.
            PlayerSrObj = playerCar.GetComponent<RCC_CarControllerV3>();
            // There may be no FinishLine in the scene; the val setup and Update skip their work
            // when there is none.
            gameFinishedObj = FindObjectOfType<FinishLine>();

            // Sliders start from the saved volumes, which read as 0 when never saved.
            musicsliderObj.value = PlayerPrefs.GetFloat("GMusic");
            soundsliderObj.value = PlayerPrefs.GetFloat("VSound");

            Debug.Log("mode value:" + PlayerPrefs.GetInt("Mode"));

            SetFuelBar();
            if (gameFinishedObj != null)
            {
                // Example: 1 minute 20 seconds gives val = 80.
                val = (gameFinishedObj.minutes * 60) + gameFinishedObj.seconds;
            }
            if (PlayerPrefs.GetInt("Mode") == 1)
            {
                skipbtntxt.text = "SKIP";

                if (FreetimerObj != null)
                {
                    FreetimerObj.SetActive(false);
                }
                if (playerCar != null)
                {
                    // Spawn point is chosen by LevelID, so PlayerPos needs an entry for every
                    // level id used in Mode 1.
                    playerCar.position = PlayerPos[PlayerPrefs.GetInt("LevelID")].position;

                    playerCar.rotation = Quaternion.Euler(PlayerPos[PlayerPrefs.GetInt("LevelID")].eulerAngles.x, PlayerPos[PlayerPrefs.GetInt("LevelID")].eulerAngles.y, PlayerPos[PlayerPrefs.GetInt("LevelID")].eulerAngles.z);
                }
            }
            else
            {
                // Outside Mode 1 the fuel and timer bars are hidden, the skip button reads NEXT,
                // the car spawns at the first point and every obstacle set is shown.
                if (fuelbarObj != null)
                {
                    fuelbarObj.SetActive(false);
                }
                if (timerbarObj != null)
                {
                    timerbarObj.SetActive(false);
                }
                skipbtntxt.text = "NEXT";
                val = 120f;
                if (playerCar != null)
                {
                    playerCar.position = PlayerPos[0].position;

                    playerCar.rotation = Quaternion.Euler(PlayerPos[0].eulerAngles.x, PlayerPos[0].eulerAngles.y, PlayerPos[0].eulerAngles.z);
                }
                for (int i = 0; i < AllObstacles.Length; i++)
                {
                    AllObstacles[i].SetActive(true);
                }
            }

            // Shows the buttons for the saved 'controll' value. Values other than 1, 2 or 3,
            // including the unsaved default 0, leave the buttons as the scene set them.
            if (PlayerPrefs.GetInt("controll") == 1)
            {
                wheelSteerOFF.SetActive(true);
                ArrowSteerOFF.SetActive(false);
                wheelSteerON.SetActive(false);
                ArrowSteerON.SetActive(true);

                AccelSteerOFF.SetActive(true);
                AccelSteerON.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("controll") == 2)
            {
                wheelSteerOFF.SetActive(true);
                ArrowSteerOFF.SetActive(true);
                wheelSteerON.SetActive(false);
                ArrowSteerON.SetActive(false);

                AccelSteerOFF.SetActive(false);
                AccelSteerON.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("controll") == 3)
            {
                wheelSteerOFF.SetActive(false);
                ArrowSteerOFF.SetActive(true);
                wheelSteerON.SetActive(true);
                ArrowSteerON.SetActive(false);

                AccelSteerOFF.SetActive(true);
                AccelSteerON.SetActive(false);
            }
            
        }

        // Update is called once per frame
        void Update()
        {
            // Removes 1/val of the bar each second, so it empties in val seconds of scaled time;
            // with val 120 that is 1/120 per second. The Image clamps fillAmount at 0. Under
            // PauseMenu's time scale of 0, deltaTime is 0 and the bar stops.
            if (gameFinishedObj != null && fuelbarImage != null)
            {
                fuelbarImage.fillAmount -= (1f / val) * Time.deltaTime;
            }
            // Escape acts only while neither the failed nor the complete menu is open. It resumes
            // if paused, pauses if not, or closes the settings prompt when it is open over the
            // pause menu.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (pauseMenuObj.activeSelf && !levFailedObj.activeInHierarchy && !LevComptMenu.activeInHierarchy && !settingPromptObj.activeInHierarchy)
                {
                    ResumeMenu();
                }
                else if (!pauseMenuObj.activeSelf && !levFailedObj.activeInHierarchy && !LevComptMenu.activeInHierarchy && !settingPromptObj.activeInHierarchy)
                {
                    PauseMenu();
                }
                else if (pauseMenuObj.activeSelf && !levFailedObj.activeInHierarchy && !LevComptMenu.activeInHierarchy && settingPromptObj.activeInHierarchy)
                {
                    settingPromptObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Uses the low-health sprites below 20% fill and the normal ones otherwise. healthImgs
        /// needs four entries: 0 and 1 for low health, 2 and 3 otherwise.
        /// </summary>
        public void SetHealthBar()
        {
            if (playerhealth != null)
            {
                if (playerhealth.fillAmount < 0.2f)
                {
                    playerbaseimg.sprite = healthImgs[0];
                    playerhealth.sprite = healthImgs[1];
                }
                else
                {
                    playerbaseimg.sprite = healthImgs[2];
                    playerhealth.sprite = healthImgs[3];
                }
            }
        }

        /// <summary>
        /// Hides the fuel bar for level ids 0 to 18 that leave remainder 0 or 2 when divided by 4.
        /// Odd ids 1 to 19 and ids above 19 leave the bar as the scene set it.
        /// </summary>
        public void SetFuelBar()
        {
            int id = PlayerPrefs.GetInt("LevelID");
            if (fuelbarImage != null)
            {
                if (id == 0 ||
                    id == 4 ||
                    id == 8 ||
                    id == 12 ||
                    id == 16)
                {
                    fuelbarImage.gameObject.SetActive(false);
                }
                else if (id == 1 ||
                    id == 5 ||
                    id == 9 ||
                    id == 13 ||
                    id == 17)
                {
                }
                else if (id == 2 ||
                    id == 6 ||
                    id == 10 ||
                    id == 14 ||
                    id == 18)
                {
                    fuelbarImage.gameObject.SetActive(false);
                }
                else if (id == 3 ||
                    id == 7 ||
                    id == 11 ||
                    id == 15 ||
                    id == 19)
                {
                }
            }
        }

        /// <summary>
        /// Undoes any pause state and shows an ad before the load begins.
        /// </summary>
        public void NextLevel()
        {
            Time.timeScale = 1;

            AudioListener.volume = 1;
            AudioListener.pause = false;

            unityAdsObj.ShowDefaultAd();
            // LevelID stops at 19, so finishing level 19 loads level 19's scene again.
            if (PlayerPrefs.GetInt("LevelID") < 19)
            {
                PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("LevelID") + 1);
            }

            // The scene follows LevelID modulo 4: 0 loads Level1, 1 Summer_4_day, 2 Level2 and 3
            // Autumn_5_day. For example, 6 loads Level2. Ids outside 0 to 19 start no load.
            if (PlayerPrefs.GetInt("LevelID") == 0 || PlayerPrefs.GetInt("LevelID") == 4 || PlayerPrefs.GetInt("LevelID") == 8 || PlayerPrefs.GetInt("LevelID") == 12 || PlayerPrefs.GetInt("LevelID") == 16)
            {
                StartCoroutine(LoadAsynchronously("Level1"));
            }
            else if (PlayerPrefs.GetInt("LevelID") == 1 || PlayerPrefs.GetInt("LevelID") == 5 || PlayerPrefs.GetInt("LevelID") == 9 || PlayerPrefs.GetInt("LevelID") == 13 || PlayerPrefs.GetInt("LevelID") == 17)
            {
                StartCoroutine(LoadAsynchronously("Summer_4_day"));
            }
            else if (PlayerPrefs.GetInt("LevelID") == 2 || PlayerPrefs.GetInt("LevelID") == 6 || PlayerPrefs.GetInt("LevelID") == 10 || PlayerPrefs.GetInt("LevelID") == 14 || PlayerPrefs.GetInt("LevelID") == 18)
            {
                StartCoroutine(LoadAsynchronously("Level2"));
            }
            else if (PlayerPrefs.GetInt("LevelID") == 3 || PlayerPrefs.GetInt("LevelID") == 7 || PlayerPrefs.GetInt("LevelID") == 11 || PlayerPrefs.GetInt("LevelID") == 15 || PlayerPrefs.GetInt("LevelID") == 19)
            {
                StartCoroutine(LoadAsynchronously("Autumn_5_day"));
            }           
        }

        public void NextFreeMode()
        {
            Time.timeScale = 1;

            AudioListener.volume = 1;
            AudioListener.pause = false;

            // Moves to the next build index, going back to index 1 once the next would be 4 or
            // more. This cycles over indices 1 to 3, so index 3 goes to 1.
            if (SceneManager.GetActiveScene().buildIndex + 1 < 4)
                StartCoroutine(LoadAsynchronouslyFreeMode(SceneManager.GetActiveScene().buildIndex + 1));
            else
                StartCoroutine(LoadAsynchronouslyFreeMode(1));
        }

        /// <summary>
        /// Shows the loading panel and copies progress into fillImage each frame until the load is
        /// done. Unity reports progress up to 0.9 until the new scene activates.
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
        /// Same as LoadAsynchronously, but loads by build index.
        /// </summary>
        IEnumerator LoadAsynchronouslyFreeMode(int buildIndex)
        {
            ao = SceneManager.LoadSceneAsync(buildIndex);
            LoadingMenuObj.SetActive(true);
            while (!ao.isDone)
            {
                fillImage.fillAmount = ao.progress;
                yield return null;
            }
        }
        public void MusicSetting()
        {
            // Saves the music slider value under GMusic, which Start reads back into the slider.
            PlayerPrefs.SetFloat("GMusic", musicsliderObj.value);
        }
        public void SoundSetting()
        {
            // Applies the sound slider to every active AudioSource in the scene, music sources
            // included, then saves the value under VSound.
            AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[]; //All objects are in here
            foreach (AudioSource source in sources)
            {
                source.volume = soundsliderObj.value;
                Debug.Log("Sound starting...");
            }
            PlayerPrefs.SetFloat("VSound", soundsliderObj.value);
        }
        /// <summary>
        /// Undoes PauseMenu's time and audio settings, shows an ad and reloads the active scene by
        /// name.
        /// </summary>
        public void RetryLevel()
        {
            Time.timeScale = 1;

            AudioListener.volume = 1;
            AudioListener.pause = false;
            unityAdsObj.ShowDefaultAd();
            StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));            
        }
        public void BacktoHome()
        {
            Time.timeScale = 1;

            AudioListener.volume = 1;
            AudioListener.pause = false;
            unityAdsObj.ShowDefaultAd();
            StartCoroutine(LoadAsynchronously("Home"));
        }
    /// <summary>
    /// Same as BacktoHome but sets isFromGamePlay, which is static and so is still true once Home
    /// has loaded.
    /// </summary>
    public void PausetoHome()
    {
        Time.timeScale = 1;
        isFromGamePlay = true;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        unityAdsObj.ShowDefaultAd();
        StartCoroutine(LoadAsynchronously("Home"));
    }

    #region Extra Menu Events
    /// <summary>
    /// Undoes PauseMenu's time scale and audio pause, hides the pause menu and calls the car
    /// controller's SoundSettingMenu.
    /// </summary>
    public void ResumeMenu()
        {
            Time.timeScale = 1;

            AudioListener.volume = 1;
            AudioListener.pause = false;

            pauseMenuObj.SetActive(false);
            PlayerSrObj.SoundSettingMenu();
        }
        /// <summary>
        /// Clears pause state and hides the failed menu without calling the car controller.
        /// </summary>
        public void ResumeCrashMenu()
        {
            Time.timeScale = 1;

            AudioListener.volume = 1;
            AudioListener.pause = false;

            levFailedObj.SetActive(false);
        }
        /// <summary>
        /// Freezing scaled time also stops the fuel drain in Update; all audio is muted and paused
        /// until a resume or load resets it.
        /// </summary>
        public void PauseMenu()
        {
            Time.timeScale = 0;
            AudioListener.volume = 0;
            AudioListener.pause = true;
            pauseMenuObj.SetActive(true);
        }
        public void gameSoundToOFF()
        {
            MusicON.SetActive(false);
            MusicOFF.SetActive(true);

            // Value 1 marks music as off and 0 as on. These flags keep keys of their own, so the
            // volumes that the slider handlers store in GMusic and VSound stay.
            PlayerPrefs.SetInt("GMusicOFF", 1);
            PlayerSrObj.SoundSettingMenu();
        }
        public void gameSoundToON()
        {
            MusicON.SetActive(true);
            MusicOFF.SetActive(false);

            PlayerPrefs.SetInt("GMusicOFF", 0);
            PlayerSrObj.SoundSettingMenu();
        }

        /// <summary>
        /// Same pattern as the music toggles, using the VSoundOFF key: 1 means off and 0 means on.
        /// </summary>
        public void vehicleSoundToOFF()
        {
            vehicleON.SetActive(false);
            vehicleOFF.SetActive(true);

            PlayerPrefs.SetInt("VSoundOFF", 1);
            PlayerSrObj.SoundSettingMenu();

        }
        public void vehicleSoundToON()
        {
            vehicleON.SetActive(true);
            vehicleOFF.SetActive(false);

            PlayerPrefs.SetInt("VSoundOFF", 0);
            PlayerSrObj.SoundSettingMenu();
        }


        /// <summary>
        /// Values 1 to 3 step through the schemes in a cycle, saving 2, 3 and 1 in turn; values 4
        /// to 6 jump straight to schemes 1, 2 and 3. Each branch sets the same button states Start
        /// shows for the saved value, and any other value changes nothing.
        /// </summary>
        public void ControllMenu(int controll)
        {
            if (controll == 1)
            {
                //Wheel to Arrow-Pedal
                PlayerPrefs.SetInt("controll", 2);

                wheelSteerOFF.SetActive(true);
                ArrowSteerOFF.SetActive(true);
                wheelSteerON.SetActive(false);
                ArrowSteerON.SetActive(false);

                AccelSteerOFF.SetActive(false);
                AccelSteerON.SetActive(true);
            }
            else if (controll == 2)
            {
                //Arrow-Pedal to Arrow
                PlayerPrefs.SetInt("controll", 3);

                wheelSteerOFF.SetActive(false);
                ArrowSteerOFF.SetActive(true);
                wheelSteerON.SetActive(true);
                ArrowSteerON.SetActive(false);

                AccelSteerOFF.SetActive(true);
                AccelSteerON.SetActive(false);
            }
            else if (controll == 3)
            {
                //Arrow to Wheel
                PlayerPrefs.SetInt("controll", 1);

                wheelSteerOFF.SetActive(true);
                ArrowSteerOFF.SetActive(false);
                wheelSteerON.SetActive(false);
                ArrowSteerON.SetActive(true);

                AccelSteerOFF.SetActive(true);
                AccelSteerON.SetActive(false);
            }
            else if (controll == 4)
            {
                PlayerPrefs.SetInt("controll", 1);
                wheelSteerOFF.SetActive(true);
                ArrowSteerOFF.SetActive(false);
                wheelSteerON.SetActive(false);
                ArrowSteerON.SetActive(true);

                AccelSteerOFF.SetActive(true);
                AccelSteerON.SetActive(false);
            }
            else if (controll == 5)
            {
                PlayerPrefs.SetInt("controll", 2);
                wheelSteerOFF.SetActive(true);
                ArrowSteerOFF.SetActive(true);
                wheelSteerON.SetActive(false);
                ArrowSteerON.SetActive(false);

                AccelSteerOFF.SetActive(false);
                AccelSteerON.SetActive(true);
            }
            else if (controll == 6)
            {
                PlayerPrefs.SetInt("controll", 3);
                wheelSteerOFF.SetActive(false);
                ArrowSteerOFF.SetActive(true);
                wheelSteerON.SetActive(true);
                ArrowSteerON.SetActive(false);

                AccelSteerOFF.SetActive(true);
                AccelSteerON.SetActive(false);
            }
        }


        public void LevelCompleteMenu()
        {

            // Reads the FinishLine's minutes and seconds as they stand now. Each call adds to
            // Tcoins again.
            float Totaltime = (gameFinishedObj.minutes * 60) + gameFinishedObj.seconds;
            int finalRewards = 0;
            finishTXT[0].text = gameFinishedObj.ReadCurrentTIme();

            // Level band bonus: ids 0-3 give 400, 4-7 give 700, 8-11 give 800, 12-15 give 1000 and
            // 16-19 give 1200. Ids outside 0-19 add nothing and leave finishTXT[1] unchanged.
            if (PlayerPrefs.GetInt("LevelID") < 4)
            {
                finishTXT[1].text = "$ 400";
                finalRewards = finalRewards + 400;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 4 && PlayerPrefs.GetInt("LevelID") < 8)
            {
                finishTXT[1].text = "$ 700";
                finalRewards = finalRewards + 700;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 8 && PlayerPrefs.GetInt("LevelID") < 12)
            {
                finishTXT[1].text = "$ 800";
                finalRewards = finalRewards + 800;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 12 && PlayerPrefs.GetInt("LevelID") < 16)
            {
                finishTXT[1].text = "$ 1000";
                finalRewards = finalRewards + 1000;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 16 && PlayerPrefs.GetInt("LevelID") < 20)
            {
                finishTXT[1].text = "$ 1200";
                finalRewards = finalRewards + 1200;
            }

            // Time bonus: 40 or more gives 800, 30-39 gives 600, 20-29 gives 500, 10-19 gives 400
            // and 0-9 gives 200. For example, level 5 at 35 gives 700 + 600 = 1300. A negative
            // total adds nothing.
            if (Totaltime >= 40)
            {
                finishTXT[2].text = "$ 800";
                finalRewards = finalRewards + 800;
            }
            else if (Totaltime >= 30 && Totaltime < 40)
            {
                finishTXT[2].text = "$ 600";
                finalRewards = finalRewards + 600;
            }
            else if (Totaltime >= 20 && Totaltime < 30)
            {
                finishTXT[2].text = "$ 500";
                finalRewards = finalRewards + 500;
            }
            else if (Totaltime >= 10 && Totaltime < 20)
            {
                finishTXT[2].text = "$ 400";
                finalRewards = finalRewards + 400;
            }
            else if (Totaltime >= 0 && Totaltime < 10)
            {
                finishTXT[2].text = "$ 200";
                finalRewards = finalRewards + 200;
            }
            finishTXT[3].text = "$ " + finalRewards;
            PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") + finalRewards);
        }

        /// <summary>
        /// Hides the 2x button so this runs once per showing, then recomputes the same base reward
        /// as LevelCompleteMenu.
        /// </summary>
        public void DoubleRewardShow()
        {
            twoxrewardbtn.SetActive(false);
            float Totaltime = (gameFinishedObj.minutes * 60) + gameFinishedObj.seconds;
            int finalRewards = 0;
            if (PlayerPrefs.GetInt("LevelID") < 4)
            {
                finishTXT[1].text = "$ 400 X 2";
                finalRewards = finalRewards + 400;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 4 && PlayerPrefs.GetInt("LevelID") < 8)
            {
                finishTXT[1].text = "$ 700 X 2";
                finalRewards = finalRewards + 700;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 8 && PlayerPrefs.GetInt("LevelID") < 12)
            {
                finishTXT[1].text = "$ 800 X 2";
                finalRewards = finalRewards + 800;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 12 && PlayerPrefs.GetInt("LevelID") < 16)
            {
                finishTXT[1].text = "$ 1000 X 2";
                finalRewards = finalRewards + 1000;
            }
            else if (PlayerPrefs.GetInt("LevelID") >= 16 && PlayerPrefs.GetInt("LevelID") < 20)
            {
                finishTXT[1].text = "$ 1200 X 2";
                finalRewards = finalRewards + 1200;
            }

            if (Totaltime >= 40)
            {
                finishTXT[2].text = "$ 800 X 2";
                finalRewards = finalRewards + 800;
            }
            else if (Totaltime >= 30 && Totaltime < 40)
            {
                finishTXT[2].text = "$ 600 X 2";
                finalRewards = finalRewards + 600;
            }
            else if (Totaltime >= 20 && Totaltime < 30)
            {
                finishTXT[2].text = "$ 500 X 2";
                finalRewards = finalRewards + 500;
            }
            else if (Totaltime >= 10 && Totaltime < 20)
            {
                finishTXT[2].text = "$ 400 X 2";
                finalRewards = finalRewards + 400;
            }
            else if (Totaltime >= 0 && Totaltime < 10)
            {
                finishTXT[2].text = "$ 200 X 2";
                finalRewards = finalRewards + 200;
            }

            // Adds only the base amount. If LevelCompleteMenu has already added it once, Tcoins
            // ends up with double the reward, which matches the doubled figure shown in
            // finishTXT[3].
            PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") + finalRewards);
            finishTXT[3].text = "$ " + (finalRewards * 2);
        }
    #endregion
}
