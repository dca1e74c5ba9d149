/*
 * Keeps a single persistent object that sets up the Google Mobile Ads plugin and shows an
 * interstitial as soon as one finishes loading.
 */
using UnityEngine;

public class NativeScript : MonoBehaviour
{

    /// <summary>
    /// Static, so it survives scene loads; it stays true until the first kept object's Start
    /// registers the ad listeners.
    /// </summary>
    private static bool firstObject = true;

    private void Awake()
    {
        if (firstObject == true)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            // Copies created while the flag is already false, for example when the scene is loaded
            // again, are destroyed so only the first object remains.
            Destroy(transform.gameObject);
        }
    }

    private void Start()
    {
        if (firstObject == true)
        {
            GoogleMobileAd.Init();
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_closed", OnInterstisialsClosed);

            firstObject = false;
        }
    }

    /// <summary>
    /// Only requests a load; the ad is shown by OnInterstisialsLoaded when the loaded event fires.
    /// </summary>
    public static void loadAndShowInterstitial()
    {
        GoogleMobileAd.LoadInterstitialAd();
    }

    public static void trackEvent(string name)
    {
    }

    private void OnInterstisialsLoaded()
    {
        GoogleMobileAd.ShowInterstitialAd();
    }

    private void OnInterstisialsOpen()
    {
    }

    private void OnInterstisialsClosed()
    {
    }

    public static void showToast(string title, string message)
    {
    }
}
