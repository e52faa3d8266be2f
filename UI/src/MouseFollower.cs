/*
 * While the left mouse button is held, every listed trail emits and the object follows the cursor.
 * Once the button is released, emission stops for all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;

public class MouseFollower : MonoBehaviour {
	
	public List<TrailRenderer_Base> Trails;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButton(0))
		{
			Trails.ForEach(a =>{
				a.Emit = true;
			});
			
			// The point is placed just beyond the main camera's near clip plane at the cursor's
			// screen position.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane + 0.01f));
			return;
		}
		Trails.ForEach(a =>{
				a.Emit = false;
			});
	}
}
