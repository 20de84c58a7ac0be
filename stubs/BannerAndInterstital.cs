// Stand-in for BannerAndInterstital, the game's door to ads, analytics and local notifications,
// none of which is here: no ad is shown, and each call writes what was asked to the log.
using UnityEngine;

public class BannerAndInterstital : MonoBehaviour
{
    public static BannerAndInterstital Instance;

    public AudienceNetwork.NativeAd nativeAd;

    void Awake()
    {
        if (Instance) { DestroyImmediate(gameObject); return; }
        DontDestroyOnLoad(gameObject);
        Instance = this;
    }

    public void LoadAds() { Debug.Log("ads: load requested, no ad service here"); }
    public void ShowChartboost(int location) { Debug.Log("ads: interstitial " + location + " requested, none shown"); }
    public void ShowVideo() { Debug.Log("ads: reward video requested, none shown"); }
    public void SendFlurryStats(int world, int level) { Debug.Log("analytics: world " + world + " level " + level + " unlocked"); }
    public void SendNotificationToUser(int numberOfStarts) { Debug.Log("notification: scheduled after start " + numberOfStarts); }
}
