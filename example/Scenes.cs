// The scenes, as Unity's scene files would hold them: each builds its objects from the game's
// classes and sets the fields that the inspector would. The art and sounds are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.LoadNow after the old objects are dropped, and Awake runs only
/// after it returns, so every field set here is in place before any Awake. Register must run before
/// the first LoadNow, which looks a scene up by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Logo"] = () => Add<LogoControl>("LogoControl");
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["Play"] = PlayScene;
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.Objects, so it joins the scene being
    /// built; a null parent leaves it at the root.
    /// </summary>
    static GameObject Make(string _Name, GameObject _Parent = null)
    {
        var o = new GameObject(_Name);
        o.transform.SetParent(_Parent?.transform);
        return o;
    }

    /// <summary>
    /// Each component gets its own object named _Name, so FindObjectOfType and Look see one object
    /// per component.
    /// </summary>
    static T Add<T>(string _Name, GameObject _Parent = null) where T : Component, new() => Make(_Name, _Parent).AddComponent<T>();

    /// <summary>
    /// The object is named after the ad class, and its id is set here, before Awake, since Wake
    /// follows the builder.
    /// </summary>
    static T Ads<T>(string _Id) where T : AdsClass, new()
    {
        T Ad = Add<T>(typeof(T).Name);
        Ad.Android_AdId = _Id;
        return Ad;
    }

    /// <summary>
    /// Four blank sprites named from _Name, e.g. Sprites("Skin") gives Skin_0, Skin_1, Skin_2 and
    /// Skin_3.
    /// </summary>
    static Sprite[] Sprites(string _Name) => Enumerable.Range(0, 4).Select(i => new Sprite { name = _Name + "_" + i }).ToArray();

    // What both Main and Play hold.
    static void Common()
    {
        LocalData Local_Data = Add<LocalData>("LocalData");
        // Four locks and four prices each; every lock starts false and the first price is 0.
        Local_Data.LockSkik_Arr = new bool[4];
        Local_Data.LockEffect_Arr = new bool[4];
        Local_Data.SkinPrice_Arr = new[] { 0, 100, 200, 300 };
        Local_Data.EffectPrice_Arr = new[] { 0, 100, 200, 300 };
        SEControl SE = Add<SEControl>("SEControl");
        SE.Audio_Source = SE.gameObject.AddComponent<AudioSource>();
        // SEControl.PlayAudio looks a clip up by its name, so these are the names it can play.
        SE.Clip_Arr = new[] { "ButtonSFX_01", "Fall", "SFX_01", "SFX_02", "SFX_03", "SFX_04" }.Select(n => new AudioClip { name = n }).ToArray();
        Add<GPGControl>("GPGControl");
    }

    static void MainScene()
    {
        Common();
        Add<TextMesh>("TT");
        AdmobBannerManager Banner = Ads<AdmobBannerManager>("YOUR_BANNER_ID");
        AdmobVideoManager Admob = Ads<AdmobVideoManager>("YOUR_VIDEO_ID");
        UnityVideo Unity = Ads<UnityVideo>("YOUR_UNITY_GAME_ID");
        AdsBannerControl Banners = Add<AdsBannerControl>("AdsBannerControl");
        // AdsVideoControl takes the first ready ad in this order, so the AdMob video is tried
        // before the Unity one.
        Banners.Ads_Arr = new Banner_AdClass[] { Banner };
        AdsVideoControl Videos = Add<AdsVideoControl>("AdsVideoControl");
        Videos.Ads_Arr = new Video_AdClass[] { Admob, Unity };
        // Both controls are held by their base type, AdsControlClass.
        Add<AdsControl>("AdsControl").AdsControl_Arr = new AdsControlClass[] { Banners, Videos };
        Add<BuffControl>("BuffControl").Buff_Btn = Add<Button>("Buff_Btn");
        Add<PausePage>("Start_Btn");
    }

    static void PlayScene()
    {
        Common();
        // The box is a parent with a child Image renderer; Engine.Prefab takes both out of the
        // scene, so they stay hidden from FindObjectOfType and the player loop and serve only as
        // the original for Instantiate.
        GameObject Box = Make("Box");
        Box.AddComponent<BoxClass>();
        Add<SpriteRenderer>("Image", Box);
        BoxControl Box_Control = Add<BoxControl>("BoxControl");
        Box_Control.BoxPrefabs = Engine.Prefab(Box);
        Box_Control.GroupA = Make("GroupA").transform;
        Box_Control.GroupB = Make("GroupB").transform;
        Sprite[] Effect_Sprites = Sprites("Effect");
        // Four effect prefabs, each showing its own sprite Effect_0 to Effect_3; because
        // Instantiate remaps references into the copy, a clone's r points at the clone's own
        // renderer.
        Add<BoomEffectControl>("BoomEffectControl").EffectPrefabs_Arr = Enumerable.Range(0, 4).Select(i =>
        {
            BoomEffect Effect = Add<BoomEffect>("Effect_" + i);
            Effect.r = Effect.gameObject.AddComponent<SpriteRenderer>();
            Effect.r.sprite = Effect_Sprites[i];
            return Engine.Prefab(Effect.gameObject);
        }).ToArray();
        BonusTime Bonus_Time = Add<BonusTime>("BonusTime");
        Bonus_Time.m_Slider = Add<Slider>("Bonus_Slider");
        Bonus_Time.Txt = Add<Text>("Bonus_txt");
        Add<TimerDisplay>("TimerDisplay").Txt = Add<Text>("Timer_txt");
        ScoreDisplay Score_Display = Add<ScoreDisplay>("ScoreDisplay");
        Score_Display.Txt = Add<Text>("Score_txt");
        // The label starts at "0" to match Score's starting value.
        Score_Display.Txt.text = "0";
        Add<HPControl>("HPControl").HP_Arr = Enumerable.Range(0, 3).Select(i => Make("HP_" + i)).ToArray();

        GameOver Game_Over = Add<GameOver>("GameOver");
        Game_Over.Score_Display = Score_Display;
        // TimeOut and Result are children of the panel, and the result texts and icon are children
        // of Result, so they share its active state.
        Game_Over.TimeOutObj = Make("TimeOut", Game_Over.gameObject);
        Game_Over.ResultObj = Make("Result", Game_Over.gameObject);
        Score_Display.OverScore_Txt = Add<Text>("OverScore_txt", Game_Over.ResultObj);
        Game_Over.Money_txt = Add<Text>("Money_txt", Game_Over.ResultObj);
        Game_Over.DoubleMoney_Icon = Make("DoubleMoney_Icon", Game_Over.ResultObj);
        // Deactivated after its children are made: the whole panel is then out of
        // activeInHierarchy, so its components neither wake nor show up in FindObjectOfType until
        // it is activated.
        Game_Over.gameObject.SetActive(false);
        Add<PlayerControl>("PlayerControl").Game_Over = Game_Over;

        Add<PausePage>("PausePage");
        PlaySkinDisplay Skin_Display = Add<PlaySkinDisplay>("PlaySkinDisplay");
        // Player is a separate root object whose SpriteRenderer the skin display is handed, along
        // with four skin sprites.
        Skin_Display.Player_Img = Add<SpriteRenderer>("Player");
        Skin_Display.Skin_Arr = Sprites("Skin");
    }
}
