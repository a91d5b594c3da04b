/*
 * Holds race state shared with the checkpoint and cabbageCart scripts. Each frame it shows the
 * checkpoint count out of 5 and the elapsed level time, and the timer freezes once finishRace
 * runs. The application then quits five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{
    
    public RaptorController raptor;
    public Text timer;
    public Text checkpoint;
    public Text finished;
    public bool isFinished = false;
    public int checkpointsHit = 0;
    void Start()
    {
        
    }

    void Update()
    {
        checkpoint.text = checkpointsHit.ToString() + " / 5";
        if(isFinished != true)
        {
            timer.text = Time.timeSinceLevelLoad.ToString();
        }
    }

    public void collectCabbages()
    {
        raptor.increaseSpeed();
    }

    public void finishRace()
    {
        isFinished = true;
        finished.text = "FINISHED!";
        // The coroutine is started by name, so closeApp must keep this exact name.
        StartCoroutine("closeApp");
    }

    public IEnumerator closeApp()
    {
        yield return new WaitForSeconds(5);
        print("COMPLETE");
        Application.Quit();
    }
}
