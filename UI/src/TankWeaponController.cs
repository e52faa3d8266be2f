/*
 * Space fires a projectile at Nozzle's position and rotation and plays this object's Animation,
 * but only while that animation isn't already playing.
 */
using UnityEngine;

public class TankWeaponController : MonoBehaviour {
	
	public TankProjectile ProjectilePrefab;
	public Transform Nozzle;
	
	private Animation _animation;
	
	void Awake()
	{
		_animation = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		 
		if(!_animation.isPlaying && Input.GetKeyDown(KeyCode.Space))
		{
			_animation.Play();
			Instantiate(ProjectilePrefab, Nozzle.position, Nozzle.rotation);
		}
	}
}
