/*
 * Keeps a list of brake zone transforms and draws each zone's box collider as a translucent red
 * cube in the editor scene view.
 */
using UnityEngine;
using BoneCracker;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    public List<Transform> brakeZones = new List<Transform>();

    void OnDrawGizmos(){

        for (int i = 0; i < brakeZones.Count; i++) {
            
            // The gizmo matrix uses the zone's transform, so the cube follows its position,
            // rotation and scale; the size comes from the zone's BoxCollider.
            Gizmos.matrix = brakeZones [i].localToWorldMatrix;
            Gizmos.color = new Color(1f, 0, 0, 0.25f);
            Vector3 size = brakeZones [i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, size);
            
        }

    }

}
