using UnityEngine;

public class TankProjectile : MonoBehaviour
{
    public float Speed;
    public float Lifetime;

    // Use this for initialization
    void Start ()
    {
        // The projectile flies Speed units per second and is destroyed after Lifetime seconds.
        Invoke("DestroySelf", Lifetime);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
        transform.position += transform.forward*Speed*Time.deltaTime;    
    }
}
