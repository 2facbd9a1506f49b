// Stand-in for the Google Mobile Ads script: no ad network here, an interstitial is only logged.
public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour
{
    public void ShowInterstitial() { print("[ads] interstitial shown"); }
}
