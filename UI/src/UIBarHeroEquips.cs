/*
 * A MonoBehaviour component whose Start and Update methods contain no code.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIBarHeroEquips : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {
		
	}
}
