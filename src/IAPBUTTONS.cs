using UnityEngine;

public class IAPBUTTONS : MonoBehaviour
{
   public void Disable()
    {
        Purchaser.Instance.NOADS();
    }
}
