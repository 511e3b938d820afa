/*
 * Rewrites the label every frame from the stored "Highscore" value, which Movement updates during
 * play.
 */
using UnityEngine;
using UnityEngine.UI;


public class Highscore : MonoBehaviour
{
    public Text highscore;
    public int hs;
    public int deaths;

    void Update()
    {
        highscore.text = string.Empty + PlayerPrefs.GetInt("Highscore");
    }

}
