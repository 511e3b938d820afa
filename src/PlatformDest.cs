using UnityEngine;

public class PlatformDest : MonoBehaviour
{
    public GameObject platformdest;

    public bool doesthisspawn;

    // Start is called before the first frame update
    void Start()
    {
        platformdest = GameObject.Find("Platformdest");
    }

    // Update is called once per frame
    void Update()
    {
        // Deactivating the platform behind the Platformdest marker hands it back to its Pooler as
        // free.
        if (transform.position.x < platformdest.transform.position.x)
        {
            gameObject.SetActive(false);
        }
  
    }
}
