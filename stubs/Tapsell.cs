// Stand-in for the Tapsell ad SDK (not the SDK): an ad service that can't be reached here. Every
// request is filled at once with an ad of that zone, every shown video finishes completed and
// rewarded, and a native banner comes with a placeholder title, description and call to action
// and blank images.
using System;
using UnityEngine;

namespace TapsellSDK
{
    public class TapsellAd
    {
        public string adId;
        public string zoneId;
    }

    public class TapsellAdFinishedResult
    {
        public string adId;
        public string zoneId;
        public bool completed;
        public bool rewarded;
    }

    public class TapsellError
    {
        public string zoneId;
        public string error;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_LOCKED_PORTRAIT = 1;
        public const int ROTATION_LOCKED_LANDSCAPE = 2;
        public bool backDisabled;
        public bool immersiveMode;
        public int rotationMode;
        public bool showDialog;
    }

    public class TapsellNativeBannerAd
    {
        readonly string title, description, callToAction;
        readonly Texture2D landscape = new Texture2D(), portrait = new Texture2D();

        public TapsellNativeBannerAd(string zoneId)
        {
            title = "Ad title (" + zoneId + ")";
            description = "Ad description";
            callToAction = "Install";
        }

        public string getTitle() => title;
        public string getDescription() => description;
        public string getCallToAction() => callToAction;
        public Texture2D getLandscapeBannerImage() => landscape;
        public Texture2D getPortraitBannerImage() => portrait;
    }

    public static class Tapsell
    {
        static Action<TapsellAdFinishedResult> rewardListener;
        static int ads;

        public static void initialize(string appKey) => Debug.Log("Tapsell stand-in initialized");
        public static string getVersion() => "stand-in";
        /// <summary>
        /// Ignores the flag, where the real SDK switches its debug logging.
        /// </summary>
        public static void setDebugMode(bool debug) { }
        public static void setPermissionHandlerConfig(int config) { }
        public static void setRewardListener(Action<TapsellAdFinishedResult> listener) => rewardListener = listener;

        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring)
        {
            Debug.Log("Tapsell stand-in: ad request for " + zoneId);
            onAdAvailable(new TapsellAd { adId = "ad" + ++ads, zoneId = zoneId });
        }

        public static void showAd(TapsellAd ad, TapsellShowOptions options)
        {
            Debug.Log("Tapsell stand-in: video " + ad.adId + " shown to the end");
            rewardListener?.Invoke(new TapsellAdFinishedResult { adId = ad.adId, zoneId = ad.zoneId, completed = true, rewarded = true });
        }

        public static void requestNativeBannerAd(MonoBehaviour caller, string zoneId, Action<TapsellNativeBannerAd> onRequestFilled,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork) =>
            onRequestFilled(new TapsellNativeBannerAd(zoneId));
    }
}
