// Stand-in for the car controller asset (not available here): the car's controller applies the saved
// vehicle-sound flag to the car's own AudioSource. No driving physics.
using UnityEngine;

namespace BoneCracker
{
	// The asset's namespace, which `using BoneCracker;` needs to hold a type.
	static class Package
	{
	}
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	/// <summary>VSoundOFF 1 means vehicle sound off.</summary>
	public void SoundSettingMenu ()
	{
		GetComponent<AudioSource> ().mute = PlayerPrefs.GetInt ("VSoundOFF") == 1;
	}
}
