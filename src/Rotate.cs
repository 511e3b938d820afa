using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float y;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up, y);
    }
}
