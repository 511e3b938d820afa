/*
 * On each enable, resets a1 to height a2 and starts its Moveupdown1 oscillation.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class OnEnableG16 : MonoBehaviour
{
    public GameObject a1;
    public float a2;
    void OnEnable()
    {
        a1.transform.position = new Vector3(a1.gameObject.transform.position.x, a2, transform.position.z);
        // The coroutine is started on a1's component, so it runs on that object. Direction is then
        // set to 1, so the first swing goes up.
        a1.GetComponent<Moveupdown1>().StartCoroutine(a1.GetComponent<Moveupdown1>().Change ());
        a1.GetComponent<Moveupdown1>().direction = 1f;



        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
