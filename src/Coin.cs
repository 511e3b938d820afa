/*
 * On each enable, exactly one of the coin or the rocket is shown, chosen by comparing an integer
 * roll from 0 to 16 with kappa.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public GameObject coin;
    public GameObject rocket;
    public float x1;
    public float x2;
    public float kappa;

    void OnEnable()
    {
        coin.SetActive(false);
        rocket.SetActive(false);

        // For example, with kappa at 12, the rolls 13 to 16 pick the coin (4 out of 17), and every
        // other roll picks the rocket.
        if(Random.Range(0, 17) > kappa)
        {
            coin.SetActive(true);
            coin.transform.position = new Vector3(coin.transform.position.x, Random.Range(x1, x2), coin.transform.position.z);
        }
        else
        {
            rocket.SetActive(true);
        }
    }
}
