// The example's scenes: each builder creates what the scene file holds for the scripts (objects,
// their components and inspector values), with blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name Engine.Load accepts to its builder; every entry in DoorScenes appears
    /// among these keys.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["m_main"] = MainMenu;
        Engine.Scenes["M_Map"] = Map;
        Engine.Scenes["ghasr"] = Ghasr;
        Engine.Scenes["cave"] = Cave;
        Engine.Scenes["abr"] = Abr;
        Engine.Scenes["m_nado"] = Race;
        Engine.Scenes["mini6"] = Tiles;
        Engine.Scenes["motakka"] = Rope;
        Engine.Scenes["eshghoolaneh"] = Duel;
        Engine.Scenes["football"] = Football;
    }

    /// <summary>
    /// Searches Engine.Objects by exact name and ranks active objects first. Because OrderBy is
    /// stable, ties keep Engine.Objects order, and the result is null when nothing matches.
    /// </summary>
    public static GameObject TryFind(string name) =>
        Engine.Objects().Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

    /// <summary>
    /// Throws ArgumentException naming the object instead of returning null.
    /// </summary>
    public static GameObject Find(string name) => TryFind(name) ?? throw new ArgumentException("no object " + name);

    public static string Show(GameObject g)
    {
        var line = g.name + " active=" + g.activeInHierarchy.ToString().ToLower();
        // The text is taken from the first of Text, TextMesh or InputField that is present.
        var text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text ?? g.GetComponent<InputField>()?.text;
        if (text != null) line += " text=\"" + text + "\"";
        if (g.GetComponent<Animator>()?.state is string state) line += " state=" + state;
        var tracks = g.GetComponent<SkeletonGraphic>()?.AnimationState.tracks;
        // Spine tracks are listed by ascending key.
        if (tracks != null && tracks.Count > 0) line += " anim=" + string.Join(",", tracks.OrderBy(t => t.Key).Select(t => t.Value));
        // playing= appears only while the AudioSource reports isPlaying.
        if (g.GetComponent<AudioSource>() is { isPlaying: true } audio) line += " playing=" + audio.clip.name;
        if (g.GetComponent<Renderer>() is Renderer renderer) line += " order=" + renderer.sortingOrder;
        var p = g.transform.position;
        // Position is printed with invariant culture and at most two decimals; for example, the
        // Ghasr player prints as "player active=true pos=15,0".
        return line + FormattableString.Invariant($" pos={p.x:0.##},{p.y:0.##}");
    }

    // Builders for what a scene file would hold.
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        var g = new GameObject(name, types);
        // Parenting happens before SetActive, so an object under an inactive parent is inactive in
        // hierarchy even when active is true.
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Panels are RectTransform objects that start inactive unless active is passed as true, the
    /// reverse of Obj's default.
    /// </summary>
    public static GameObject Panel(string name, GameObject parent, bool active = false) => Obj(name, parent, active, typeof(RectTransform));

    /// <summary>
    /// Labels are always active and carry a RectTransform and a Text set to text, empty by default.
    /// </summary>
    public static Text Label(string name, GameObject parent, string text = "") =>
        Obj(name, parent, true, typeof(RectTransform), typeof(Text)).GetComponent<Text>().Also(t => t.text = text);

    public static InputField Input(string name, GameObject parent) => Obj(name, parent, true, typeof(InputField)).GetComponent<InputField>();

    public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
    {
        // The component is added and set up at once, before Add returns, so builder code after the
        // call sees the values; set may be null.
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Runs set on t and returns t itself, so setup can be chained inside an expression; a null set
    /// throws.
    /// </summary>
    public static T Also<T>(this T t, Action<T> set)
    {
        set(t);
        return t;
    }

    /// <summary>
    /// Clips carry only a name. Clips appends 0 to n - 1 to the base name, and Sprites makes n
    /// blank sprites.
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };
    public static AudioClip[] Clips(string name, int n) => Enumerable.Range(0, n).Select(i => Clip(name + i)).ToArray();
    public static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite()).ToArray();

    /// <summary>The objects every scene has: the Canvas, the LoadingObject outside it, and the camera.</summary>
    public static GameObject Common()
    {
        // The Canvas is a plain RectTransform root with loadingPage inactive under it, while
        // LoadingObject is a separate root that holds that panel.
        var canvas = Obj("Canvas", null, true, typeof(RectTransform));
        var loading = Panel("loadingPage", canvas);
        Obj("LoadingObject").Add<loadingManager>(l => l.loadingUI = loading);
        // The camera gets the MainCamera tag and a cameraShake component.
        Obj("Main Camera", null, true, typeof(Camera), typeof(cameraShake)).tag = "MainCamera";
        return canvas;
    }

    static void MainMenu()
    {
        var canvas = Common();
        Obj("").Add<billingStandIn>();
        // Unlike the Ghasr and Map builders, this one adds that component without checking for an
        // existing instance.
        Obj("tapsell").Add<myTapsell>();
        var backtory = Obj("backtory").Add<myBacktory>();
        var register = Panel("registerPage", canvas);
        var login = Panel("loginPage", canvas);
        var bot = Panel("botUI", canvas);
        var levels = Panel("levelsUI", canvas).Add<LevelsUIController>(l =>
        {
            l.registerUI = register;
            l.loginUI = login;
            l.botUI = bot;
            l.usernameLoginInput = Input("usernameLogin", login);
            l.passwordLoginInput = Input("passwordLogin", login);
        });
        Obj("dailyMoney").Add<dailyMoney>(d => d.requiredTime = 86400);
        var store = Panel("store", canvas);
        store.Add<ghasrStore>();
        Obj("mainManager", null, true, typeof(AudioSource)).Add<mainManager>(m =>
        {
            // mainManager receives the same two InputFields that the LevelsUIController above
            // created, so both components point to one login pair.
            m.usernameLoginInput = levels.usernameLoginInput;
            m.passwordLoginInput = levels.passwordLoginInput;
            m.registerPage = register;
            m.loginPage = login;
            m.fisrPage = Panel("firstPage", canvas, true);
            m.levelUI = levels.gameObject;
            m.myBacktory = backtory;
            // loadingPage is looked up by name; it is Common's inactive panel, built earlier in
            // this method.
            m.loadingPage = Find("loadingPage");
            m.menuClip = Clip("menu");
            m.vasRegPage = Panel("vasRegPage", canvas);
            m.myText = Panel("myText", canvas);
            m.video = Panel("video", canvas);
        });
        Obj("logo", null, true, typeof(SpriteRenderer)).Add<RendererSortingLayer>(r => r.SortLayer = 5);
        Obj("menuGirl", null, true, typeof(Animator)).Add<mainAnimPlayer>(a => a.animName = "idle");
        Obj("torch", null, true, typeof(Animator)).Add<animPlayer>(a => a.animName = "fire");
        // The splash panel is active and carries destroy.
        Panel("splash", canvas, true).Add<destroy>();
        var page = Panel("charsPage", canvas, true);
        // The characters are named char1 to char4 (Range starts at 1) but indexed 0 to 3, and each
        // gets a lock panel, lock1 to lock4.
        var chars = Enumerable.Range(1, 4).Select(i => Obj("char" + i, page, true, typeof(RectTransform), typeof(SkeletonGraphic))).ToArray();
        // Character i sits at x 300 * i and its charPoses entry is 300 - 300 * i, so the two
        // always sum to 300.
        for (int i = 0; i < 4; i++) chars[i].transform.position = new Vector3(300 * i, 0, 0);
        var demo = Panel("demo", canvas);
        Panel("LevelUI", canvas, true).Add<LevelUIController>(l =>
        {
            l.isMain = true;
            l.charsPageRect = (RectTransform)page.transform;
            l.char1Transform = chars[0].transform;
            l.char2Transform = chars[1].transform;
            l.char3Transform = chars[2].transform;
            l.char4Transform = chars[3].transform;
            l.chars = chars.Select(c => c.GetComponent<SkeletonGraphic>()).ToArray();
            l.charPoses = new[] { new Vector2(300, 0), new Vector2(0, 0), new Vector2(-300, 0), new Vector2(-600, 0) };
            l.lock1 = Panel("lock1", chars[0], true);
            l.lock2 = Panel("lock2", chars[1], true);
            l.lock3 = Panel("lock3", chars[2], true);
            l.lock4 = Panel("lock4", chars[3], true);
            l.buyPage = Panel("buyPage", canvas);
            l.store = store;
            l.demo = demo;
            l.demoDialog = Panel("demoDialog", demo);
            l.jalladAnim = Obj("jalladAnim", demo, true, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
            l.mardAnim = Obj("mardAnim", demo, true, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
            l.lightAnim = Obj("lightAnim", demo, true, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
            l.zanNemikham = Obj("zanNemikham", demo, true, typeof(AudioSource)).GetComponent<AudioSource>();
            l.coinText = Label("coinText", l.buyPage);
        });
    }

    static void Map()
    {
        var canvas = Common();
        // As in Ghasr, the component is created only when none is found.
        if (!UnityEngine.Object.FindObjectOfType<myTapsell>()) Obj("tapsell").Add<myTapsell>();
        var ad = Panel("nativeAd", canvas);
        // The native ad panel is inactive; its title, description and call-to-action labels and
        // its RawImage banner are children of it.
        Obj("mapManager").Add<mapManager>(m =>
        {
            m.nativeAdUI = ad;
            m.titleText = Label("adTitle", ad);
            m.descriptionText = Label("adDescription", ad);
            m.callToActionText = Label("adCallToAction", ad);
            m.bannerImage = Obj("adImage", ad, true, typeof(RawImage)).GetComponent<RawImage>();
        });
        // connectionChecker gets two inactive Canvas panels, noConnection and retry.
        Obj("connectionChecker").Add<connectionChecker>(c =>
        {
            c.noConnectionUI = Panel("noConnection", canvas);
            c.retryUI = Panel("retry", canvas);
        });
    }
}
