/*
 * Wraps the Tapsell ad SDK for the whole game. Start keeps this object across scenes, initializes
 * the SDK once per run through a static flag, installs a reward listener and, if no ad is ready,
 * requests a cached one after five seconds. requestAd stores an ad in the static ad and available
 * fields, and shows it at once when it was requested uncached. Callers set one of the static
 * isVideo flags before showing a video, and the listener grants that reward when the video
 * completes. A native banner request hands its texts and image to mapManager.
 */
using System;
using UnityEngine;
using TapsellSDK;

using UnityEngine.UI;
using Spine.Unity;

public class myTapsell : MonoBehaviour
{
    public static bool tapsellInited = false;

    /// <summary>
    /// available and ad are shared across instances and scenes; ShowAd consumes them and expiry
    /// clears them.
    /// </summary>
    public static bool available;
    public static bool isVideoForCoin;
    public static bool isVideoUnlockGhar;
    public static bool isVideoUnlockChah;
    public static bool isVideoForSpin;
    public static bool isVideoForUnlockGame;
    public static TapsellAd ad;

    public static TapsellNativeBannerAd nativeAd;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        if (!tapsellInited)
        {
            Tapsell.initialize("YOUR_TAPSELL_APP_KEY");
            Debug.Log("Tapsell Version: " + Tapsell.getVersion());
            tapsellInited = true;
        }

        Tapsell.setDebugMode(false);
        Tapsell.setPermissionHandlerConfig(1);
        Tapsell.setRewardListener(
                delegate (TapsellSDK.TapsellAdFinishedResult result)
                {
                    Debug.Log("onFinished, " +
                        "adId:" + result.adId + ", " +
                        "zoneId:" + result.zoneId + ", " +
                        "completed:" + result.completed + ", " +
                        "rewarded:" + result.rewarded);

                    // Nothing is granted unless the video was watched to the end, and the flags of
                    // an uncompleted video stay set.
                    if (result.completed)
                    {
                        if (isVideoForCoin)
                        {
                            isVideoForCoin = false;
                            // Adds 50 coins, refreshes CoinText and plays the score animation on
                            // the coins object, which must exist in the current scene.
                            PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") + 50));
                            GameObject.Find("CoinText").GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("coins");

                            GameObject.Find("coins").GetComponent<Spine.Unity.SkeletonGraphic>().enabled=true;
                            GameObject.Find("coins").GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "score", false); ;
                            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coin", 50, "reward", "videoAd");
                        }

                        if (isVideoUnlockGhar)
                        {
                            // These rewards go by SendMessage to an object named manager, so the
                            // active scene needs one to receive them.
                            GameObject.Find("manager").SendMessage("UnlockGhar");
                            isVideoUnlockGhar = false;
                        }

                        if (isVideoUnlockChah)
                        {
                            GameObject.Find("manager").SendMessage("UnlockChah");
                            isVideoUnlockChah = false;
                        }

                        if (isVideoForSpin)
                        {
                            GameObject.Find("manager").SendMessage("RespinWithVideo");
                            isVideoForSpin = false;
                        }

                        if (isVideoForUnlockGame)
                        {
                            // This flag is cleared only when the video finished in the ghasr
                            // scene; elsewhere it stays set for a later completed video.
                            if (Application.loadedLevelName == "ghasr")
                            {
                                isVideoForUnlockGame = false;
                                FindObjectOfType<ghasrManager>().UnlockGameWithVideo();
                            }
                        }

                        // After any completed video, the controller's two input flags are cleared,
                        // so a SidescrollControl2 must exist in the scene.
                        FindObjectOfType<SidescrollControl2>().isL=false;
                        FindObjectOfType<SidescrollControl2>().isR = false;

                    }
                });

        // The five-second delay runs only when no ad is already stored from an earlier scene.
        if (!available)
        {
            Invoke("requestCachedAd",5);
        }

    }

    void requestCachedAd()
    {
        // A cached request only stores the ad; ShowAd shows it later.
        requestAd("YOUR_TAPSELL_REWARDED_ZONE_ID", true);
    }

    void requestNotCachedAd()
    {
        requestAd("YOUR_TAPSELL_REWARDED_ZONE_ID", false);
    }

    /// <summary>
    /// Requests an uncached ad for the given zone, so it is shown as soon as it becomes available.
    /// </summary>
    public void ShowVideo(string zone)
    {
        requestAd(zone,false);
    }

    void requestAd(string zone, bool cached)
    {
        Tapsell.requestAd(zone, cached,
                delegate (TapsellSDK.TapsellAd result)
                {
                    Debug.Log("Action: onAdAvailable");
                    available = true;
                    ad = result;

                    // Uncached requests show the ad immediately, which also clears available
                    // inside ShowAd.
                    if (!cached)
                    {
                        ShowAd();
                    }

                },
                delegate (string zoneId)
                {
                    Debug.Log("No Ad Available");
                },
                delegate (TapsellSDK.TapsellError error)
                {
                    Debug.Log(error.error);
                },
                delegate (string zoneId)
                {
                    Debug.Log("No Network: " + zoneId);
                },
                delegate (TapsellSDK.TapsellAd result)
                {
                    Debug.Log("Expiring");
                    available = false;
                    ad = null;
                    // An expired ad is replaced with a cached request, which waits to be shown.
                    requestAd(result.zoneId,true);
                });
    }

    public void ShowAd()
    {
        if (available)
        {
            // available is cleared before showing, so a second ShowAd call requests a new uncached
            // ad instead of reusing this one.
            available = false;

            TapsellShowOptions showOptions = new TapsellShowOptions();
            showOptions.backDisabled = false;
            showOptions.immersiveMode = false;
            showOptions.rotationMode = TapsellSDK.TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
            showOptions.showDialog = true;

            Tapsell.showAd(ad, showOptions);
        }
        else
        {
            // With nothing stored, an uncached request is made and the ad is shown once it
            // arrives.
            requestNotCachedAd();
        }
    }




    public void RequestNativeBannerAd()
    {
        Debug.Log("RequestNativeBannerAd");
        TapsellSDK.Tapsell.requestNativeBannerAd(this, "YOUR_TAPSELL_NATIVE_BANNER_ZONE_ID",
                delegate (TapsellSDK.TapsellNativeBannerAd result)
                {
                    Debug.Log("Action: onNativeRequestFilled");
                    myTapsell.nativeAd = result;

                    Debug.Log("NativeBanner title: " + myTapsell.nativeAd.getTitle());
                    Debug.Log("NativeBanner Description: " + myTapsell.nativeAd.getDescription());
                    Debug.Log("NativeBanner CallToAction: " + myTapsell.nativeAd.getCallToAction());

                    // The landscape image is used when present, otherwise the portrait one.
                    if (myTapsell.nativeAd.getLandscapeBannerImage())
                    {
                        FindObjectOfType<mapManager>().ShowNativeAdd(myTapsell.nativeAd.getTitle(), myTapsell.nativeAd.getDescription(), myTapsell.nativeAd.getCallToAction(), myTapsell.nativeAd.getLandscapeBannerImage());

                    }
                    else
                    {
                        FindObjectOfType<mapManager>().ShowNativeAdd(myTapsell.nativeAd.getTitle(), myTapsell.nativeAd.getDescription(), myTapsell.nativeAd.getCallToAction(), myTapsell.nativeAd.getPortraitBannerImage());

                    }
                },
                delegate (string zoneId)
                {
                    Debug.Log("No Ad Available");
                },
                delegate (TapsellSDK.TapsellError error)
                {
                    Debug.Log(error.error);
                },
                delegate (string zoneId)
                {
                    Debug.Log("No Network: " + zoneId);
                });
    }
}
