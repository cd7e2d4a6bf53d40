// The scenes the scripts load, built in code as the scene files would lay them out: every object,
// prefab, sprite array and inspector reference the scripts use, and buttons wired to the public
// methods they serve. Art is blank: sprites and animations are placeholders named for what they show.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>PlayerControl.IsTest, the game's own test mode: a wrong tap still breaks the box.</summary>
    public static bool Invincible;

    public static void Register()
    {
        // "Main" builds the menu. The two play scene names share Play and differ only in the story
        // flag.
        World.Scenes["Logo"] = Logo;
        World.Scenes["Main"] = Menu;
        World.Scenes["StartStory"] = () => Play(true);
        World.Scenes["Play_Endless"] = () => Play(false);
        World.Scenes["end"] = Ending;
    }

    static void Logo()
    {
        MainCamera();
        // SingletonObject's Awake calls DontDestroyOnLoad on this object, so every manager
        // parented under it is kept across scenes.
        Transform root = Add<SingletonObject>("SingletonObject").transform;
        BGMControl bgm = Sound<BGMControl>("BGM", root);
        SEControl se = Sound<SEControl>("SE", root);
        UnityAnalytics analytics = Add<UnityAnalytics>("UnityAnalytics", root);
        AdmobManager admob = Add<AdmobManager>("AdmobManager", root);
        admob.Android_AdId = "YOUR_ADMOB_REWARDED_ID";
        admob.BannerId = "YOUR_ADMOB_BANNER_ID";
        admob.InterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
        UnityAds unityAds = Add<UnityAds>("UnityAds", root);
        unityAds.Android_AdId = "YOUR_UNITY_ADS_GAME_ID";
        MobPowerAdManager mobPower = Add<MobPowerAdManager>("MobPowerAdManager", root);
        mobPower.Android_AdId = "YOUR_MOBPOWER_VIDEO_UNIT_ID";
        // The native object and its manager are wired to each other, and the native id is read
        // from the manager.
        MobPowerNativeObj native = Add<MobPowerNativeObj>("MobPowerNativeObj", root);
        native.MobPowerAd_Manager = mobPower;
        native.Navtive_Id = mobPower.NativeId;
        mobPower.MobPowerNative_Obj = native;
        // The three ad components are given to AdsControl in this order, as their shared AdsClass
        // type.
        Add<AdsControl>("AdsControl", root).Ads_Arr = new AdsClass[] { admob, unityAds, mobPower };
        Add<GPGManager>("GPGManager", root);
        Add<Purchaser>("Purchaser", root).Unity_Analytics = analytics;

        // This is top level, not under the kept root.
        LogoControl logo = Add<LogoControl>("Logo");
        logo.MaskImage = Add<Image>("Mask", logo.transform);
        logo.BGM = bgm;
        logo.Audio = se;
    }

    static void Menu()
    {
        MainCamera();
        StartPage page = Add<StartPage>("StartPage");
        // No close actions are passed, so Close here only hides the page.
        SetupControl setup = SetupPage();
        Btn("Story", page.transform, page.ChangeToStory);
        page.Endless_Btn = Btn("Endless", page.transform, page.ChangeToEndless);
        Btn("Rank", page.transform, page.ShowRank);
        Btn("SignIn", page.transform, page.SinginGPG);
        page.SetupBtn = RectBtn("Setup", setup.ShowPage);

        MobPowerNativeDisplay display = Add<MobPowerNativeDisplay>("NativeAd");
        // The panel starts inactive, and MobPowerNativeDisplay.ShowNative activates it only when
        // an ad is present.
        display.Panel = Obj("NativePanel", display.transform, false);
        display.Title_txt = Add<Text>("NativeTitle", display.Panel.transform);
        display.Info_txt = Add<Text>("NativeText", display.Panel.transform);
        display.iconImage = Add<Image>("NativeIcon", display.Panel.transform);
    }

    /// <summary>The story-mode and endless play scenes.</summary>
    static void Play(bool story)
    {
        MainCamera();
        // This inactive root keeps the Box, Boom and Debris templates out of play. Their
        // components do not run while they sit under it.
        Transform prefabs = Obj("Prefabs", null, false).transform;
        GameObject box = Obj("Box", prefabs);
        box.AddComponent<BoxClass>();
        box.AddComponent<Shake>();
        box.AddComponent<SpriteRenderer>();
        BoomEffect boom = Add<BoomEffect>("Boom", prefabs);
        boom.r = Picture(boom.gameObject, "Boom");
        BoxEffect debris = Add<BoxEffect>("Debris", prefabs);
        debris.Img = debris.gameObject.AddComponent<SpriteRenderer>();

        PlayerControl player = Add<PlayerControl>("Player");
        player.IsTest = Invincible;
        player.transform.position = new Vector3(-1.45f, -3.06f, 0);
        player.Anim = Add<Animator>("Hero", player.transform);
        // The inactive root holds six skin animators. Each gets its own controller named after its
        // object, Skin0 to Skin5, matching the six sprites in Skin_Arr below.
        Transform skins = Obj("Skins", null, false).transform;
        player.Anim_Arr = Enumerable.Range(0, 6).Select(i => Add<Animator>("Skin" + i, skins)).ToArray();
        foreach (Animator skin in player.Anim_Arr)
        {
            skin.runtimeAnimatorController = new RuntimeAnimatorController { name = skin.name };
        }
        player.Die = Picture(Obj("Die", null, false), "Die").gameObject;
        player.RevivalEffect = Obj("RevivalEffect", null, false);

        BoxControl boxes = Add<BoxControl>("BoxControl");
        boxes.IsStory = story;
        boxes.BoxPrefabs = box;
        boxes.GroupA = Obj("GroupA", boxes.transform).transform;
        boxes.GroupB = Obj("GroupB", boxes.transform).transform;
        boxes.Player_Control = player;
        if (story)
        {
            // Only story mode gets lock levels, and endless play keeps BoxControl's default.
            boxes.LockLevel = new[] { 30, 200, 300, 400, 500, 600 };
        }
        boxes.Level_txt = Add<LevelEffect>("Level");
        boxes.Level_txt.Txt = boxes.Level_txt.gameObject.AddComponent<Text>();
        boxes.Level_txt.Txt.text = "0";
        // Player and BoxControl reference each other.
        player.Box_Control = boxes;

        Add<BoomEffectControl>("BoomEffectControl").EffectPrefabs = boom.gameObject;
        BoxEffectControl debrisControl = Add<BoxEffectControl>("BoxEffectControl");
        debrisControl.Player_Control = player;
        debrisControl.BoxEffectPrefabs = debris.gameObject;
        HPControl hp = Add<HPControl>("HP");

        TimerDisplay timer = Add<TimerDisplay>("TimeBar");
        timer.Player_Control = player;
        timer.Bar = Obj("Bar", timer.transform).transform;
        player.Timer_Display = timer;
        StartTimer start = Add<StartTimer>("StartTimer");
        start.Player_Control = player;
        start.Timer_txt = Add<Text>("Countdown", start.transform);
        player.Start_Timer = start;

        // The Image starts on its own sprite named Magician0, separate from the five sprites in
        // Image_Arr.
        Magician magician = Add<Magician>("Magician", null, false);
        magician.Image = Picture(magician.gameObject, "Magician0");
        magician.Image_Arr = Enumerable.Range(0, 5).Select(i => Art("Magician" + i)).ToArray();
        magician.Box_Control = boxes;
        magician.Player_Control = player;
        player.m_Magician = magician;
        Dialog dialog = Add<Dialog>("Dialog", null, false);
        dialog.Player = player;
        dialog.Box_Control = boxes;
        dialog.m_Magician = magician;
        dialog.NextPoint = Obj("NextPoint", dialog.transform);
        dialog.Txt = dialog.gameObject.AddComponent<TextMesh>();
        // StartStory stays at its default of -1, so no story starts with this scene.
        magician.Stort_Control = Add<StoryControl>("StoryControl");
        magician.Stort_Control.Dialog_Class = dialog;

        EvolutionControl evolution = Add<EvolutionControl>("Evolution", null, false);
        evolution.Player = player;
        evolution.Skin_Arr = Enumerable.Range(0, 6).Select(i => Art("Skin" + i)).ToArray();
        // Both evolution pictures start on the first two skin sprites.
        evolution.A = Picture(Obj("EvolutionA", evolution.transform), "Skin0");
        evolution.B = Picture(Obj("EvolutionB", evolution.transform), "Skin1");
        evolution.Effect = Add<ParticleSystem>("EvolutionEffect");
        player.Evolution_Control = evolution;

        // Closing settings during play first hides the page, then restarts StartTimer's
        // three-second countdown, which pauses the player until it ends.
        SetupControl setup = SetupPage(start.StartPlayTimer);
        // Pause runs player.Pause first and then opens the settings page.
        player.PuaseBtn = RectBtn("Pause", player.Pause, setup.ShowPage);

        GameOver over = Add<GameOver>("GameOverPage", null, false);
        over.Box_Control = boxes;
        over.Start_Timer = start;
        over.Timer_Display = timer;
        over.HP_Control = hp;
        over.Player_Control = player;
        over.Score_txt = Add<Text>("Score", over.transform);
        over.Best_txt = Add<Text>("Best", over.transform);
        over.TotalTimer_Txt = Add<Text>("TotalTime", over.transform);
        // GameOver keeps these two buttons as GameObjects, not as Button components.
        over.Ads_Btn = Btn("Ads", over.transform, over.ShowAds).gameObject;
        over.Again_Btn = Btn("Again", over.transform, over.PlayAgain).gameObject;
        player.GameOverPage = over;
    }

    /// <summary>The ending story, typed by StoryDialog; Skip completes a line or moves on.</summary>
    static void Ending()
    {
        MainCamera();
        StoryDialog dialog = Add<StoryDialog>("StoryDialog");
        dialog.Txt = Add<TextMesh>("StoryText", dialog.transform);
        // NextPoint starts inactive.
        dialog.NextPoint = Obj("NextPoint", dialog.transform, false);
        StoryControl story = Add<StoryControl>("StoryControl");
        story.Dialog_Class = dialog;
        // StoryControl.Start sees 5 and loads Resources/Story/5 onto this dialog.
        story.StartStory = 5;
        Btn("Skip", null, dialog.Skip);
    }

    /// <summary>The settings page; its Close also runs the given actions.</summary>
    static SetupControl SetupPage(params UnityAction[] close)
    {
        SetupControl setup = Add<SetupControl>("SetupPage", null, false);
        Transform page = setup.transform;
        Transform music = Btn("Music", page, setup.ChangeBGM_Status).transform;
        setup.BGM_OpenImage = Picture(Obj("MusicOn", music), "MusicOn").gameObject;
        setup.BGM_CloseImage = Picture(Obj("MusicOff", music), "MusicOff").gameObject;
        Transform sound = Btn("Sound", page, setup.ChangeSE_Status).transform;
        setup.SE_OpenImage = Picture(Obj("SoundOn", sound), "SoundOn").gameObject;
        setup.SE_CloseImage = Picture(Obj("SoundOff", sound), "SoundOff").gameObject;
        Btn("Chinese", page, setup.SetChinese);
        Btn("English", page, setup.SetEnglish);
        Btn("Facebook", page, setup.LinkToFB);
        Btn("RemoveAds", page, setup.Click_IAP);
        // Prepend puts HidePage first. With no arguments Close only hides, and from Play it
        // becomes HidePage then StartPlayTimer.
        Btn("Close", page, close.Prepend(setup.HidePage).ToArray());
        return setup;
    }

    static void MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        // A z of -10 puts the camera in front of objects at z = 0.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<fix_camera>().camera = camera;
    }

    static T Sound<T>(string name, Transform parent) where T : Component, new()
    {
        GameObject go = Obj(name, parent);
        // The AudioSource is added before T, so an Awake that runs on adding T, like SEControl's,
        // already finds its AudioSource.
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        // Activation is set before any component is added. A component added to an inactive object
        // gets no Awake until that object is activated.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    static Button Btn(string name, Transform parent, params UnityAction[] onClick) =>
        Wire(Add<Button>(name, parent), onClick);

    /// <summary>A top-level button placed by anchoredPosition.</summary>
    static RectTransform RectBtn(string name, params UnityAction[] onClick)
    {
        // Unlike Btn, this object always has no parent and starts active. The Button is added
        // after the RectTransform.
        GameObject go = new GameObject(name);
        RectTransform rect = go.AddComponent<RectTransform>();
        Wire(go.AddComponent<Button>(), onClick);
        return rect;
    }

    static Button Wire(Button button, UnityAction[] onClick)
    {
        // Listeners are added in array order, which is the order they run on a click.
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    static Sprite Art(string name)
    {
        // Each sprite is a 1x1 RGBA32 texture without mipmaps, with a centred pivot.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static SpriteRenderer Picture(GameObject go, string sprite)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        // Every call makes a new sprite, even for a name used before.
        renderer.sprite = Art(sprite);
        return renderer;
    }
}
