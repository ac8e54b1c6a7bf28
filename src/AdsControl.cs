/*
 * Stores the flag for paid ad removal and passes the purchase on to each child ad controller.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdsControl : SingletonClass
{
    //子廣告類
    public AdsControlClass[] AdsControl_Arr;

    public override void LoadData(UnityAction _Action)
    {
        base.LoadData(_Action);

        m_Event.Invoke();
    }

    public void IAPRemoveAds()//付費移除廣告
    {
        // The flag is written before the children are notified; the banner load check reads this
        // key.
        PlayerPrefs.SetInt("Remove_Ads", 1);

        for (int i = 0; i < AdsControl_Arr.Length; i++)
        {
            AdsControl_Arr[i].IAPRemoveAds();
        }

     
    }


    public void ResetIAPAds()//取消購買廣告(重新有廣告)
    {
        // Only resets the flag; banners that are already hidden stay hidden until they are shown
        // or reloaded.
        PlayerPrefs.SetInt("Remove_Ads", 0);
    }

}
