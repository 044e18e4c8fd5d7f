// Stand-in for the ad service: not rebuilt. Each call prints which ad was asked for and shows
// nothing.
using UnityEngine;

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void ShowBanner() => Debug.Log("ad ShowBanner");
    public void ShowRectangle() => Debug.Log("ad ShowRectangle");
    public void HideBanner() => Debug.Log("ad HideBanner");
    public void HideRectangle() => Debug.Log("ad HideRectangle");
    public void LoadShowInterstitial() => Debug.Log("ad LoadShowInterstitial");
    public void ShowPelvaFenUnityADS() => Debug.Log("ad ShowPelvaFenUnityADS");
    public void ShowUnityPelvaFenADS() => Debug.Log("ad ShowUnityPelvaFenADS");
}
