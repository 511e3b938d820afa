/*
 * On each enable, picks a random spin direction for the child's RotateAround component.
 */
using UnityEngine;

public class LeftAndRightRandom : MonoBehaviour
{
    public GameObject child;
    void OnEnable()
    {
        // The roll gives 6 to 9 out of 0 to 9, so speed is -1 about 40% of the time and 1
        // otherwise.
        if (Random.Range(0, 10) > 5)
        {
            child.GetComponent<RotateAround>().speed = -1;
        }
        else
        {
            child.GetComponent<RotateAround>().speed = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
            
    }
}
