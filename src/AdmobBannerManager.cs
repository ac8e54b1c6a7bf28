/*
 * Manages one bottom AdMob banner on top of the shared ad base class. Start calls Init, which lets
 * the base pick the platform ad ID. It then creates the banner once, attaches its event handlers
 * and requests an ad, using test devices when IsTest is set. The banner is hidden until
 * ShowBannerAd is called. When the removal flag in PlayerPrefs is set, the banner is never
 * created, so the field stays null and show, hide and destroy do nothing. ShowRewardedAd stores
 * one caller action in the base event, and closing the banner runs it through GetRewarded.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdmobBannerManager : Banner_AdClass
{
    /// <summary>
    /// Null until LoadBannerAd creates it, and null again after DestroyBanner; every other method
    /// checks for null before using it.
    /// </summary>
    private BannerView Bottom_AdmobBanner_ad;

    public void Start()
    {
        Init();

    }

    public override void Init()
    {
        // base.Init must run first because it sets AdsId, which the BannerView constructor below
        // reads.
        base.Init();
        print("初始化");
        LoadBannerAd();
    }

    public void LoadBannerAd()
    {
        // Any positive value counts as removed; 0 or a missing key (GetInt returns 0) lets the
        // banner load.
        if (PlayerPrefs.GetInt("Remove_Ads") > 0)
        {
            return;
        }



        // Because of this check, repeated calls reuse the existing banner instead of creating and
        // loading a second one.
        if (Bottom_AdmobBanner_ad == null)
        {
            Bottom_AdmobBanner_ad = new BannerView(AdsId, AdSize.SmartBanner, AdPosition.Bottom);
            // Handlers are attached right after construction and before LoadAd, so the load result
            // events reach them.
            AddEvent();
            // Create an empty ad request.

            AdRequest request;
            if (IsTest)
            {
                request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")             // My test device.
                .AddTestDevice("YOUR_TEST_DEVICE_ID") //4.2吋
                .Build();
            }

            else
            {
                request = new AdRequest.Builder()
                  .Build();
            }

            Bottom_AdmobBanner_ad.LoadAd(request);


        }

        // Runs on every path past the removal check, so a freshly requested banner stays hidden
        // until ShowBannerAd.
        HideBanner();
    }
    public override void DestroyBanner()
    {
        if (Bottom_AdmobBanner_ad == null)
        {
            return;
        }

        Bottom_AdmobBanner_ad.Destroy();
        // Clearing the field lets a later LoadBannerAd build a new banner.
        Bottom_AdmobBanner_ad = null;
    }
    public override void HideBanner()
    {
        if (Bottom_AdmobBanner_ad == null)
        {
            return;
        }

        Bottom_AdmobBanner_ad.Hide();
    }

    public void ShowBannerAd()
    {
        if (Bottom_AdmobBanner_ad == null)
        {
            return;
        }

        Bottom_AdmobBanner_ad.Show();
    }

    public override void TestAdsReady()
    {
        print("IsReady:" + GetAdsReady());
    }

    public override void TestAdsShow()
    {

        ShowBannerAd();
    }

    public override bool GetAdsReady()
    {
        // Ready only means a banner object exists, not that its ad has finished loading.
        IsReady = Bottom_AdmobBanner_ad != null;

        if (TT != null)
        {
            TT.text = IsReady.ToString();
        }

        return IsReady;
    }


    /// <summary>
    /// Removes earlier listeners so only _Action remains; a null _Action leaves the event empty.
    /// The action runs later, when OnAdClosed calls GetRewarded.
    /// </summary>
    public override void ShowRewardedAd(UnityEngine.Events.UnityAction _Action)
    {
        //是否重複使用此回調函數
        Unity_Event.RemoveAllListeners();

        //初始化委派
        if (_Action != null)
        {
            Unity_Event.AddListener(_Action);
        }

        ShowBannerAd();
    }


    public void AddEvent()
    {
        // Called when the ad is closed.
        Bottom_AdmobBanner_ad.OnAdClosed += OnAdClosed;

        // Called when an ad request failed to load.
        Bottom_AdmobBanner_ad.OnAdFailedToLoad += OnAdFailedToLoad;

        // Called when an ad request has successfully loaded.
        Bottom_AdmobBanner_ad.OnAdLoaded += OnAdLoaded;

        // Called when an ad is opening.
        Bottom_AdmobBanner_ad.OnAdOpening += OnAdOpening;
    }


    public void OnAdLoaded(object sender, System.EventArgs e)
    {
        print("ADS:Banner加載完成");
    }

    public void OnAdOpening(object sender, System.EventArgs e)
    {
        print("ADS:Banner開啟");
    }

    public void OnAdFailedToLoad(object sender, System.EventArgs e)
    {
        print("ADS:Banner加載失敗");
    }

    public void OnAdClosed(object sender, System.EventArgs e)
    {
        print("ADS:Banner關閉");
        // GetRewarded invokes the stored action after 0.75 seconds and then removes all listeners,
        // so it fires at most once per ShowRewardedAd.
        GetRewarded();
    }








}
