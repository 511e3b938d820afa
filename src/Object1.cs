/*
 * Places the object at a random point above and near the player. It gives it a fall speed, which
 * Object2 reads, and a random spin direction. It does this again whenever it touches the object
 * named "Reposition".
 */
using UnityEngine;

public class Object1 : MonoBehaviour
{
    public float speed;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        Reposition();
    }

    void Reposition()
    {
        // x is picked from 1.5 units behind to 4.5 units ahead of the player, and y from 3.5 to 5.
        transform.position = new Vector3(Random.Range(player.transform.position.x - 1.5f, player.transform.position.x + 4.5f),
                                                      Random.Range(3.5f, 5f), 
                                                      transform.position.z);

        speed = Random.Range(1f, 3.5f);

        // The spin is -10 about 60% of the time and 10 about 40% of the time, since only rolls 6
        // to 9 pass.
        if(Random.Range(0, 10) > 5)
        {
            gameObject.GetComponent<Rotate>().y = 10f;
        }
        else
        {
            gameObject.GetComponent<Rotate>().y = -10f;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Reposition")
        {
            Reposition();
        }

    }
}
