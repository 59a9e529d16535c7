// The castle hub (ghasr), the cave and the scene the cave leads to.
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Door i leads to DoorScenes[i], and every name here is a key in Register. For example, index
    /// 3 (cave) runs Cave and index 4 (mini6) runs Tiles.
    /// </summary>
    public static readonly string[] DoorScenes = { "eshghoolaneh", "m_nado", "motakka", "cave", "mini6", "football" };

    /// <summary>
    /// Builds the walking player at x 15, tagged Player, with a 1 x 2 x 1 collider, four Animator
    /// children char0 to char3, and SidescrollControl2. Ghasr and Cave both use it.
    /// </summary>
    static GameObject Player()
    {
        var player = Obj("player", null, true, typeof(BoxCollider));
        player.tag = "Player";
        player.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        player.transform.position = new Vector3(15, 0, 0);
        for (int i = 0; i < 4; i++) Obj("char" + i, player, true, typeof(Animator));
        player.Add<SidescrollControl2>();
        return player;
    }

    /// <summary>
    /// Makes an active column panel with eight Labels, named name0 to name7, each starting as -.
    /// </summary>
    static Transform Column(string name, GameObject parent) =>
        Panel(name, parent, true).Also(c => { for (int i = 0; i < 8; i++) Label(name + i, c, "-"); }).transform;

    static void Ghasr()
    {
        var canvas = Common();
        // The component is added only when FindObjectOfType finds no instance, so one already
        // present is not doubled.
        if (!UnityEngine.Object.FindObjectOfType<myTapsell>()) Obj("tapsell").Add<myTapsell>();
        Obj("").Add<billingStandIn>();
        Panel("store", canvas).Add<ghasrStore>();
        var player = Player();
        var control = player.GetComponent<SidescrollControl2>();
        var coinText = Label("CoinText", canvas);
        // The coins object is created with its SkeletonGraphic disabled.
        Obj("coins", canvas, true, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>().enabled = false;
        var enter = Panel("enterButton", canvas);
        var video = Panel("videoButton", canvas);
        var popUp = Panel("popUp", canvas);
        var popUpText = Label("popUpText", popUp);
        var title = Label("levelTitle", canvas);
        var noCoin = Panel("noCoinUI", canvas);
        var register = Panel("registerUI", canvas);

        // lbManager, LeaderboardApi and the manager all share the same register panel.
        var boards = Panel("lbManager", canvas);
        var lb = boards.Add<lbManager>(l =>
        {
            l.isGhasr = true;
            l.ranksUI = Column("lbRank", boards);
            l.namesUI = Column("lbName", boards);
            l.scoresUI = Column("lbScore", boards);
            l.myRankText = Label("lbMyRank", boards);
            l.registerPopup = register;
            l.loadingPage = Panel("lbLoading", canvas);
        });
        // webBoard is active itself but sits under the inactive lbManager panel, so it is inactive
        // in hierarchy while that parent is.
        var web = Panel("webBoard", boards, true);
        Obj("leaderboardApi").Add<LeaderboardApi>(a =>
        {
            a.DeveloperToken = "developer-token";
            a.GameToken = "game-token";
            a.leaderBoardID = "castle";
            a.loadingUI = Panel("apiLoading", canvas);
            a.RegisterUI = register;
            a.errorUI = Panel("errorUI", canvas);
            a.errorText = Label("errorText", a.errorUI);
            a.usernameInput = Input("usernameInput", register);
            a.passwordInput = Input("passwordInput", register);
            a.lbUI = web;
            a.ranksUI = Column("rank", web);
            a.namesUI = Column("name", web);
            a.scoresUI = Column("score", web);
            a.myRank = Label("myRank", web);
        });

        var locks = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Six doors are spaced 10 apart starting at x 25 (25, 35, ..., 75), each with a 2 x 4
            // x 2 collider and an inactive lock child holding a TextMesh timer.
            var door = Obj("door" + i, null, true, typeof(BoxCollider));
            door.transform.position = new Vector3(25 + 10 * i, 0, 0);
            door.GetComponent<BoxCollider>().size = new Vector3(2, 4, 2);
            locks[i] = Obj("lock" + i, door, false);
            Obj("lockTimer" + i, locks[i], true, typeof(TextMesh));
            int id = i;
            door.Add<ghabTrigger>(g =>
            {
                g.id = id;
                g.levelName = DoorScenes[id];
                // Titles are just game plus the index, e.g. game 3 for the cave door.
                g.levelTitle = "game " + id;
                g.levelTitleText = title;
                g.enterButton = enter;
                g.videoButton = video;
                g.popUp = popUp;
                g.descText = popUpText;
                g.lockObject = locks[id];
                g.lbManager = lb;
                g.lbId = "all";
                g.lbIdDaily = "daily";
                g.lbIdWeekly = "weekly";
                g.lbIdMonthly = "monthly";
            });
        }

        var coinAnim = Obj("coinAnim", null, false, typeof(Animator));
        // The main guard stands at x 90, past the last door at 75; its coinAnim is an inactive
        // Animator object.
        Guard("guard", null, 90, control).coinAnim = coinAnim.GetComponent<Animator>();
        // Left of the start, where a walk from there meets it (the coin guard knocks the player back).
        var chah = Obj("chah");
        chah.transform.position = new Vector3(5, 0, 0);
        chah.Add<chahManager>();
        // The chah guard is a child of chah and is also placed at x 5; isChah sets it apart from
        // the main guard.
        Guard("chahGuard", chah, 5, control).isChah = true;

        var exit = Obj("exit").Add<exitGhasr>();
        var confirm = Panel("confirmUI", canvas);
        var powers = Panel("powerUI", canvas);
        powers.Add<LevelUIController>(l =>
        {
            // Four zero positions for the character poses in this scene.
            l.charPoses = new Vector2[4];
            l.tik1 = Panel("tik1", powers);
            l.tik2 = Panel("tik2", powers);
            l.tik3 = Panel("tik3", powers);
            l.confirmUI = confirm;
            l.noCoinUI = noCoin;
            l.exitButton = Panel("exitButton", powers, true);
            l.exit = exit;
            l.descText = Label("descText", powers);
            l.coinText = coinText;
            l.lbUi = boards;
            l.lb = lb;
        });

        Obj("manager").Add<ghasrManager>(m =>
        {
            m.maxPlayTimes = 3;
            m.requiredTime = 3600;
            m.charTransform = player.transform;
            m.coinText = coinText;
            m.lifeText = Label("lifeText", canvas);
            m.PowerButtons = Enumerable.Range(0, 6).Select(i => Panel("powerButton" + i, canvas)).ToArray();
            m.locks = locks;
            // mainLock objects are parented by looking their doors up by name, so the doors must
            // already exist. They start active on every door except doors 1 and 2 (m_nado and
            // motakka).
            m.mainLocks = Enumerable.Range(0, 6).Select(i => Obj("mainLock" + i, Find("door" + i), i != 1 && i != 2)).ToArray();
            // lockTimer objects live under inactive locks, so TryFind ranks them after any active
            // object of the same name; here each name is unique.
            m.lockTimeerTexts = Enumerable.Range(0, 6).Select(i => Find("lockTimer" + i).GetComponent<TextMesh>()).ToArray();
            // Every door gets the same db id string.
            m.dbId = Enumerable.Range(0, 6).Select(i => "5a41ee85c7501400013a6a4a").ToArray();
            m.backtoryManager = Obj("backtory").Add<myBacktory>();
            m.noCoinUI = noCoin;
            m.descUI = Panel("descUI", canvas);
            m.registerUI = register;
            m.rateUI = Panel("rateUI", canvas);
            m.specialOfferUI = Panel("specialOfferUI", canvas);
            m.specialOfferButton = Panel("specialOfferButton", canvas);
        });
    }

    /// <summary>
    /// Builds a guard with a collider, Animator and AudioSource at x, and returns its jalladGhasr
    /// so callers can set the extra field they need (coinAnim or isChah).
    /// </summary>
    static jalladGhasr Guard(string name, GameObject parent, float x, SidescrollControl2 control)
    {
        var guard = Obj(name, parent, true, typeof(BoxCollider), typeof(Animator), typeof(AudioSource));
        guard.transform.position = new Vector3(x, 0, 0);
        guard.GetComponent<BoxCollider>().size = new Vector3(2, 4, 2);
        return guard.Add<jalladGhasr>(j =>
        {
            j.controller = control;
            j.isGhasr = true;
            j.akhClips = Clips("akh", 4);
        });
    }

    /// <summary>
    /// Keeps Common's objects but discards the returned Canvas, then adds the same player and
    /// places ensan at x 25 with its own collider.
    /// </summary>
    static void Cave()
    {
        Common();
        var player = Player();
        var ensan = Obj("ensan", null, true, typeof(BoxCollider), typeof(Animator), typeof(AudioSource));
        ensan.transform.position = new Vector3(25, 0, 0);
        ensan.Add<ensanTrigger>(e =>
        {
            e.controller = player.GetComponent<SidescrollControl2>();
            e.akhClips = Clips("cry", 4);
        });
    }

    /// <summary>
    /// The abr scene holds only the common objects.
    /// </summary>
    static void Abr() => Common();
}
