/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing at runtime.
 */
using UnityEngine;

public class RaptorWeapons : MonoBehaviour
{
    
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
