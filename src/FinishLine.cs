/*
 * Runs a level's race clock and its finish trigger. In Arrival mode (Mode 1) the shown clock
 * counts down from minutes:seconds, and at zero the failed object appears and time stops. In other
 * modes it counts up from zero. Separately, minutesVal/secondsVal count elapsed time for the
 * current time and the best time. These clocks only advance while LevelManager reports isReadytoGo
 * and no complete, failed or pause menu is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishLine : MonoBehaviour
{
	/// <summary>
	/// Shown clock; the Inspector values are the countdown start in Arrival mode and are zeroed in
	/// other modes.
	/// </summary>
	public float minutes;

	public float seconds;

	/// <summary>
	/// Elapsed race time, kept apart from the shown clock so that a countdown still records the
	/// time actually taken.
	/// </summary>
	public float minutesVal;

	public float secondsVal;

	public Text _text;

	/// <summary>
	/// Advanced only by TotalTime, which checks isReadytoGo but none of the menus.
	/// </summary>
	float totalMin,totalSec;

	private void Start()
	{
		SetFuelBar ();

		if (PlayerPrefs.GetInt ("Mode") != 1)
		{
			minutes = 0;
			seconds = 0;
		}
	}

	private void Update()
	{
		if(PlayerPrefs.GetInt ("Mode") == 1)
		TimeDown ();
		else
		TimeUp ();
		
			// The complete-menu check keeps a finish on the final frame from being turned into a
			// failure. With timeScale at 0, deltaTime is 0, so every clock freezes.
			if (PlayerPrefs.GetInt ("Mode") == 1 && minutes <= 0 && seconds <= 0 && !LevelManager.StaticInstance.LevComptMenu.activeSelf) 
			{
				LevelManager.StaticInstance.levFailedObj.SetActive (true);
				Time.timeScale = 0;
			}

		TimeTaken ();
	}

	public void TimeDown()
	{
		if (LevelManager.StaticInstance.isReadytoGo && LevelManager.StaticInstance.LevComptMenu.activeSelf == false && LevelManager.StaticInstance.levFailedObj.activeSelf == false && LevelManager.StaticInstance.pauseMenuObj.activeSelf == false) {
		
			// At zero seconds one minute is borrowed, so 2:00 becomes 1:59. At 0:00 the clock
			// stays at zero.
			if (seconds <= 0) {
				if (minutes > 0) {
					seconds = 59;
					minutes--;
				} else {
					seconds = 0;
					minutes = 0;
				}
			_text.text = minutes.ToString ("f0") + ":" + seconds.ToString ("00");

			} else {
				// Clamping to 0 makes the next frame take the borrow branch instead of showing
				// negative seconds.
				seconds -= 1 * Time.deltaTime;
				if (seconds < 0)
					seconds = 0;

				// Pads to two digits: minutes 5 and seconds 7.6 display as "05:07".
				var minuteString = "0";
				if (minutes < 10) {
					minuteString = "0" + minutes.ToString ();
				} else {
					minuteString = minutes.ToString ();
				}

				var secondString = "0";
				if (seconds < 10) {
					secondString = "0" + Mathf.FloorToInt (seconds).ToString ();
				} else {
					secondString = Mathf.FloorToInt (seconds).ToString ();
				}

				_text.text = minuteString + ":" + secondString;
			}
		}
	}

	public void TimeUp()
	{
		if (LevelManager.StaticInstance.isReadytoGo && LevelManager.StaticInstance.LevComptMenu.activeSelf == false && LevelManager.StaticInstance.levFailedObj.activeSelf == false && LevelManager.StaticInstance.pauseMenuObj.activeSelf == false) {

			// At 60 seconds the count rolls over. For example, 0:59 becomes 1:00.
			if (seconds + 1 * Time.deltaTime >= 60f) {
				// Subtracting 60 keeps the overflow, so 59.98 plus a 0.03 frame gives 0.01 seconds
				// and one more minute.
				seconds += 1 * Time.deltaTime - 60;
				minutes++;
			// On a rollover frame the text is built with a fixed "0" before the seconds.
			_text.text = minutes.ToString ("f0") + ":0" + seconds.ToString ("f0");
			} else {
				seconds += 1 * Time.deltaTime;

				var minuteString = "0";
				if (minutes < 10) {
					minuteString = "0" + minutes.ToString ();
				} else {
					minuteString = minutes.ToString ();
				}

				var secondString = "0";
				if (seconds < 10) {
					secondString = "0" + Mathf.FloorToInt (seconds).ToString ();
				} else {
					secondString = Mathf.FloorToInt (seconds).ToString ();
				}

				_text.text = minuteString + ":" + secondString;
			}
		}
	}


	public void TimeTaken()
	{
		if (LevelManager.StaticInstance.isReadytoGo && LevelManager.StaticInstance.LevComptMenu.activeSelf == false && LevelManager.StaticInstance.levFailedObj.activeSelf == false && LevelManager.StaticInstance.pauseMenuObj.activeSelf == false) {

			// Same rollover as TimeUp, but it runs in every mode and updates no text.
			if (secondsVal + 1 * Time.deltaTime >= 60f) {
				secondsVal += 1 * Time.deltaTime - 60;
				minutesVal++;
			} else {
				secondsVal += 1 * Time.deltaTime;
			}
		}
	}

	public void TotalTime()
	{
		if (LevelManager.StaticInstance.isReadytoGo) {
			if (totalSec + 1 * Time.deltaTime >= 60f) {
				totalSec += 1 * Time.deltaTime - 60;
				totalMin++;
			} else {
				totalSec += 1 * Time.deltaTime;
			}
		}
	}

	public void SetFuelBar()
	{
		var level = PlayerPrefs.GetInt("LevelID");

		if (PlayerPrefs.GetInt("Mode") == 1)
		{
			// In Arrival mode, levels whose ID leaves remainder 1 or 3 when divided by 4 (1, 3, 5
			// … 19) hide the clock label. Other levels, IDs beyond 19 and other modes leave it
			// visible.
			if (level == 0 || level == 4 || level == 8 || level == 12 || level == 16)
			{
			}
			else if (level == 1 || level == 5 || level == 9 || level == 13 || level == 17)
			{
				_text.gameObject.SetActive(false);

			}
			else if (level == 2 || level == 6 || level == 10 || level == 14 || level == 18)
			{
			}
			else if (level == 3 || level == 7 || level == 11 || level == 15 || level == 19)
			{
				_text.gameObject.SetActive(false);

			} 
		}
	}

	/// <summary>
	/// Reads "CarMinutes"/"CarSeconds" for the current LevelID. Missing keys read as 0, giving
	/// "00:00", and 1 minute with 7.9 seconds gives "01:07".
	/// </summary>
	private string ReadBestTime()
	{

		var bestMinutes = PlayerPrefs.GetFloat("CarMinutes" + PlayerPrefs.GetInt("LevelID"));
		var bestSeconds = PlayerPrefs.GetFloat("CarSeconds" + PlayerPrefs.GetInt("LevelID"));
		var min = bestMinutes.ToString();
		var sec = Mathf.Floor(bestSeconds).ToString();

		if (bestMinutes < 10)
		{
			min = "0" + bestMinutes.ToString();
		}

		if (bestSeconds < 10)
		{
			sec = "0" + Mathf.Floor(bestSeconds).ToString();
		}

		return "Best Time       : " + min + ":" + sec;

	}

	/// <summary>
	/// Formats the elapsed time, so 12 minutes and 3.4 seconds return "12:03".
	/// </summary>
	public string ReadCurrentTIme()
	{
		string minuteString = "0";
		if (minutesVal < 10)
		{
			minuteString = "0" + minutesVal.ToString();
		}
		else
		{
			minuteString = minutesVal.ToString();
		}

		string secondString = "0";
		if (secondsVal < 10)
		{
			secondString = "0" + Mathf.FloorToInt(secondsVal).ToString();
		}
		else
		{
			secondString = Mathf.FloorToInt(secondsVal).ToString();
		}


		return minuteString + ":" + secondString;

	}

	private void OnTriggerEnter(Collider other)
	{
		// Any collider finishes the level unless it has already failed.
		if (!LevelManager.StaticInstance.levFailedObj.activeSelf)
		{
			// The next level unlocks only when this is the highest unlocked one. For example,
			// LevelID 2 with ArrivalLevelNum 3 becomes 4. Replaying an earlier level, or finishing
			// the last one (LevelID 19), changes nothing.
			if (!LevelManager.StaticInstance.LevComptMenu.activeSelf && PlayerPrefs.GetInt("LevelID") + 1 == PlayerPrefs.GetInt("ArrivalLevelNum") && PlayerPrefs.GetInt("LevelID") < 19)
			{
				PlayerPrefs.SetInt("ArrivalLevelNum", PlayerPrefs.GetInt("ArrivalLevelNum") + 1);
			}

			// The open complete menu makes the menu call and best-time save happen only once;
			// later entries only repeat the pause.
			if (!LevelManager.StaticInstance.LevComptMenu.activeSelf)
			{
				LevelManager.StaticInstance.LevelCompleteMenu();

				// An Arrival level keeps its shortest race time for the level page.
				var id = PlayerPrefs.GetInt("LevelID");
				// Compares total seconds, so 1:05.5 (65.5) replaces a stored 1:10 (70). The first
				// finish is stored because the key is missing.
				if (PlayerPrefs.GetInt("Mode") == 1 && (!PlayerPrefs.HasKey("ArrivalMinutes" + id) || minutesVal * 60 + secondsVal < PlayerPrefs.GetFloat("ArrivalMinutes" + id) * 60 + PlayerPrefs.GetFloat("ArrivalSeconds" + id)))
				{
					PlayerPrefs.SetFloat("ArrivalMinutes" + id, minutesVal);
					PlayerPrefs.SetFloat("ArrivalSeconds" + id, secondsVal);
				}
			}

			// Stops game time and silences and pauses all audio once the level is over.
			LevelManager.StaticInstance.LevComptMenu.SetActive(true);
			Time.timeScale = 0;
			AudioListener.volume = 0;
			AudioListener.pause = true;
		}
	}
}
