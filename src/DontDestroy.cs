/*
 * Keeps the music source alive across scene loads and fades its volume. It lowers the volume while
 * the "ZombieFight" scene is active and raises it back toward 0.6 everywhere else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroy : MonoBehaviour
{
    public AudioSource thisthing;
    public string sceneName;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        sceneName = SceneManager.GetActiveScene().name;
        StartCoroutine(Volume());
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The scene name is re-read here because this object survives scene loads, and Volume only
        // checks this field.
        sceneName = SceneManager.GetActiveScene().name;

    }

    IEnumerator Volume()
    {
        yield return new WaitForSeconds(0.2f);
        while(true)
        {
            // In "ZombieFight", the volume drops 0.04 every 0.2 s. Elsewhere it rises 0.04 every
            // 0.3 s, but only while it is below 0.6.
            if(sceneName == "ZombieFight")
            {
                thisthing.volume -= 0.04f;
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                if(thisthing.volume < 0.6f)
                {
                    thisthing.volume += 0.04f;
                }
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
}
