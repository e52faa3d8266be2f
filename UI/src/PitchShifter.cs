/*
 * Gives src a random pitch between pitchRange's Min and Max once, in Start.
 */
using UnityEngine;
using PigeonCoopToolkit.Utillities;

public class PitchShifter : MonoBehaviour {
	
	public Range pitchRange;
	
	public AudioSource src;
	
	// Use this for initialization
	void Start () {
		
		src.pitch = Random.Range(pitchRange.Min, pitchRange.Max);
	
	}
}
