/*
 * Wraps AdMob's shared rewarded video instance. Init lets the base resolve the ad ID, initializes
 * the SDK, takes the instance, subscribes the handlers and requests the first video.
 * ShowRewardedAd keeps a single caller action in the base event. When the video completes,
 * GetRewarded runs that action after a short delay. Closing the video requests the next one, so
 * the instance is reloaded after each showing.
 */
using GoogleMobileAds.Api;
using System;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AdmobVideoManager : Video_AdClass
{
    /// <summary>
    /// Set in Init; every method that uses it assumes Init has already run, which Start ensures.
    /// </summary>
    RewardBasedVideoAd AdmobReward_ad;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public override void Init()
    {
        base.Init();
        string App_ID = "YOUR_ADMOB_APP_ID";
        // The SDK is initialized before the shared rewarded instance is taken and its events are
        // attached; then the first video is requested.
        MobileAds.Initialize(App_ID);
        AdmobReward_ad = RewardBasedVideoAd.Instance;
        AddEvent();
        print("Admob初始化");
        LoadAd();

    }


    public void TestGetAdsReady()
    {

        print("IsReady:" + GetAdsReady());
    }

    public void TestShowRewardedAd()
    {
        print("Show Admob Ads");
        AdmobReward_ad.Show();
    }

    public void LoadAd()
    {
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
        print("獎勵廣告載入：" + AdsId);
        // Here the ad unit ID travels with the load call, whereas the banner passes it to its
        // constructor.
        AdmobReward_ad.LoadAd(request, AdsId);
    }



    /**************獎勵型廣告************************/

    public override bool GetAdsReady()
    {
        // Reads the SDK's loaded state and mirrors it into the TT text when that object exists.
        IsReady = AdmobReward_ad.IsLoaded();
        if (TT != null)
        {
            TT.text = IsReady.ToString();
        }

        return IsReady;
    }


    /// <summary>
    /// Replaces any earlier listeners so only this call's action is rewarded; with a null action
    /// the video still shows.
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

        AdmobReward_ad.Show();
    }


    public void AddEvent()
    {
        // Called when an ad request has successfully loaded.
        AdmobReward_ad.OnAdLoaded += OnAdLoaded;
        AdmobReward_ad.OnAdOpening += OnAdOpening;
        AdmobReward_ad.OnAdCompleted += OnAdCompleted;
        AdmobReward_ad.OnAdFailedToLoad += OnAdFailedToLoad;
        AdmobReward_ad.OnAdClosed += OnAdClosed;
    }

    #region Admob Ad Events

    public void OnAdLoaded(object sender, EventArgs e)
    {
        print("ADS:影片加載完成");
    }

    public void OnAdOpening(object sender, EventArgs e)
    {
        print("ADS:影片開啟");
    }
    public void OnAdCompleted(object sender, EventArgs e)
    {
        print("ADS:影片播放完成 領取獎勵");
        // The reward is tied to completion rather than to closing the video.
        GetRewarded();
    }
    public void OnAdFailedToLoad(object sender, EventArgs e)
    {
        print("ADS:影片加載失敗");
    }

    public void OnAdClosed(object sender, EventArgs e)
    {
        print("ADS:影片關閉");
        // Requesting the next video on close keeps one loading for the next GetAdsReady check.
        LoadAd();
    }

    #endregion
}
