// Stand-in for the ad banner service: it is not rebuilt, shows no ad, and logs that one was asked for.
using UnityEngine;

public static class ReklamScript
{
    public static void BannerGoster()
    {
        Debug.Log("ReklamScript: banner asked for (stand-in, no ad shown)");
    }
}
