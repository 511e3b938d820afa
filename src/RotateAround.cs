using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(transform.parent.position, Vector3.forward, speed);
    }
}
