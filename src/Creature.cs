using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Creature : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Jumpyjump());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Jumpyjump()
    {
        while(true)
        {
            // Range(3, 3) always yields 3, so the jump repeats every three seconds.
            yield return new WaitForSeconds(Random.Range(3,3));
            // Pushes along local up with a force of 200..299.
            GetComponent<Rigidbody2D>().AddForce( (transform.up * Random.Range(200,300) ));
        }
    }
}
