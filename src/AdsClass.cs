using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AdsClass : MonoBehaviour
{
    public string Android_AdId;
    public string Ios_AdId;
    protected string AdsId;
    public bool IsTest;
    public bool IsReady;

    public TextMesh TT;

    public UnityEvent Unity_Event = new UnityEvent();

    public virtual void Init()
    {
#if UNITY_IOS
        AdsId = Ios_AdId;
#else
        AdsId = Android_AdId;
#endif
        // Requires a GameObject named "TT" with a TextMesh in the scene.
        TT = GameObject.Find("TT").GetComponent<TextMesh>();
        print("m_AdsId:" + AdsId + "__:" + gameObject.name);
    }

    public virtual bool GetAdsReady()
    {
        return IsReady;
    }

    public virtual void ShowRewardedAd(UnityEngine.Events.UnityAction _Action)
    {
    }

    public void GetRewarded()//獲得獎勵，並廣播事件
    {
        StartCoroutine(RunEvent());
        // IsReady is cleared at once, while the reward still waits 0.75 seconds.
        IsReady = false;
    }


    public IEnumerator RunEvent()//延後執行獎勵，避免廣播衝到讀秒進度條！
    {
        yield return new WaitForSeconds(0.75f);
        print("執行獎勵 ");
        if (Unity_Event != null)
        {
            Unity_Event.Invoke();
        }

        // Listeners are dropped after one invoke, so each reward action runs at most once.
        Unity_Event.RemoveAllListeners();
    }

    public virtual void TestAdsReady()
    {
    }

    public virtual void TestAdsShow()
    {
    }
}
