/*
 * Each time the tower is enabled, it drops to height 0, switches on all four parts, then hides one
 * of two pairs at random: a and d about 40% of the time, otherwise b and c.
 */
using UnityEngine;

public class ActivTower : MonoBehaviour
{
    public GameObject a;
    public GameObject b;
    public GameObject c;
    public GameObject d;
    // Start is called before the first frame update
    void OnEnable()
    {
        gameObject.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        // Every part is reactivated first because a reused tower may still have a pair hidden from
        // its previous enable.
        ActivAll();

        if ( Random.Range (0, 10) > 5)
        {
            a.SetActive(false);
            d.SetActive(false);
        }
        else
        {
            c.SetActive(false);
            b.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ActivAll()
    {
        a.SetActive(true);
        b.SetActive(true);
        c.SetActive(true);
        d.SetActive(true);
    }
}
