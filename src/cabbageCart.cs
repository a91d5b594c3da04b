/*
 * A trigger that, on any entry, raises the raptor's acceleration and sets the camera's Z follow
 * damping to 2.5.
 */
using UnityEngine;
using Cinemachine;

public class cabbageCart : MonoBehaviour
{
    public gameManager gm;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        gm.raptor.increaseSpeed();
        gm.raptor.cam.GetCinemachineComponent<CinemachineTransposer>().m_ZDamping = 2.5f;
    }
}
