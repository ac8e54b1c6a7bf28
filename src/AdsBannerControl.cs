/*
 * Routes banner and reward calls across a list of banner ad components. GetRewardAds stores the
 * first component that reports ready, and ShowRewardedAd uses that stored pick, so GetRewardAds
 * must be called first. After ads have been removed, the reward action runs directly instead.
 */
using UnityEngine;

public class AdsBannerControl : AdsControlClass
{
    [SerializeField]
    public Banner_AdClass[] Ads_Arr;
    Banner_AdClass Target_Ads;

    public void ShowBanner()
    {
        print("顯示橫幅");
        // Only the first entry is shown, so the array needs at least one element.
        Ads_Arr[0].TestAdsShow();
    }

    public void HideBanner()
    {
        print("隱藏橫幅");
        for (int i = 0; i < Ads_Arr.Length; i++)
        {
            Ads_Arr[i].HideBanner();
        }
    }

    public bool GetRewardAds()
    {
        // Reset first so a search that finds nothing leaves no target from an earlier call.
        Target_Ads = null;
        bool IsReady=false;
        for (int i = 0; i < Ads_Arr.Length; i++)
        {
            if (Ads_Arr[i].GetAdsReady())
            {
                Target_Ads = Ads_Arr[i];
                IsReady = true;
                break;
            }
        }

        return IsReady;
    }

    public void ShowRewardedAd(UnityEngine.Events.UnityAction _Action)
    {
        // Only a stored value of exactly 0 shows an ad; any other value runs the action
        // immediately.
        if (PlayerPrefs.GetInt("Remove_Ads") == 0)
        {
            if (Target_Ads==null)
            {
                Debug.LogError("無廣告卻嘗試調用");
                return;
            }
            print("Target_Ads:"+Target_Ads.gameObject.name);
            Target_Ads.ShowRewardedAd(_Action);

            return;
        }
        //移除廣告時
        else
        {

            print("已經移除廣告，直接執行獎勵");
            if (_Action != null)
            {
                _Action();
            }
        }

    }

    /// <summary>
    /// Hides the banners but does not destroy them; the stored removal flag stops later loads.
    /// </summary>
    public override void IAPRemoveAds()
    {
        for (int i = 0; i < Ads_Arr.Length; i++)
        {
            Ads_Arr[i].HideBanner();
        }
    }

}
