using UnityEngine;

public class Ground21 : MonoBehaviour
{
    public GameObject theCoin;
    // Start is called before the first frame update
    void OnEnable()
    {
        // Reactivates theCoin whenever this ground piece is enabled again.
        theCoin.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
