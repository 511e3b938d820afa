/*
 * On each enable, the cactus shows about 40% of the time. When it shows, it is mirrored by a
 * negative x scale in about 40% of those cases.
 */
using UnityEngine;

public class Cactus : MonoBehaviour
{
    public GameObject cactus;

    void OnEnable()
    {
        if(Random.Range(0, 10) > 5)
        {
            cactus.gameObject.SetActive(true);

            if(Random.Range(0, 10) > 5)
            {
                cactus.transform.localScale = new Vector3(-1,1,1);
            }
            else
            {
                cactus.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            cactus.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
