// Stand-in for the ad service's caller script, which is not rebuilt here: it records that the banner
// is hidden.
using UnityEngine;

public class AdsCallerManager : MonoBehaviour
{
    public int bannerHidden;

    public void HideBanner() { bannerHidden++; }
}
