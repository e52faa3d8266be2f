using UnityEngine;

public class FPSController : MonoBehaviour {
	
	public Animator CamAnimator;
	public Animator WeaponAnimator;
	
	public float moveSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both parameters are set every frame from held keys, so they clear as soon as the keys
		// are released.
		CamAnimator.SetBool("Running", Input.GetKey(KeyCode.W));
		WeaponAnimator.SetBool("Fire", Input.GetKey(KeyCode.Space));
		
		if(Input.GetKey(KeyCode.W)){
			transform.position += transform.forward * moveSpeed * Time.deltaTime;
		}
	
	}
}
