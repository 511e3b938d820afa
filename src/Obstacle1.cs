using UnityEngine;

public class Obstacle1 : MonoBehaviour
{
  
    void OnEnable()
    {
        // Rolls a height between -0.5 and 0.5 each time the obstacle is reused.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, Random.Range(-0.5f, 0.5f), gameObject.transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
