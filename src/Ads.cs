/*
 * Each time this object is enabled, it counts up toward showing an ad. Counters are kept in
 * PlayerPrefs, so they carry over between scenes and sessions. Nothing happens once "ADS" reaches
 * 69, and IAP.ProcessPurchase sets it to 70.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    public int kappa;
    public int adshown;

    void OnEnable()
    {
        adshown = PlayerPrefs.GetInt("Adsshown");

        // Initialize the Ads service:
        Advertisement.Initialize("YOUR_GAME_ID");

        if(PlayerPrefs.GetInt("ADS") < 69)
        {
            kappa = PlayerPrefs.GetInt("Adstime");
            kappa++;

            // The threshold is rolled separately in each condition, as 4, 5 or 6. For example, if
            // the stored "Adstime" is 3, kappa becomes 4, and a normal video plays only if the
            // roll is 4. After three normal videos, the next qualifying show is a rewarded video,
            // which sets the shown count back to 0.
            if(kappa >= Random.Range(4, 7) && adshown < 3 && Advertisement.IsReady("video"))
            {
                Advertisement.Show();
                adshown++;
                PlayerPrefs.SetInt("Adsshown", adshown);
                PlayerPrefs.SetInt("Adstime", 0);
            }
            else if(kappa >= Random.Range(4, 7) && adshown > 2 && Advertisement.IsReady("rewardedVideo"))
            {
                Advertisement.Show("rewardedVideo");
                PlayerPrefs.SetInt("Adsshown", 0);
                PlayerPrefs.SetInt("Adstime", 0);
            }
            else
            {
                PlayerPrefs.SetInt("Adstime", kappa);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
