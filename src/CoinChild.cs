/*
 * Hides the coin when the object named "Birdy" enters its trigger. The score for the pickup is
 * added by Movement's own trigger handler.
 */
using UnityEngine;

public class CoinChild : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name == "Birdy")
        {
            gameObject.SetActive(false);
        }
    }
}
