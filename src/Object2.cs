using UnityEngine;

public class Object2 : MonoBehaviour
{
    private float speed;
    public GameObject child;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (player.gameObject.GetComponent<Movement>().gameStart)
        {
            // Reads the child's speed every frame, so it follows each new roll when the child
            // respawns.
            speed = child.gameObject.GetComponent<Object1>().speed;
            transform.Translate(Vector3.down * Time.deltaTime * speed);
        }
    }
}
