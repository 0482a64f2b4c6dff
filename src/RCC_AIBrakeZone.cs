/*
 * Holds a brake zone's target speed, which defaults to 50.
 */
using UnityEngine;
using BoneCracker;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

    public float targetSpeed = 50f;

}
