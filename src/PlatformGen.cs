/*
 * Lays out an endless row of platforms to the right. Whenever the generator falls behind genpoint,
 * it jumps ahead by one platform width and places a pooled platform there. Platforms are drawn
 * from the Pooler array, chosen at random.
 */
using UnityEngine;

public class PlatformGen : MonoBehaviour
{
    public GameObject platform1;
    public GameObject fish;

    public float min;
    public float max;
   
    public GameObject player;

    public Transform genpoint;
    private float distance;

    public bool kappa;

    private int rand;

    public float doispawn;

    private float[] platformWidths;

    private int platformSelector;

    public Pooler[] thePooler;


    // Start is called before the first frame update
    void Start()
    {
        doispawn = 10;
        // Platform widths come from each pool's prototype BoxCollider2D. This assumes every pooled
        // object has one and that thePooler holds at least one entry.
        platformWidths = new float[thePooler.Length];

        for (int i = 0; i < thePooler.Length; i++)
        {
            platformWidths[i] = thePooler[i].pooledObject.GetComponent<BoxCollider2D>().size.x;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < genpoint.position.x)
        {
            if (doispawn == 0)
            {
                // doispawn counts down by one per platform placed. When it reaches 0, it is reset
                // to 10 or 11.
                doispawn = Random.Range(10, 12);
            }
            else if(doispawn > 0)
            {
                doispawn--;
            }

            platformSelector = Random.Range(0, thePooler.Length);

            if (!kappa)
            {
                // The step is the chosen width plus a random gap. For example, width 4 with min 1
                // and max 2 moves x from 10 to somewhere between 15 and 16. Height is rerolled
                // between -0.4 and 0.6.
                transform.position = new Vector3(transform.position.x + platformWidths[platformSelector] + Random.Range(min, max), Random.Range(-0.4f, 0.6f), -10);
            }
            else
            {
                // With kappa set, platforms are laid end to end with no gap, at a constant height.
                transform.position = new Vector3(transform.position.x + platformWidths[platformSelector], transform.position.y, -10);
            }

             // The generator moves first and the platform is then placed at its new position.
             GameObject newplatform = thePooler[platformSelector].GetPooledObject();

             newplatform.transform.position = transform.position;
             newplatform.transform.rotation = transform.rotation;


            // During rocket mode the platform is positioned but left inactive. That leaves a gap,
            // and the pool hands the same object out again next time.
            if(player.GetComponent<Movement>().boom == false)
            {
                newplatform.SetActive(true);
            }
        }
    }
}
