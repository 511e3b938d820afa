/*
 * A button handler that starts the no-ads purchase. It depends on IAP.Awake having already set
 * IAP.Instance.
 */
using UnityEngine;

public class IAPBUTTONS : MonoBehaviour
{
   public void Disable()
    {
        IAP.Instance.BuyNonConsumable();
    }
}
