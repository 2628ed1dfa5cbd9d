// Stand-in for the game's ad service: each call logs the ad it would show; no ad is shown.
using UnityEngine;

public class MoneyAD : MonoBehaviour
{
    public void BannerAD() => Debug.Log("MoneyAD: banner ad");
    public void NativeShowAD() => Debug.Log("MoneyAD: native ad shown");
    public void NativeCloseAD() => Debug.Log("MoneyAD: native ad closed");
    public void InsertAD() => Debug.Log("MoneyAD: interstitial ad");
}
