using UnityEngine;
using UnityEngine.Events;

public class AdsVideoControl : AdsControlClass
{
    public Video_AdClass[] Ads_Arr;
    Video_AdClass Target_Ads;

    // The first ready ad in array order is the one ShowRewardedAd shows.
    public bool GetRewardAds()
    {
        Target_Ads = System.Array.Find(Ads_Arr, _Ads => _Ads.GetAdsReady());
        return Target_Ads != null;
    }

    public void ShowRewardedAd(UnityAction _Action)
    {
        // After remove-ads the reward runs at once with no ad.
        if (PlayerPrefs.GetInt("Remove_Ads") != 0)
        {
            print("已經移除廣告，直接執行獎勵");
            _Action?.Invoke();
            return;
        }
        if (Target_Ads == null)
        {
            Debug.LogError("無廣告卻嘗試調用");
            return;
        }
        print("Target_Ads:" + Target_Ads.gameObject.name);
        Target_Ads.ShowRewardedAd(_Action);
    }
}
