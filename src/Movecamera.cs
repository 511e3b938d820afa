/*
 * Scrolls the camera right while the game is running and the player is alive. The rate depends on
 * whether Movement is in rocket mode. The camera's z is always forced back to -14.
 */
using UnityEngine;

public class Movecamera : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    void LateUpdate()
    {
        // In rocket mode, the camera moves at speed × 5, the same rate Movement uses for the
        // rocket, so the player stays in frame.
        if (player.GetComponent<Movement>().gameStart && player.GetComponent<Movement>().alive && player.GetComponent<Movement>().boom)
        {
            transform.Translate(Vector3.right * Time.deltaTime * player.GetComponent<Movement>().speed * 5);
        }
        

    }

    // Update is called once per frame
    void Update()
    {
        // Outside rocket mode, the camera creeps right at 1 unit per second, independent of the
        // player's speed.
        if (player.GetComponent<Movement>().gameStart && player.GetComponent<Movement>().alive && !player.GetComponent<Movement>().boom)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 1);
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, -14);
    }
}
