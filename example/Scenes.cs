// The engine's part that the scene files play in Unity: the build list, and each scene's objects built
// in code with the scripts' fields wired. Objects are named after the fields that hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// EngineHost.Load calls the Install handler after destroying the old objects. The slider table is
/// emptied first because its sliders died with the old scene. Only the name Home builds the menu;
/// every other name in the build list builds the same driving scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Scene names by build index. Home is index 0, which Program.Start loads first, and LoadScene
	/// by name looks the name up here, so reordering the list changes what each build index loads.
	/// </summary>
	public static readonly string[] BuildList = { "Home", "Level1", "Summer_4_day", "Level2", "Autumn_5_day", "Play2" };

	/// <summary>The handler that each slider's On Value Changed calls when the player drags it.</summary>
	public static readonly Dictionary<Slider, Action> onValueChanged = new Dictionary<Slider, Action> ();

	public static void Install () => EngineHost.Install (BuildList, name => {
		onValueChanged.Clear ();
		if (name == "Home")
			Home ();
		else
			Driving ();
	});

	/// <summary>
	/// The object is parented before its requested state is set. The Wake that SetActive triggers
	/// does nothing while EngineHost is building, so Awake for the whole scene runs once at the end
	/// of Load, only on objects then active in the hierarchy.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj (name, parent, active).AddComponent<T> ();
	static GameObject[] Objs (string name, int count, GameObject parent = null, bool active = true) => Enumerable.Range (0, count).Select (i => Obj (name + i, parent, active)).ToArray ();
	/// <summary>
	/// Sprites exist only as names, LevelsSP0 to LevelsSP3 for example, so the show command can
	/// print which one an Image holds.
	/// </summary>
	static Sprite[] Sprites (string name, int count) => Enumerable.Range (0, count).Select (i => new Sprite { name = name + i }).ToArray ();

	static void Home ()
	{
		// Every menu panel starts inactive, so nothing on them wakes at load. Program finds
		// components on inactive objects too, so commands still reach the scripts on these panels.
		var menu = Add<MainMenu> ("MainMenu");
		menu.MainMenuObj = Obj ("MainMenuObj", active: false);
		menu.SelectionMenuObj = Obj ("SelectionMenuObj", active: false);
		menu.ModeMenuObj = Obj ("ModeMenuObj", active: false);
		menu.FreeModeMenuObj = Obj ("FreeModeMenuObj", active: false);
		menu.LevelPageObj = Obj ("LevelPageObj", active: false);
		menu.SettingMenuObj = Obj ("SettingMenuObj", active: false);
		menu.ExitMenuObj = Obj ("ExitMenuObj", active: false);
		menu.BuypromptObj = Obj ("BuypromptObj", active: false);
		menu.privacyprompt = Obj ("privacyprompt", active: false);
		menu.gdprprompt = Obj ("gdprprompt", active: false);
		menu.coinbuyprompt = Obj ("coinbuyprompt", active: false);
		menu.LoadingMenuObj = Obj ("LoadingMenuObj", active: false);
		// The loading bar is a child of the loading panel, and it is the same Image that
		// LevelSelect receives below, so both scripts fill one bar.
		menu.fillImage = Add<Image> ("fillImage", menu.LoadingMenuObj);
		menu.homeAnim = new [] { menu.MainMenuObj.AddComponent<DOTweenAnimation> () };
		menu.carSelAnim = new [] { menu.SelectionMenuObj.AddComponent<DOTweenAnimation> () };
		menu.modeSelAnim = new [] { menu.ModeMenuObj.AddComponent<DOTweenAnimation> () };
		menu.FreeModeAnim = new [] { menu.FreeModeMenuObj.AddComponent<DOTweenAnimation> () };
		menu.levelAnim = new [] { menu.LevelPageObj.AddComponent<DOTweenAnimation> () };
		menu.settingdAnim = new [] { menu.SettingMenuObj.AddComponent<DOTweenAnimation> () };
		menu.exitAnim = menu.ExitMenuObj.AddComponent<DOTweenAnimation> ();
		menu.BuypromptAnim = menu.BuypromptObj.AddComponent<DOTweenAnimation> ();
		// Each panel holds its own coin text. CarSelect later gets a second text, also named
		// TotalScore, on the selection panel. The open command takes the first object with a name,
		// so it finds the one made here.
		menu.TotalScore = Add<Text> ("TotalScore", menu.MainMenuObj);
		menu.TotalScore2 = Add<Text> ("TotalScore2", menu.SelectionMenuObj);
		menu.TotalScore3 = Add<Text> ("TotalScore3", menu.ModeMenuObj);
		menu.TotalScore4 = Add<Text> ("TotalScore4", menu.LevelPageObj);
		menu.TotalScore5 = Add<Text> ("TotalScore5", menu.FreeModeMenuObj);
		menu.wheelSteerOFF = Obj ("wheelSteerOFF", menu.SettingMenuObj);
		menu.wheelSteerON = Obj ("wheelSteerON", menu.SettingMenuObj);
		menu.ArrowSteerOFF = Obj ("ArrowSteerOFF", menu.SettingMenuObj);
		menu.ArrowSteerON = Obj ("ArrowSteerON", menu.SettingMenuObj);
		menu.AccelSteerOFF = Obj ("AccelSteerOFF", menu.SettingMenuObj);
		menu.AccelSteerON = Obj ("AccelSteerON", menu.SettingMenuObj);
		menu.musicsliderObj = Add<Slider> ("musicsliderObj", menu.SettingMenuObj);
		menu.soundsliderObj = Add<Slider> ("soundsliderObj", menu.SettingMenuObj);
		menu.musicaudiosourObj = Add<AudioSource> ("musicaudiosourObj");
		// Program's set command writes a slider's value and then calls the handler stored here, as
		// the slider's On Value Changed event would.
		onValueChanged [menu.musicsliderObj] = menu.MusicSetting;
		onValueChanged [menu.soundsliderObj] = menu.SoundSetting;

		// CarSelect sits on the inactive selection panel, so its Awake and Start wait until that
		// panel is activated.
		var cars = menu.SelectionMenuObj.AddComponent<CarSelect> ();
		cars.cars = Objs ("cars", 3, menu.SelectionMenuObj);
		cars.Values = new [] { 0, 40000, 80000 };
		cars.Buy = Obj ("Buy", menu.SelectionMenuObj);
		cars.Select = Obj ("Select", menu.SelectionMenuObj);
		cars.PrevBtn = Obj ("PrevBtn", menu.SelectionMenuObj);
		cars.NextBtn = Obj ("NextBtn", menu.SelectionMenuObj);
		cars.preanim = cars.PrevBtn.AddComponent<DOTweenAnimation> ();
		cars.nextanim = cars.NextBtn.AddComponent<DOTweenAnimation> ();
		cars.powerAnim = Objs ("powerAnim", 3, menu.SelectionMenuObj).Select (o => o.AddComponent<DOTweenAnimation> ()).ToArray ();
		cars.TotalScore = Add<Text> ("TotalScore", menu.SelectionMenuObj);
		// The price text sits inside its own Price object, which is the parent the tests expect
		// hidden for an owned car.
		cars.CarValue = Add<Text> ("CarValue", Obj ("Price", menu.SelectionMenuObj));

		var levels = menu.LevelPageObj.AddComponent<LevelSelect> ();
		levels.mainmenuSR = menu;
		levels.ArrivalLevel = Obj ("ArrivalLevel", menu.LevelPageObj);
		levels.ArrivalLevels = Objs ("ArrivalLevels", 20, levels.ArrivalLevel);
		// A tile's children: its best time, then what an unlock shows (1, 3) and hides (2).
		levels.ArrivalbestTime = levels.ArrivalLevels.Select (tile => {
			// The children are made in this order because the parent setter appends each one,
			// which fixes the child indices that the comment above names.
			tile.AddComponent<Image> ();
			var time = Add<Text> ("ArrivalbestTime", tile);
			Obj ("Play", tile, false);
			Obj ("Lock", tile);
			Obj ("Open", tile, false);
			return time;
		}).ToArray ();
		levels.LevelAnim = Objs ("LevelAnim", 2, menu.LevelPageObj).Select (o => o.AddComponent<DOTweenAnimation> ()).ToArray ();
		levels.LevelsSP = Sprites ("LevelsSP", 4);
		levels.LoadingMenuObj = menu.LoadingMenuObj;
		levels.fillImage = menu.fillImage;
	}

	static void Driving ()
	{
		// One driving scene serves every level name, with twenty spawn points, twenty level roots
		// and twenty obstacle roots.
		var level = Add<LevelManager> ("LevelManager");
		// Spawn point i lies at x = 10 i, z = 5 and is turned 18 i degrees about y, so PlayerPos3
		// is at (30, 0, 5) facing 54 degrees.
		level.PlayerPos = Objs ("PlayerPos", 20).Select ((o, i) => {
			o.transform.position = new Vector3 (10 * i, 0, 5);
			o.transform.rotation = Quaternion.Euler (0, 18 * i, 0);
			return o.transform;
		}).ToArray ();
		level.AllLevels = Objs ("AllLevels", 20);
		level.AllObstacles = Objs ("AllObstacles", 20, active: false);
		// Each of the three cars gets the controller, an AudioSource that the controller mutes
		// from the saved VSoundOFF flag, and the Collider that the finish command hands to
		// OnTriggerEnter.
		level.AllCars = Objs ("AllCars", 3).Select (car => {
			car.AddComponent<RCC_CarControllerV3> ();
			car.AddComponent<AudioSource> ();
			car.AddComponent<Collider> ();
			return car;
		}).ToArray ();
		level.LevComptMenu = Obj ("LevComptMenu", active: false);
		level.finishTXT = Enumerable.Range (0, 4).Select (i => Add<Text> ("finishTXT" + i, level.LevComptMenu)).ToArray ();
		level.twoxrewardbtn = Obj ("twoxrewardbtn", level.LevComptMenu);
		level.levFailedObj = Obj ("levFailedObj", active: false);
		level.pauseMenuObj = Obj ("pauseMenuObj", active: false);
		// The settings prompt is an inactive child of the inactive pause menu, so both must be
		// opened before its switches and sliders are active in the hierarchy.
		level.settingPromptObj = Obj ("settingPromptObj", level.pauseMenuObj, false);
		level.wheelSteerOFF = Obj ("wheelSteerOFF", level.settingPromptObj);
		level.wheelSteerON = Obj ("wheelSteerON", level.settingPromptObj);
		level.ArrowSteerOFF = Obj ("ArrowSteerOFF", level.settingPromptObj);
		level.ArrowSteerON = Obj ("ArrowSteerON", level.settingPromptObj);
		level.AccelSteerOFF = Obj ("AccelSteerOFF", level.settingPromptObj);
		level.AccelSteerON = Obj ("AccelSteerON", level.settingPromptObj);
		level.MusicON = Obj ("MusicON", level.settingPromptObj);
		level.MusicOFF = Obj ("MusicOFF", level.settingPromptObj, false);
		level.vehicleON = Obj ("vehicleON", level.settingPromptObj);
		level.vehicleOFF = Obj ("vehicleOFF", level.settingPromptObj, false);
		level.musicsliderObj = Add<Slider> ("musicsliderObj", level.settingPromptObj);
		level.soundsliderObj = Add<Slider> ("soundsliderObj", level.settingPromptObj);
		onValueChanged [level.musicsliderObj] = level.MusicSetting;
		onValueChanged [level.soundsliderObj] = level.SoundSetting;
		level.LoadingMenuObj = Obj ("LoadingMenuObj", active: false);
		level.fillImage = Add<Image> ("fillImage", level.LoadingMenuObj);
		level.fuelbarObj = Obj ("fuelbarObj");
		level.fuelbarImage = Add<Image> ("fuelbarImage", level.fuelbarObj);
		level.timerbarObj = Obj ("timerbarObj");
		level.FreetimerObj = Obj ("FreetimerObj");
		level.skipbtntxt = Add<Text> ("skipbtntxt");
		level.playerbaseimg = Add<Image> ("playerbaseimg");
		level.playerhealth = Add<Image> ("playerhealth", level.playerbaseimg.gameObject);
		level.healthImgs = Sprites ("healthImgs", 4);
		level.unityAdsObj = Add<UnityAdsExample> ("unityAdsObj");

		var finish = Add<FinishLine> ("FinishLine");
		finish.minutes = 1;
		finish._text = Add<Text> ("_text");
		Add<RCCResetScene> ("RCCResetScene");
		var zones = Add<RCC_AIBrakeZonesContainer> ("RCC_AIBrakeZonesContainer");
		// Zone i sits at x = 40 i + 20, z = 5, turned 90 i degrees, with a box of 8 by 2 by (4 + 4
		// i). So brakeZones0 is at (20, 0, 5) with size (8, 2, 4), and brakeZones1 is at (60, 0,
		// 5), turned 90 degrees, with size (8, 2, 8).
		for (int i = 0; i < 2; i++) {
			var zone = Add<RCC_AIBrakeZone> ("brakeZones" + i, zones.gameObject);
			zone.transform.position = new Vector3 (40 * i + 20, 0, 5);
			zone.transform.rotation = Quaternion.Euler (0, 90 * i, 0);
			zone.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (8, 2, 4 + 4 * i);
			zones.brakeZones.Add (zone.transform);
		}
	}
}
