using UnityEngine;

public class AlwaysForward : MonoBehaviour {
	
	public float Speed;
	public float yRotation;
	
	// Update is called once per frame
	void Update () {
		
		// Moves Speed units and turns yRotation degrees per frame, so motion scales with frame
		// rate.
		transform.position += transform.forward * Speed;
		transform.Rotate (Vector3.up, yRotation);
		
	}
}
