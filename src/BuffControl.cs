/*
 * Grants a lasting buff in return for watching a rewarded ad, saving a PlayerPrefs flag so it
 * carries across sessions. Start sets the button from the flag and ad readiness. While there is no
 * buff and no ad is ready, the component stays enabled so FixedUpdate polls readiness every two
 * seconds. Clicking shows the ad with GetBuff as its callback, which saves the flag and locks the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffControl : MonoBehaviour
{
    //控制廣告
    AdsVideoControl Video_Control;

    //Buff按鈕
    public Button Buff_Btn;

    //Buff
    public bool IsBuff;

    //廣告準備否
    public bool IsAdsReady;

    //計時器
    public float Timer;

    // Start is called before the first frame update
    void Start()
    {
        Video_Control = FindObjectOfType<AdsVideoControl>();

        if (Video_Control == null)
        {
            print("沒找到廣告控制");

            this.enabled = false;

            return;
        }

        print("找到了廣告控制");

        // A missing key reads as 0, so a fresh install starts without the buff.
        IsBuff = PlayerPrefs.GetInt("IsBuff") == 1;

        IsAdsReady = Video_Control.GetRewardAds();

        if(IsBuff == true)
        {
            this.enabled = false;

            Buff_Btn.interactable = false;
        }
        else
        {
            if(IsAdsReady == true)
            {
                Buff_Btn.interactable = true;

                this.enabled = false;
            }
            else
            {
                Buff_Btn.interactable = false;

                this.enabled = true;
            }
        }
    }

    private void FixedUpdate()
    {
        if(IsBuff == true)
        {
            this.enabled = false;

            Buff_Btn.interactable = false;
        }
        else //若沒有Buff
        {
            // In FixedUpdate, deltaTime is the fixed step, so at 0.02 s about 100 steps reach the
            // 2-second check.
            Timer += Time.deltaTime; //累積時間

            if(Timer >= 2)
            {
                IsAdsReady = Video_Control.GetRewardAds();

                if (IsAdsReady == true)
                {
                    Buff_Btn.interactable = true;

                    this.enabled = false;
                }
                else
                {
                    Buff_Btn.interactable = false;

                    this.enabled = true;
                }

                Timer = 0;
            }
        }
    }

    //按下Buff按鈕後的方法
    public void OnClick()
    {
        // The buff is granted only if the ad control invokes GetBuff.
        Video_Control.ShowRewardedAd(GetBuff);
    }

    //執行功能
    public void GetBuff()
    {
        print("取得Buff");

        PlayerPrefs.SetInt("IsBuff", 1);

        IsBuff = true;

        this.enabled = false;

        Buff_Btn.interactable = false;
    }
}
