/*
 * Pressing A shifts the object by TranslateDistance along transform.right and D shifts it the
 * opposite way, in world space. When trail translation is enabled, every TrailRenderer_Base
 * beneath the object is shifted by the same vector.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TankTranslator : MonoBehaviour {

	public float TranslateDistance;
	public bool TrailTranslationEnabled;
	
	void Update () {

		Vector3 _translateVector = Vector3.zero;
		
		if(Input.GetKeyDown(KeyCode.A)){
			
			_translateVector = transform.right * TranslateDistance;
			
		}else if(Input.GetKeyDown(KeyCode.D)){

			_translateVector = -transform.right * TranslateDistance;
			
		}
		
		// A zero vector means neither key went down this frame; if both did, A wins.
		if(_translateVector != Vector3.zero)
		{
			transform.Translate(_translateVector, Space.World);	
			
			if(TrailTranslationEnabled)
			{
				foreach(Component _component in GetComponentsInChildren(typeof(TrailRenderer_Base)))
				{
					TrailRenderer_Base _trail = _component as TrailRenderer_Base;
					_trail.Translate(_translateVector);
				}		
			}
		}
	}
}
