/*
 * A trigger that gives each entering object's Rigidbody an impulse of force along this object's
 * negative X axis.
 */
using UnityEngine;

public class booster : MonoBehaviour
{
    public float force = 80;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        print(other.name);
        other.GetComponent<Rigidbody>().AddForce(-transform.right * force, ForceMode.Impulse);
    }

    private void OnTriggerExit(Collider other)
    {
        
    }
}
