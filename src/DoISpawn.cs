/*
 * Works as a countdown with Movement.whendoIspawn to decide whether thegen is active when this
 * object is enabled.
 */
using UnityEngine;

public class DoISpawn : MonoBehaviour
{
    public GameObject thegen;
    public GameObject player;
    
    void OnEnable()
    {
        player = GameObject.Find("Birdy");

        if(player.GetComponent<Movement>().whendoIspawn == 0)
        {
            thegen.gameObject.SetActive(true);
        }

        // When the counter is 0, the generator turns on and the counter is reset to 2, 3 or 4.
        // Each later enable turns it off and counts down. For example, a reset to 3 gives three
        // enables off, then one on.
        if (player.GetComponent<Movement>().whendoIspawn > 0)
            {
                player.GetComponent<Movement>().whendoIspawn--;
                thegen.gameObject.SetActive(false);
            }
            else
            {
                player.GetComponent<Movement>().whendoIspawn = Random.Range(2, 5);
            }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
