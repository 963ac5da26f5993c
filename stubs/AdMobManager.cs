// Stand-in for the ad service: no ads are fetched or shown here, it only prints what would be.
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
    bool interstitialLoaded;

    public void RequestInterstitial()
    {
        interstitialLoaded = true;
        Debug.Log("Ad: interstitial loaded");
    }

    public void GameOver()
    {
        Debug.Log(interstitialLoaded ? "Ad: interstitial shown" : "Ad: no interstitial loaded");
        interstitialLoaded = false;
    }
}
