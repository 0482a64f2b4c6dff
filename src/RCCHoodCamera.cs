using UnityEngine;
using UnityEngine.UI;

public class RCCHoodCamera : MonoBehaviour {

	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {

		
	}
}
