/*
 * A menu object that spins at speed degrees per second, loads SampleScene on any key press, and
 * quits on Escape.
 */
using UnityEngine;

public class menuPodium : MonoBehaviour
{
    public float speed;
    void Start()
    {
        
    }

    
    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime,0);

        if(Input.anyKeyDown)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("SampleScene");
        }

        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
    }
}
