/*
 * Each test loads scenes through the engine's test host, advances simulated time and checks object
 * state, PlayerPrefs values and captured console text. The constructor gives every test an empty
 * prefs file and sends console output to the Log writer. Printed reads that writer and empties it,
 * so each check sees only the text written since the last read. AssertTower is the shared check
 * that the box column is back in its resting layout after a clear.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start program's scenes with a PlayerPrefs file of its own and reads what the
// game prints.
public class GameTests
{
    /// <summary>
    /// Collects everything the game writes to the console; Printed is the only reader.
    /// </summary>
    readonly StringWriter Log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs once per test, before any scene
    /// loads.
    /// </summary>
    public GameTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        // Console is process-wide, which is why test parallelization is turned off for the
        // assembly: parallel tests would mix their output in one writer.
        Console.SetOut(Log);
        Scenes.Register();
    }

    /// <summary>
    /// Returns the first live object of that type, or null when none exists, which the scene-change
    /// assertions rely on.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Advancing 0.1 seconds lets the newly loaded scene run its first frames before anything is
    /// read. Tests that must change a field before those frames call Engine.LoadNow directly.
    /// </summary>
    static void Load(string _Scene)
    {
        Engine.LoadNow(_Scene);
        Engine.Run(0.1f);
    }

    string Printed()
    {
        string Text = Log.ToString();
        // Clearing the builder is what makes later EndsWith and DoesNotContain checks see only the
        // newest output.
        Log.GetStringBuilder().Clear();
        return Text;
    }

    /// <summary>
    /// Box i must rest at y = -4.6 + i * 0.45. For example, box 0 sits at -4.6 and box 3, the
    /// target, at -3.25.
    /// </summary>
    static void AssertTower(BoxControl _Box_Control)
    {
        Assert.Equal(20, _Box_Control.Box_List.Count);
        for (int i = 0; i < 20; i++)
            Assert.Equal(-4.6 + i * 0.45, _Box_Control.Box_List[i].transform.position.y, 0.001);
        Assert.Same(_Box_Control.Box_List[3], _Box_Control.Target);
    }

    [Fact]
    public void LogoLoadsMainAfterASecond()
    {
        Engine.LoadNow("Logo");
        Engine.Run(0.9f);
        // At 0.9 seconds the logo is still up. By 1.1 seconds it has been replaced by the scene
        // that holds BuffControl.
        Assert.NotNull(Find<LogoControl>());
        Engine.Run(0.2f);
        Assert.Null(Find<LogoControl>());
        Assert.NotNull(Find<BuffControl>());
    }

    [Fact]
    public void TowerStartsAsTwentyBoxesWithTheFourthAsTarget()
    {
        Load("Play");
        AssertTower(Find<BoxControl>());
        Assert.Equal("Target", Find<BoxControl>().Target.gameObject.name);
    }

    [Fact]
    public void LoneTargetScoresFiftyAndTheBoxesAboveComeDown()
    {
        Load("Play");
        BoxControl Box_Control = Find<BoxControl>();
        BoxClass Cleared = Box_Control.Target;
        Box_Control.RemoveTargetBox();
        Engine.Run(1);
        Assert.Equal(50, Find<ScoreDisplay>().Score);
        // A single cleared box fills the bonus slider by one thirtieth.
        Assert.Equal(1 / 30.0, Find<BonusTime>().m_Slider.value, 0.0001);
        AssertTower(Box_Control);
        // The cleared box is reused at the top of the column rather than destroyed.
        Assert.Same(Cleared, Box_Control.Box_List[19]);
    }

    [Fact]
    public void RunPaysSixtyANeighbourAndTheDropChains()
    {
        Load("Play");
        BoxControl Box_Control = Find<BoxControl>();
        // Target 3 is type 1 and box 2 type 0: the run 3 to 5 drops 6 and 7 beside box 2.
        int[] Types = { 1, 1, 0, 0, 2 };
        for (int i = 0; i < Types.Length; i++)
            Box_Control.Box_List[4 + i].SetBox(Types[i]);
        Box_Control.RemoveTargetBox();
        Engine.Run(1);
        // A score of 240 and a slider of 4/30 record four boxes cleared across the run and the
        // chained drop.
        Assert.Equal(240, Find<ScoreDisplay>().Score);
        Assert.Equal(4 / 30.0, Find<BonusTime>().m_Slider.value, 0.0001);
        AssertTower(Box_Control);
    }

    [Fact]
    public void BonusRoundClearsOnlyTheTargetForTenSeconds()
    {
        Load("Play");
        BoxControl Box_Control = Find<BoxControl>();
        BonusTime Bonus_Time = Find<BonusTime>();
        int[] Before = Box_Control.Box_List.Select(b => b.Type).ToArray();
        // Thirty additions fill the slider, at one thirtieth each as in the tests above, and so
        // start the bonus round.
        for (int i = 0; i < 30; i++)
            Bonus_Time.AddBonusValue();
        Engine.Run(1);
        Assert.All(Box_Control.Box_List, b => Assert.Equal(3, b.Type));
        Assert.False(Find<TimerDisplay>().enabled);
        Assert.True(Bonus_Time.Txt.gameObject.activeInHierarchy);
        // One second into the round, the countdown text reads 9.
        Assert.Equal("9", Bonus_Time.Txt.text);
        Box_Control.BonusRemoveTargetBox();
        Engine.Run(1);
        Assert.Equal(50, Find<ScoreDisplay>().Score);
        Assert.Equal(3, Box_Control.Box_List[19].Type);
        // After 1 + 1 + 8.1 seconds the ten-second round has ended, so the saved types must return
        // exactly.
        Engine.Run(8.1f);
        Assert.Equal(Before, Box_Control.Box_List.Select(b => b.Type));
        Assert.True(Find<TimerDisplay>().enabled);
        Assert.False(Bonus_Time.Txt.gameObject.activeSelf);
    }

    [Fact]
    public void BoomEffectShowsAtTheClearedBoxAndIsReused()
    {
        PlayerPrefs.SetInt("cur_Effect", 2);
        Load("Play");
        BoxControl Box_Control = Find<BoxControl>();
        Box_Control.RemoveTargetBox();
        Engine.Run(0.12f);
        BoomEffect Effect = Find<BoomEffect>();
        Assert.Equal("Effect_2", Effect.r.sprite.name);
        // The y of -3.25 is the target slot, box 3, from AssertTower.
        Assert.Equal("(0.00, -3.25, -0.15)", Effect.transform.position.ToString());
        Engine.Run(0.5f);
        Assert.False(Effect.gameObject.activeSelf);
        Box_Control.RemoveTargetBox();
        Engine.Run(0.12f);
        Assert.True(Effect.gameObject.activeSelf);
        // The second clear reactivates the same effect object instead of adding another one to the
        // list.
        Assert.Single(Find<BoomEffectControl>().Effect_List);
    }

    [Fact]
    public void ThreeHurtsEndTheRoundWithDoubleCoinsUnderTheBuff()
    {
        PlayerPrefs.SetInt("IsBuff", 1);
        Load("Play");
        GameOver Game_Over = Find<PlayerControl>().Game_Over;
        Find<ScoreDisplay>().AddScore(1250);
        HPControl HP = Find<HPControl>();
        HP.Hurt();
        HP.Hurt();
        Assert.False(Game_Over.gameObject.activeSelf);
        HP.Hurt();
        // After 0.5 seconds the time-out panel is showing and the result panel is not. By 1.1
        // seconds the panels have swapped.
        Engine.Run(0.5f);
        Assert.True(Game_Over.TimeOutObj.activeInHierarchy);
        Assert.False(Game_Over.ResultObj.activeSelf);
        Engine.Run(0.6f);
        Assert.False(Game_Over.TimeOutObj.activeSelf);
        Assert.Equal("1250", Find<ScoreDisplay>().OverScore_Txt.text);
        Assert.Equal("25", Game_Over.Money_txt.text);
        Assert.True(Game_Over.DoubleMoney_Icon.activeInHierarchy);
        // Under the buff, a score of 1250 pays 25 coins. The buff flag is then cleared, so it
        // lasts for one round only.
        Assert.Equal(25, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsBuff"));
    }

    [Fact]
    public void CountdownEndOpensTheGameOverOnce()
    {
        Engine.LoadNow("Play");
        // This is set before the first Run, so the countdown starts from one second.
        Find<TimerDisplay>().TimeLimit = 1;
        // As if set in the inspector: the leaderboard and sounds must still be found.
        Find<PlayerControl>().Game_Over.Local_Data = Find<LocalData>();
        Engine.Run(0.1f);
        Find<ScoreDisplay>().AddScore(250);
        Engine.Run(1);
        Assert.True(Find<PlayerControl>().Game_Over.TimeOutObj.activeInHierarchy);
        Engine.Run(5);
        Assert.Equal("2", Find<GameOver>().Money_txt.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Money"));
        // Exactly one match shows that the score was sent once, even though time keeps running
        // past the end.
        Assert.Single(Regex.Matches(Printed(), "上傳分數"));
    }

    [Fact]
    public void ButtonsLoadTheirScenesAndTheLeaderboardShowsTheScore()
    {
        Load("Play");
        Find<PausePage>().QuitGame();
        // One frame is enough for these buttons to finish loading their scene.
        Engine.Frame();
        Assert.NotNull(Find<BuffControl>());
        Find<PausePage>().AgainGame();
        Engine.Run(0.1f);
        Find<ScoreDisplay>().AddScore(4321);
        Find<PlayerControl>().GameOver();
        Engine.Run(1.1f);
        Find<GameOver>().ShowRank();
        // The leaderboard output must include the final score, 4321.
        Assert.Matches("Leaderboard YOUR_LEADERBOARD_ID: .*4321", Printed());
        Find<GameOver>().PlayAgain();
        Engine.Frame();
        Assert.Null(Find<GameOver>());
        Assert.NotNull(Find<BoxControl>());
    }

    [Fact]
    public void BoughtSkinsAndEffectsStayUnlockedAndTheChosenSkinShowsInPlay()
    {
        PlayerPrefs.SetInt("Money", 500);
        Load("Main");
        LocalData Local_Data = Find<LocalData>();
        // With fresh prefs, only index 0 of each array is unlocked.
        Assert.Equal(new[] { true, false, false, false }, Local_Data.LockSkik_Arr);
        Assert.Equal(new[] { true, false, false, false }, Local_Data.LockEffect_Arr);
        Local_Data.BuySkin(1);
        Local_Data.BuyEffect(2);
        Local_Data.SetPlayerSkin(1);
        Load("Main");
        Local_Data = Find<LocalData>();
        // From 500 coins, buying the skin and the effect leaves 200, so the two cost 300 together.
        // The reload shows that purchases are read back from PlayerPrefs.
        Assert.Equal(200, Local_Data.Money);
        Assert.True(Local_Data.LockSkik_Arr[1]);
        Assert.True(Local_Data.LockEffect_Arr[2]);
        Load("Play");
        Assert.Equal("Skin_1", Find<PlaySkinDisplay>().Player_Img.sprite.name);
    }

    [Fact]
    public void BuffButtonWaitsForAVideoAndGrantsTheBuffAfterIt()
    {
        // The scene's videos are held back at first: a click then logs the error and grants nothing.
        Engine.LoadNow("Main");
        AdsVideoControl Videos = Find<AdsVideoControl>();
        Video_AdClass[] Ads = Videos.Ads_Arr;
        // Emptying the array before the first Run keeps the button disabled, and a click only logs
        // the error.
        Videos.Ads_Arr = new Video_AdClass[0];
        Engine.Run(0.5f);
        BuffControl Buff = Find<BuffControl>();
        Assert.False(Buff.Buff_Btn.interactable);
        Buff.OnClick();
        Engine.Run(1);
        Assert.False(Buff.IsBuff);
        Assert.Contains("Error: 無廣告卻嘗試調用", Printed());
        Videos.Ads_Arr = Ads;
        // After the videos are restored, the button becomes usable between 0.4 and 0.6 seconds.
        Engine.Run(0.4f);
        Assert.False(Buff.Buff_Btn.interactable);
        Engine.Run(0.2f);
        Assert.True(Buff.Buff_Btn.interactable);
        Buff.OnClick();
        Assert.Contains("Target_Ads:AdmobVideoManager", Printed());
        Engine.Run(0.7f);
        // The buff is granted only after the video finishes, between 0.7 and 0.8 seconds after the
        // click.
        Assert.False(Buff.IsBuff);
        Engine.Run(0.1f);
        Assert.True(Buff.IsBuff);
        Assert.False(Buff.Buff_Btn.interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("IsBuff"));
    }

    [Fact]
    public void BannersLoadHiddenAndRemoveAdsDropsThemUntilReset()
    {
        Load("Main");
        Assert.Contains("BannerView YOUR_BANNER_ID: loaded\nADS:Banner加載完成\nBannerView YOUR_BANNER_ID: hidden\n", Printed());
        Find<AdsBannerControl>().ShowBanner();
        Assert.EndsWith("BannerView YOUR_BANNER_ID: shown\n", Printed());
        Find<AdsBannerControl>().HideBanner();
        Assert.EndsWith("BannerView YOUR_BANNER_ID: hidden\n", Printed());
        Find<AdsControl>().IAPRemoveAds();
        // Removing ads hides a banner that is already loaded.
        Assert.EndsWith("BannerView YOUR_BANNER_ID: hidden\n", Printed());
        Load("Main");
        // With ads removed, the buff is granted at once without a video, and no banner is created
        // on reload.
        Find<BuffControl>().OnClick();
        Assert.True(Find<BuffControl>().IsBuff);
        Assert.DoesNotContain("BannerView", Printed());
        Find<AdsControl>().ResetIAPAds();
        Load("Main");
        // Resetting the purchase brings banner loading back on the next scene load.
        Assert.Contains("BannerView YOUR_BANNER_ID: loaded", Printed());
    }

    [Fact]
    public void LoadDataCallsItsActionBack()
    {
        Load("Main");
        int Calls = 0;
        Find<LocalData>().LoadData(() => Calls++);
        Find<AdsControl>().LoadData(() => Calls++);
        // The earlier action is dropped, so it runs no second time.
        Find<LocalData>().LoadData(() => Calls += 10);
        // The count is 1 + 1 + 10 = 12. Each LoadData runs its action once, and a replaced action
        // does not run again.
        Assert.Equal(12, Calls);
    }
}
