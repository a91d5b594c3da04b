/*
 * Counts a checkpoint on trigger entry, finishes the race at the fifth, plays a sound, and then
 * removes this component so it cannot count again.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour
{
    public gameManager gm;
    public AudioSource sound;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        gm.checkpointsHit += 1;
        if(gm.checkpointsHit == 5)
        {
            gm.finishRace();
        }
        sound.Play();
        Destroy(this);
    }
}
