/*
 * Moves the object vertically every frame. Its direction is flipped by Change, a coroutine that
 * OnEnableG16 starts from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Moveupdown1 : MonoBehaviour
{
    public float direction;
    public float speed;
    public float time;

    void OnEnable()
    {
        
    }

    public void Update()
    {
        transform.Translate(Vector3.up * direction * Time.deltaTime * speed);
    }

    public IEnumerator Change()
    {
        while (true)
        {
            yield return new WaitForSeconds(time);
            // The direction reverses every `time` seconds, so the object swings up and down about
            // its start height.
            direction *= -1;
        }
    }
}
