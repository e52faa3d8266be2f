using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class ConstForce : MonoBehaviour {
	
	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Reapplied every frame so each SmokePlume's force follows this object's current facing.
		foreach(SmokePlume plume in GetComponents<SmokePlume>())
		{
			plume.ConstantForce = transform.forward * speed;
		}
		
	}
}
