// The mini-games' scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>What every game scene has: the Canvas, LoadingObject, camera, the web leaderboard and the first-visit tutor.</summary>
    static GameObject GameCommon()
    {
        // GameCommon starts from Common, so the Canvas, loading object and camera exist before
        // anything else is hung on the Canvas.
        var canvas = Common();
        // The tutor root is created active, but Panel leaves its tutorUI child inactive by
        // default.
        var tutor = Panel("tutor", canvas, true);
        tutor.Add<inGameTutor>(t => t.tutorUI = Panel("tutorUI", tutor));
        Obj("leaderboardApi").Add<LeaderboardApi>(a =>
        {
            a.DeveloperToken = "developer-token";
            a.GameToken = "game-token";
            // The board id is read from Application.loadedLevelName while the builder runs, so it
            // follows whatever scene name is reported at that moment rather than a value fixed
            // here.
            a.leaderBoardID = Application.loadedLevelName;
        });
        return canvas;
    }

    // A scene's source holds a clip of its own name; music loops.
    static AudioSource Audio(string name, bool loop = false) =>
        Obj(name, null, true, typeof(AudioSource)).GetComponent<AudioSource>().Also(a => { a.clip = Clip(name); a.loop = loop; });

    /// <summary>
    /// Builds a runner root at x 4 and y lane, with four active Animator children named name_0 to
    /// name_3; Race calls it with lanes 0 to 3, one runner per lane.
    /// </summary>
    static Transform Runner(string name, float lane)
    {
        var runner = Obj(name);
        runner.transform.position = new Vector3(4, lane, 0);
        for (int i = 0; i < 4; i++) Obj(name + "_" + i, runner, true, typeof(Animator));
        return runner.transform;
    }

    static void Race()
    {
        var canvas = GameCommon();
        var end = Panel("endPage", canvas);
        var king = Obj("king");
        king.transform.position = new Vector3(-10, -5, 0);
        var kingAnim = Obj("kingAnim", king, true, typeof(Animator));
        // Binds the StartPull message to time 1 of the idel_jaroo_keshi clip on the king's
        // Animator.
        kingAnim.GetComponent<Animator>().AddEvent("idel_jaroo_keshi", 1, "StartPull");
        var race = Obj("nado").Add<norunMain>(n =>
        {
            // The four runners sit on lanes y 0, 1, 2 and 3, the same values listed in kingPos
            // below.
            n.char1 = Runner("runner1", 0);
            n.char2 = Runner("runner2", 1);
            n.char3 = Runner("runner3", 2);
            n.char4 = Runner("runner4", 3);
            n.king = king.transform;
            n.girlAnim = Animated("girl", null);
            // One speed per runner: the first equals speedWalk (-0.3) and the other three equal
            // speedRun (-0.6).
            n.speed = new[] { -0.3f, -0.6f, -0.6f, -0.6f };
            n.kingPos = new[] { 0f, 1f, 2f, 3f };
            n.speedRun = -0.6f;
            n.speedWalk = -0.3f;
            n.speedPuniush = 1;
            // Labels parented to end are inactive in hierarchy while the endPage panel is
            // inactive, which is Panel's default; the score, high score and name labels sit
            // directly on the Canvas.
            n.endText = Label("endText", end);
            n.scoreText = Label("scoreText", canvas);
            n.highscoretTxt = Label("highscoreText", canvas);
            n.trophyText = Label("trophyText", end);
            n.xpText = Label("xpText", end);
            n.hudNameText = Label("hudNameText", canvas);
            n.prizeText = Label("prizeText", end);
            // Only music is created looping; the other sources keep loop false.
            n.tashvigh = Audio("tashvigh");
            n.start = Audio("startSound");
            n.music = Audio("music", true);
            n.buttonPowerAnim1 = Animated("power1Button", canvas);
            n.buttonPowerAnim2 = Animated("power2Button", canvas);
            n.buttonPowerAnim3 = Animated("power3Button", canvas);
            n.backtory = Obj("backtory").Add<myBacktory>();
            n.dbId = "5a41ee85c7501400013a6a4a";
            n.avatarSprites = Sprites(4);
            n.avatarLoseSprites = Sprites(4);
            n.avatarImage1 = Obj("avatar", canvas, true, typeof(Image)).GetComponent<Image>();
            n.avatarImageEnd = Obj("avatarEnd", end, true, typeof(Image)).GetComponent<Image>();
            n.endPage = end;
            // The countdown panels cd3, cd2, cd1 and cdStart all start inactive, as Panel's
            // default.
            n.cd3 = Panel("cd3", canvas);
            n.cd2 = Panel("cd2", canvas);
            n.cd1 = Panel("cd1", canvas);
            n.cdStart = Panel("cdStart", canvas);
            n.endEffect = Panel("endEffect", end);
            n.prizeUI = Panel("prizeUI", end);
            n.lbID = "nado";
            n.kingAudio = Audio("kingAudio");
            n.girlAudio = Audio("girlAudio");
            n.charAudio = Audio("charAudio");
            // Clips makes numbered clips from a base name, e.g. king0, king1 and king2 for a count
            // of 3; every other set here has four.
            n.kingClips = Clips("king", 3);
            n.girlClips = Clips("girl", 4);
            n.charAlfaraClips = Clips("alfara", 4);
            n.charMagarClips = Clips("magar", 4);
            n.charVelamClips = Clips("velam", 4);
            n.charNemikhamClips = Clips("nemikham", 4);
            n.charAyClips = Clips("ay", 4);
            n.winSfx = Clips("win", 4);
            n.loseSfx = Clips("lose", 4);
        });
        // nadoKing is added only after norunMain exists, because its nadoManager field takes the
        // component returned by the Add call above.
        kingAnim.Add<nadoKing>(k => k.nadoManager = race);
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Creates a player with an Animator at (x, 0) and binds StartMove at 0.2 and EndMove at 0.5 of
    /// its jump clip; the second AddEvent is chained onto the first one's result.
    /// </summary>
    static GameObject TilePlayer(string name, float x)
    {
        var player = Obj(name, null, true, typeof(Animator));
        player.transform.position = new Vector3(x, 0, 0);
        player.GetComponent<Animator>().AddEvent("jump", 0.2f, "StartMove").AddEvent("jump", 0.5f, "EndMove");
        return player;
    }

    /// <summary>The tile game: four rows of three blocks, then the goal row of one.</summary>
    static void Tiles()
    {
        // Uses Common rather than GameCommon, so this scene gets no tutor and no leaderboard
        // object.
        var canvas = Common();
        // The soosi prefab serves three roles: each block's soosi, each block's losePrefab, and
        // the manager's soosiPrefab.
        var soosi = Engine.Prefab(Obj("soosi"));
        var reward = Engine.Prefab(Obj("reward"));
        var rows = new Transform[5];
        for (int r = 0; r < 5; r++)
        {
            rows[r] = Obj("row" + (r + 1)).transform;
            // Rows 0 to 3 get three blocks and row 4, named row5, gets one, the goal row.
            int n = r < 4 ? 3 : 1;
            for (int i = 0; i < n; i++)
            {
                // Every block has the same name, block, so Find cannot single one out; each is
                // reachable only through its parent row in rows.
                var b = Obj("block", rows[r].gameObject, true, typeof(BoxCollider), typeof(MeshRenderer), typeof(Animator));
                // Three-block rows place blocks at x -2, 0 and 2 (2 * i - 2), and the single goal
                // block sits at x 0. Row r sits at y 2 * (r + 1), so the rows run from y 2 up to y
                // 10.
                b.transform.position = new Vector3(n == 1 ? 0 : 2 * i - 2, 2 * (r + 1), 0);
                b.Add<block>(k =>
                {
                    k.soosi = soosi;
                    k.rewardPrefab = reward;
                    k.losePrefab = soosi;
                });
            }
        }
        var end = Panel("endMenu", canvas);
        var player1 = TilePlayer("player1", -1);
        var player2 = TilePlayer("player2", 1);
        // player1 and player2 get different components, animEventRisk1 and animEventRisk2. These
        // are added after TilePlayer has already bound the jump events.
        player1.Add<animEventRisk1>();
        player2.Add<animEventRisk2>();
        Obj("manager").Add<mini6>(m =>
        {
            m.rows = rows;
            m.player1 = player1.transform;
            m.player2 = player2.transform;
            m.player1Anim = player1.GetComponent<Animator>();
            m.player2Anim = player2.GetComponent<Animator>();
            m.soosiPrefab = soosi;
            // Both reward counters start out showing 0.
            m.reward1Text = Label("reward1", canvas, "0");
            m.reward2Text = Label("reward2", canvas, "0");
            m.endMenu = end;
            // The two result panels sit under endMenu, so both are inactive in hierarchy while
            // endMenu is, whatever their own flag says.
            m.player1Won = Panel("player1Won", end);
            m.player2Won = Panel("player2Won", end);
        });
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Creates an object whose first component is an Animator, followed by any extra types, and
    /// returns that Animator. For example, passing typeof(SkeletonAnimator) yields an Animator plus
    /// a SkeletonAnimator on one object.
    /// </summary>
    static Animator Animated(string name, GameObject parent = null, params System.Type[] more) =>
        Obj(name, parent, true, new[] { typeof(Animator) }.Concat(more).ToArray()).GetComponent<Animator>();

    /// <summary>The rope game: the girl gets angry at the start of her angry clip and calms down 0.6 s into her pull.</summary>
    static void Rope()
    {
        // Builds on GameCommon, so the Canvas, tutor and leaderboard exist before the rope pieces.
        var canvas = GameCommon();
        var chars = Obj("chars");
        // Four Animator children, ropeChar0 to ropeChar3, go under chars; the game receives only
        // their parent's transform.
        for (int i = 0; i < 4; i++) Animated("ropeChar" + i, chars);
        var girl = Animated("girl", null, typeof(Spine.Unity.SkeletonAnimator));
        girl.AddEvent("motaka_asabani", 0, "StartAngry").AddEvent("motaka_keshidan", 0.6f, "EndAngry");
        var end = Panel("endMenu", canvas);
        var game = Obj("motakka").Add<motakka>(m =>
        {
            m.chars = chars.transform;
            m.girl = girl.transform;
            // motaka is another Animator root built inline; only its transform is kept.
            m.motaka = Animated("motaka").transform;
            m.endText = Label("endText", end);
            m.prizeText = Label("prizeText", end);
            m.trophyText = Label("trophyText", end);
            m.xpText = Label("xpText", end);
            m.plus = Panel("plus", canvas);
            m.buttonPowerAnim1 = Animated("power1Button", canvas);
            m.buttonPowerAnim2 = Animated("power2Button", canvas);
            m.buttonPowerAnim3 = Animated("power3Button", canvas);
            // The bar is a Canvas child carrying both an Animator and a SkeletonAnimator, like the
            // girl.
            m.barAnim = Animated("bar", canvas, typeof(Spine.Unity.SkeletonAnimator));
            // Unlike Race, the in-game avatar here is a SpriteRenderer with no parent, while the
            // end avatar stays a UI Image under endMenu.
            m.avatarImage1 = Obj("avatar", null, true, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            m.avatarImageEnd = Obj("avatarEnd", end, true, typeof(Image)).GetComponent<Image>();
            m.avatarSprites = Sprites(4);
            m.avatarLoseSprites = Sprites(4);
            m.endMenu = end;
            m.cd3 = Panel("cd3", canvas);
            m.cd2 = Panel("cd2", canvas);
            m.cd1 = Panel("cd1", canvas);
            m.cdStart = Panel("cdStart", canvas);
            m.backtory = Obj("backtory").Add<myBacktory>();
            m.girlAudio = Audio("girlAudio");
            m.charAudio = Audio("charAudio");
            // The girl's start, lose and win sets hold three clips each, the character sets hold
            // four, and biapaein is a single clip.
            m.girlStartClips = Clips("girlStart", 3);
            m.girlLoseClips = Clips("girlLose", 3);
            m.girlWinClips = Clips("girlWin", 3);
            m.tekanmadeClips = Clips("tekanmade", 4);
            m.arambashClips = Clips("arambash", 4);
            m.oftadamClips = Clips("oftadam", 4);
            m.fararClips = Clips("farar", 4);
            m.zannemikhamClips = Clips("zannemikham", 4);
            m.biapaeinClip = Clip("biapaein");
            m.dbId = "5a41ee85c7501400013a6a4a";
            m.lbId = "motakka";
        });
        // motakkhaGirl goes onto the girl only after motakka exists, since it is handed that
        // component. It sits on the same object whose Animator got the StartAngry and EndAngry
        // events above.
        girl.gameObject.Add<motakkhaGirl>(g => g.motakka = game);
        for (int i = 0; i < 2; i++)
        {
            var cloud = Obj("cloud" + i);
            // Two clouds are placed at x -10 and x 2 (-10 + 12 * i), both at y 5, and each is
            // given speed 1.
            cloud.transform.position = new Vector3(-10 + 12 * i, 5, 0);
            cloud.Add<motakkaAbr>(a => a.speed = 1);
        }
    }
}

public static partial class Scenes
{
    /// <summary>The six words of the word duel, as its buttons show them at the start and in the order PlayWordAudio reads them.</summary>
    public static readonly string[] DuelWords = { "ﭗﯿﺗ ﺵﻮﺧ", "ﻖﻤﺣﺍ", "ﺎﺒﯾﺯ", "ﺖﺷﺯ", "ﺵﻮﻫﺎﺑ", "ﻕﺎﭼ" };

    /// <summary>The word duel: the characters walk in from x 20; each word button is its own Text.</summary>
    static void Duel()
    {
        var canvas = GameCommon();
        var chars = Obj("duelChars");
        // chars is a root object, and its four Spine-animated characters are children of it.
        chars.transform.localPosition = new Vector3(20, 0, 0);
        for (int i = 0; i < 4; i++) Animated("duelChar" + i, chars, typeof(Spine.Unity.SkeletonAnimator));
        var words = Panel("wordsPage", canvas);
        // Builds six labels, word0 to word5, under the inactive wordsPage. Each shows DuelWords[i]
        // and sits at x 100 * i, y -200, so x runs 0, 100, ..., 500.
        var buttons = Enumerable.Range(0, 6).Select(i => Label("word" + i, words, DuelWords[i]).Also(t => t.transform.position = new Vector3(100 * i, -200, 0))).ToArray();
        // The bar panel is active, and so are its three children index, fillR and fillL created
        // near the end.
        var bar = Panel("bar", canvas, true);
        var end = Panel("endMenu", canvas);
        Obj("duel").Add<eshghoolaneh>(e =>
        {
            e.lbId = "eshghoolaneh";
            e.chars = chars.transform;
            e.king = Obj("king").transform;
            e.bar = bar.transform;
            e.sentencePos = Panel("sentencePos", canvas, true).Also(p => p.transform.position = new Vector3(0, 200, 0)).transform;
            e.kingAnim = Animated("kingAnim");
            e.girlAnim = Animated("girlAnim");
            e.speed = 1;
            e.scoreText = Label("scoreText", canvas);
            e.hudNameText = Label("hudNameText", canvas);
            e.trophyText = Label("trophyText", end);
            e.xpText = Label("xpText", end);
            e.prizeText = Label("prizeText", end);
            // buttons and buttonTexts refer to the same six Text components, one array as
            // transforms and one as texts, in the same index order as DuelWords.
            e.buttons = buttons.Select(b => b.transform).ToArray();
            e.buttonTexts = buttons;
            e.sentence1 = Panel("sentence1", canvas);
            e.sentence2 = Panel("sentence2", canvas);
            // sentenceMove is handed over as the Label's GameObject, not as its Text.
            e.sentenceMove = Label("sentenceMove", canvas).gameObject;
            e.wordsPage = words;
            e.sentenceBlob = Panel("sentenceBlob", canvas);
            e.music = Audio("music", true);
            e.button = Audio("buttonSound");
            e.coin = Audio("coinSound");
            e.buttonPowerAnim1 = Animated("power1Button", canvas);
            e.buttonPowerAnim2 = Animated("power2Button", canvas);
            e.buttonPowerAnim3 = Animated("power3Button", canvas);
            e.endMenu = end;
            e.avatarSprites = Sprites(4);
            e.avatarLoseSprites = Sprites(4);
            e.avatarImage = Obj("avatar", canvas, true, typeof(Image)).GetComponent<Image>();
            e.avatarImageEnd = Obj("avatarEnd", end, true, typeof(Image)).GetComponent<Image>();
            e.backtory = Obj("backtory").Add<myBacktory>();
            e.dbId = "5a41ee85c7501400013a6a4a";
            e.girlAudio = Audio("girlAudio");
            e.charAudio = Audio("charAudio");
            e.girlHappyClip = Clip("girlHappy");
            e.girlSadClip = Clip("girlSad");
            e.ahmaghClips = Clips("ahmagh", 4);
            e.bahooshClips = Clips("bahoosh", 4);
            e.chaghClips = Clips("chagh", 4);
            e.khoshtipClips = Clips("khoshtip", 4);
            e.zeshtClips = Clips("zesht", 4);
            e.zibaClips = Clips("ziba", 4);
            e.zanNemikhamClips = Clips("zanNemikham", 4);
            e.magarZoorClips = Clips("magarZoor", 4);
            // The words field receives the DuelWords array itself, not a copy, so both names reach
            // the same six strings.
            e.words = DuelWords;
            e.indexTransform = Panel("index", bar, true).transform;
            e.fillR = Panel("fillR", bar, true).transform;
            e.fillL = Panel("fillL", bar, true).transform;
            // timerHand is active on the Canvas, like sentencePos, while most other panels here
            // start inactive.
            e.timerHand = Panel("timerHand", canvas, true).transform;
        });
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Six feature kinds, two of each; each entry's position in this array becomes the numeric
    /// suffix of its feature object's name.
    /// </summary>
    public static readonly string[] FeatureTypes = { "stone", "stone", "trap", "trap", "hole", "hole" };

    /// <summary>
    /// Makes an object whose SpriteRenderer is disabled unless shown is true; every call in this
    /// file leaves it hidden.
    /// </summary>
    static GameObject Sprite(string name, GameObject parent = null, bool shown = false)
    {
        var g = Obj(name, parent, true, typeof(SpriteRenderer));
        g.GetComponent<SpriteRenderer>().enabled = shown;
        return g;
    }

    /// <summary>
    /// The player's tag is set to its own name, leftPlayer or rightPlayer, and an Indicator child
    /// is added under it.
    /// </summary>
    static GameObject FootballPlayer(string tag, bool left)
    {
        var player = Obj(tag, null, true, typeof(AudioSource));
        player.tag = tag;
        Obj(tag + "Indicator", player);
        player.Add<playerScript>(p => p.leftplayer = left);
        return player;
    }

    /// <summary>The board football game: a 5 x 8 board, cell (row, column) at x = column, y = -row.</summary>
    static void Football()
    {
        var canvas = Common();
        // Builds 5 rows of 8 hidden cells whose names join the row and column digits. For example,
        // row 2, column 7 is cell27, and with single-digit indices every name is distinct.
        var rows = Enumerable.Range(0, 5).Select(r => new worldController.Row
        {
            Coloumn = Enumerable.Range(0, 8).Select(c => Obj("cell" + r + c, null, true, typeof(MeshRenderer)).Also(g =>
            {
                // Cell (r, c) is placed at (c, -r), so row 0 lies at y 0 and row 4 at y -4.
                g.transform.position = new Vector3(c, -r, 0);
                g.GetComponent<MeshRenderer>().enabled = false;
            })).ToArray(),
        }).ToArray();
        var left = FootballPlayer("leftPlayer", true);
        var right = FootballPlayer("rightPlayer", false);
        // Both players start on row 2 (y -2): left in column 0, right in column 7.
        left.transform.position = new Vector3(0, -2, 0);
        right.transform.position = new Vector3(7, -2, 0);
        var features = Obj("features").Add<FeatureManager>(f => f.features =
            FeatureTypes.Select((t, i) => Sprite(t + i).Also(g => g.Add<FeatureItem>(item => item.type = t))).ToArray());
        Obj("world", null, true, typeof(AudioSource)).Add<worldController>(w =>
        {
            w.featureManager = features.gameObject;
            // Arrow prefabs are made in the order left, up, down, right, and ArrowSprites indices
            // follow that order.
            w.ArrowSprites = new[] { "left", "up", "down", "right" }.Select(d => Engine.Prefab(Obj("arrow_" + d))).ToArray();
            // Each show panel is active and holds three active slot panels: slotLeft0 to
            // slotLeft2, and slotRight0 to slotRight2.
            w.selectedButtonsShowPanelLeft = Panel("showLeft", canvas, true).Also(p => { for (int i = 0; i < 3; i++) Panel("slotLeft" + i, p, true); });
            w.selectedButtonsShowPanelRight = Panel("showRight", canvas, true).Also(p => { for (int i = 0; i < 3; i++) Panel("slotRight" + i, p, true); });
            w.ball = Obj("ball", null, true, typeof(Animator), typeof(SpriteRenderer)).Also(b => b.Add<ballScript>());
            // The ball's renderer is switched off after creation, so it starts hidden like the
            // cells and features.
            w.ball.GetComponent<SpriteRenderer>().enabled = false;
            w.StatusText = Label("statusText", canvas).gameObject;
            w.leftScore = Label("leftScore", canvas, "0").gameObject;
            w.rightScore = Label("rightScore", canvas, "0").gameObject;
            w.rows = rows;
            // The goals sit one column past the board on each side, at x -1 and x 8, level with
            // the players on row 2.
            w.leftGoal = Obj("leftGoal").Also(g => g.transform.position = new Vector3(-1, -2, 0)).transform;
            w.rightGoal = Obj("rightGoal").Also(g => g.transform.position = new Vector3(8, -2, 0)).transform;
            w.trapLeft = Sprite("trapLeft");
            w.trapRight = Sprite("trapRight");
            w.kick = Clip("kick");
            w.goal = Clip("goal");
            w.trap = Clip("trap");
            w.ItemTime = 3;
        });
    }
}
