/*
 * Shows rewarded videos through the Unity Ads API for the "rewardedVideo" placement.
 * Initialization uses the base class's AdsId with test mode on. A show registers one reward
 * action, and only a finished view passes on to GetRewarded.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UnityVideo : Video_AdClass
{
	void Start()
	{
		Init ();
	}

	public override void Init()
	{
		base.Init ();
		// The second argument turns on test mode.
		Advertisement.Initialize (this.AdsId,true);
	}

	public override  bool GetAdsReady()
	{
		// Stores the result in IsReady as well as returning it.
		IsReady = Advertisement.IsReady("rewardedVideo");
		print ("Unity回傳:"+IsReady);
		return IsReady;
	}

	public override void  ShowRewardedAd(UnityEngine.Events.UnityAction _Action)
	{
		// Clears earlier listeners so only the latest action is attached.
		Unity_Event.RemoveAllListeners ();
		if (_Action != null)
		{
			Unity_Event.AddListener (_Action);
			print ("加入獎勵事件");
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo",options);
	}

	void HandleShowResult (ShowResult result)
	{
		switch(result)
		{
		// Only a fully watched ad leads to GetRewarded; skipped or failed views give nothing.
		case ShowResult.Finished:
			print ("unity 播放完畢");
			GetRewarded ();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	public override void TestAdsReady()
	{
		print ("IsReady:" + GetAdsReady ());
		// Queries readiness a second time for the on-screen text.
		TT.text = "Unity:" + GetAdsReady ();
	}

	public override void TestAdsShow()
	{
		print ("Show Admob Ads");
		// Shows the same placement without changing the registered reward listeners.
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo",options);
	}
}
