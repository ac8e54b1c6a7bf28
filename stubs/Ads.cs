// Stand-ins for the Unity Ads and Google Mobile Ads SDKs: no ad is fetched or shown; each call
// prints what it does. Unity Ads is ready once initialized and reports every view as finished. A
// banner loads at once; a rewarded video loads at once and, shown, opens, completes and closes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool Initialized;

        public static void Initialize(string _GameId, bool _TestMode)
        {
            Initialized = true;
            Console.WriteLine("Advertisement: initialized " + _GameId);
        }

        /// <summary>
        /// The placement is ignored: every placement is ready once Initialize has run, where the
        /// real SDK reports readiness per placement.
        /// </summary>
        public static bool IsReady(string _Placement) => Initialized;

        public static void Show(string _Placement, ShowOptions _Options)
        {
            Console.WriteLine("Advertisement: shows " + _Placement);
            // The callback runs at once, inside Show, where the real SDK calls it only after the
            // ad closes.
            _Options.resultCallback(Initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string _AppId) => Console.WriteLine("MobileAds: initialized " + _AppId);
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string _Id) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed;
        readonly string Id;

        public BannerView(string _Id, AdSize _Size, AdPosition _Position)
        {
            Id = _Id;
            Say("made at the " + _Position);
        }

        void Say(string _What) => Console.WriteLine("BannerView " + Id + ": " + _What);

        public void LoadAd(AdRequest _Request)
        {
            Say("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => Say("shown");

        public void Hide() => Say("hidden");

        public void Destroy() => Say("destroyed");
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdCompleted, OnAdFailedToLoad, OnAdClosed;
        bool Loaded;

        public void LoadAd(AdRequest _Request, string _AdUnitId)
        {
            Loaded = true;
            Console.WriteLine("RewardBasedVideoAd: loaded " + _AdUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => Loaded;

        /// <summary>
        /// Opening, completed and closed are raised one after another within this call, where the
        /// real SDK raises them as the user watches.
        /// </summary>
        public void Show()
        {
            if (!Loaded)
            {
                Console.WriteLine("RewardBasedVideoAd: none loaded");
                return;
            }
            Loaded = false;
            Console.WriteLine("RewardBasedVideoAd: shows the video to its end");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdCompleted?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
