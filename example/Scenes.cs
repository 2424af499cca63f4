/*
 * Builds each scene in code when the engine loads it. Register maps "Scene" to BuildMain and each
 * game scene name to BuildGame. Every build first makes a fresh prefab set: three platform sizes,
 * rotating platforms, coin, hazard, portal, box and three families of level pieces, all sharing
 * one hook prefab. BuildCommon then makes the objects every scene has and sets the static cam,
 * which later parentless UI objects hang from. BuildGame adds the player script and the generator
 * chosen by scene name, while BuildMain adds the opening stage, music and the menu panels. Scripts
 * are wired by assigning their fields, or by reflection through SetField.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scenes that the scripts load, with the objects, names, tags, components and
/// field links the scripts read. Art and sound are blank named placeholders. UI sits on the camera,
/// on the UI layer, in camera units: the view is 35.5 wide and 20 high.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// In BuildGame, any name other than the first four falls to the default case and gets
    /// GenImpossible.
    /// </summary>
    public static readonly string[] GameScenes = { "SceneEasy", "SceneNormal", "SceneHard", "SceneMaster", "SceneImpossible" };
    public const string MainScene = "Scene";

    public static void Register()
    {
        Engine.RegisterScene(MainScene, BuildMain);
        // Since C# 5 the foreach variable is fresh on each pass, so each registered lambda builds
        // its own scene name rather than the last one.
        foreach (var name in GameScenes) Engine.RegisterScene(name, () => BuildGame(name));
    }

    /// <summary>
    /// Set by BuildCommon. Every Ui call without a parent, and each cam.Find for GenPoint, needs
    /// BuildCommon to have run earlier in the same build.
    /// </summary>
    static Transform cam;

    /// <summary>
    /// A child takes its parent's layer, and x, y, z are local. For a child of the camera, the x
    /// and y are offsets from the camera.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) { go.transform.SetParent(parent, false); go.layer = parent.gameObject.layer; }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Ui(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        // A UI object with no parent goes under the camera at local z 1. With the camera at z -10,
        // that puts it at world z -9. A UI object with an explicit parent stays at z 0 relative to
        // that parent.
        var go = Make(name, x, y, parent ?? cam, tag, parent == null ? 1 : 0);
        // Always the UI layer, overriding whatever layer Make copied from the parent.
        go.layer = Physics2D.UILayer;
        go.AddComponent<Animation>();
        return go;
    }

    static GameObject Button(string name, float x, float y, Transform parent, string tag = "Untagged")
    {
        var go = Ui(name, x, y, parent, tag);
        // Each button gets a box collider 3 wide and 1.5 high in camera units.
        go.AddComponent<BoxCollider2D>().size = new Vector2(3, 1.5f);
        go.AddComponent<Image>();
        go.AddComponent<Buttons>();
        return go;
    }

    static GameObject Text(string name, float x, float y, string text, Transform parent = null, string tag = "Untagged")
    {
        var go = Ui(name, x, y, parent, tag);
        go.AddComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    static GameObject Sprited(string name, float x, float y, Transform parent = null)
    {
        var go = Ui(name, x, y, parent);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Particles(string name, Transform parent = null)
    {
        // With no parent, the particles are a plain scene object at the world origin. With a
        // parent, they go through Ui and so also get the UI layer and an Animation.
        var go = parent == null ? Make(name, 0, 0) : Ui(name, 0, 0, parent);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>
    /// Names run from name0 to name(count-1). For example, SpriteSet("coin", 12) gives coin0 to
    /// coin11.
    /// </summary>
    static Sprite[] SpriteSet(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    /// <summary>
    /// Finds public and non-public instance fields on the target's runtime type. GetField returns
    /// null for a name it cannot find, and SetValue on that null then throws.
    /// </summary>
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// Holds one build's prefabs so that BuildGame and BuildMain can hand them to generator fields.
    /// </summary>
    class Prefabs
    {
        public GameObject Small, Middle, Big, Portal, Box, Coin, Hazard;
        public GameObject[] Levels, RotatingUp, SmallLevels, BigLevels, SuperBigLevels;
    }

    static GameObject Platform(string name, Transform parent, GameObject hook, float x = 0, float y = 0)
    {
        // With no parent, the platform is a standalone prefab. With a parent, Make creates it, and
        // SetParent puts it under a level-piece prefab root, which makes it part of that prefab.
        var go = parent == null ? Engine.Prefab(name) : Make(name, x, y, parent, "Finish");
        // Needed for the Engine.Prefab branch, which gets no tag argument. The Make branch already
        // has "Finish".
        go.tag = "Finish";
        go.AddComponent<CircleCollider2D>().radius = 0.5f;
        go.AddComponent<PointEffector2D>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animation>();
        // The right and left force areas are trigger boxes one unit either side of the platform
        // centre. DeadLine receives both, plus the shared hook prefab.
        var right = Make("ForceRight", 1, 0, go.transform);
        var left = Make("ForceLeft", -1, 0, go.transform);
        foreach (var field in new[] { right, left })
        {
            field.AddComponent<BoxCollider2D>().isTrigger = true;
            field.AddComponent<AreaEffector2D>();
        }
        var dl = go.AddComponent<DeadLine>();
        dl.hook = hook; dl.ForceRight = right; dl.ForceLeft = left;
        // Only the names containing "Rotate" match: RotatePlatformSmall, RotatePlatformMiddle and
        // RotatePlatformBig. They get a RotateUp with distance 3, speed 2 and the upward direction
        // (0,1,0).
        if (name.Contains("Rotate"))
        {
            var r = go.AddComponent<RotateUp>();
            r.distance = 3; r.speedMove = 2;
            SetField(r, "direction", new Vector3(0, 1, 0));
        }
        // Only standalone prefabs get their own Destroyer. Platforms inside a level piece do not,
        // and the piece root gets one in Pieces.
        if (parent == null) go.AddComponent<Destroyer>();
        return go;
    }

    static GameObject MakeCoin(Transform parent, float x, float y)
    {
        var go = parent == null ? Engine.Prefab("Coin") : Make("Coin", x, y, parent);
        go.tag = "Coin";
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        var c = go.AddComponent<InGameCoin>();
        var frames = SpriteSet("coin", 12);
        // InGameCoin's frame fields are named Sprite1 to Sprite12, and they are filled with coin0
        // to coin11 in that order.
        for (int i = 0; i < 12; i++) SetField(c, "Sprite" + (i + 1), frames[i]);
        if (parent == null) go.AddComponent<Destroyer>();
        return go;
    }

    static GameObject MakeHazard(Transform parent, float x, float y)
    {
        var go = parent == null ? Engine.Prefab("Hazard") : Make("Hazard", x, y, parent);
        go.tag = "Hazard";
        go.AddComponent<CircleCollider2D>().radius = 0.7f;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<global::Hazard>();
        if (parent == null) go.AddComponent<Destroyer>();
        return go;
    }

    // A level piece: platforms with a coin above and, in the bigger ones, a hazard below.
    static GameObject[] Pieces(string kind, int count, int platforms, GameObject hook)
    {
        // For example, Pieces("Big", 11, 2, hook) gives the prefabs BigLevel0 to BigLevel10. Each
        // has a PlatformMiddle at x 0 and a PlatformBig at x 12, a coin at (0,3) and a hazard at
        // (6,-4).
        return Enumerable.Range(0, count).Select(i =>
        {
            var root = Engine.Prefab(kind + "Level" + i);
            // Platforms alternate Middle, Big, Middle and so on, 12 units apart. Three platforms
            // sit at x 0, 12 and 24.
            for (int p = 0; p < platforms; p++) Platform(p % 2 == 0 ? "PlatformMiddle" : "PlatformBig", root.transform, hook, p * 12, 0);
            MakeCoin(root.transform, 0, 3);
            // Only pieces with more than one platform get a hazard, so the Small pieces have none.
            if (platforms > 1) MakeHazard(root.transform, 6, -4);
            root.AddComponent<Destroyer>();
            return root;
        }).ToArray();
    }

    static Prefabs MakePrefabs()
    {
        // The node and hook prefabs are made once per build. Every platform made below, both
        // standalone and in pieces, gets this same hook.
        var node = Engine.Prefab("RopeNode");
        node.AddComponent<HingeJoint2D>();
        node.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var hook = Engine.Prefab("Hook");
        hook.AddComponent<LineRenderer>();
        hook.AddComponent<HingeJoint2D>();
        var rope = hook.AddComponent<RopeScript>();
        rope.nodePrefab = node; rope.speed = 20;

        var p = new Prefabs
        {
            Small = Platform("PlatformSmall", null, hook),
            Middle = Platform("PlatformMiddle", null, hook),
            Big = Platform("PlatformBig", null, hook),
            Coin = MakeCoin(null, 0, 0),
            Hazard = MakeHazard(null, 0, 0),
            Portal = Engine.Prefab("Portal"),
            Box = Engine.Prefab("Box"),
        };
        // Levels holds the three plain platform prefabs, and RotatingUp holds the three rotating
        // ones.
        p.Levels = new[] { p.Small, p.Middle, p.Big };
        p.RotatingUp = new[] { Platform("RotatePlatformSmall", null, hook), Platform("RotatePlatformMiddle", null, hook), Platform("RotatePlatformBig", null, hook) };
        // The portal's tag is lower-case "portal". Tag comparisons match the exact string.
        p.Portal.tag = "portal";
        p.Portal.AddComponent<CircleCollider2D>().radius = 1.5f;
        p.Portal.AddComponent<Animation>();
        p.Box.AddComponent<Rigidbody2D>();
        p.Box.AddComponent<BoxCollider2D>();
        // The box gets a Destroyer, but the portal does not.
        p.Box.AddComponent<Destroyer>();
        // Small pieces have 1 platform (15 prefabs), Big pieces have 2 (11 prefabs) and SuperBig
        // pieces have 3 (7 prefabs).
        p.SmallLevels = Pieces("Small", 15, 1, hook);
        p.BigLevels = Pieces("Big", 11, 2, hook);
        p.SuperBigLevels = Pieces("SuperBig", 7, 3, hook);
        return p;
    }

    class Common
    {
        public GameObject Ball, Camera, Part, PartPlayer, Trail, Pause, ScoreText, Restart, Revive;
    }

    // What every scene has: camera with the spawn and destroy points, ball, score, pause, death
    // screen and backgrounds.
    static Common BuildCommon()
    {
        var c = new Common();
        // Orthographic size 10 is half the view height. With the camera at y 5, the view spans
        // world y -5 to 15.
        c.Camera = Make("Main Camera", 0, 5, null, "MainCamera", -10);
        c.Camera.AddComponent<Camera>().orthographicSize = 10;
        c.Camera.AddComponent<Animation>();
        cam = c.Camera.transform;
        // Both points move with the camera, 25 units ahead and behind it. With the camera at x 0,
        // they sit at world x 25 and -25.
        Make("GenPoint", 25, 0, cam);
        Make("DestroyPoint", -25, 0, cam);

        // Each background is three 40-unit tiles at local x -40, 0 and 40, matching backgroundSize
        // 40. A tile's name is its tag plus an index, for example fireback2.
        foreach (var (name, tag) in new[] { ("Background", "mainback"), ("FireBackground", "fireback") })
        {
            var back = Make(name, 0, 0);
            var s = back.AddComponent<Scrolling>();
            s.scrolling = true; s.backgroundSize = 40;
            for (int i = 0; i < 3; i++)
            {
                // Local z 10 keeps the tiles behind the ball, which is at z -1.
                var tile = Make(tag + i, -40 + 40 * i, 5, back.transform, tag, 10);
                tile.AddComponent<SpriteRenderer>();
                tile.AddComponent<Animation>();
            }
        }

        // The ball starts at (0,8). The "Player" tag is how Commands and the scripts find it.
        c.Ball = Make("Player", 0, 8, null, "Player", -1);
        c.Ball.AddComponent<Rigidbody2D>();
        c.Ball.AddComponent<CircleCollider2D>().radius = 0.5f;
        c.Ball.AddComponent<SpriteRenderer>();
        c.Ball.AddComponent<TrailRenderer>();
        c.Ball.AddComponent<AudioSource>();
        c.Ball.AddComponent<Animation>();
        c.Part = Particles("DeathParticles");
        c.PartPlayer = Particles("FireParticles");
        c.PartPlayer.AddComponent<Animation>();
        c.Trail = Make("Trail", 0, 0);
        c.Trail.AddComponent<TrailRenderer>();
        c.Trail.AddComponent<Animation>();

        // Only the score text starts as "0". The bonus and perfect texts start empty, so Status
        // leaves them out until something sets them.
        c.ScoreText = Text("score", 0, 8, "0", null, "currentScore");
        var score = c.ScoreText.AddComponent<CurrentScore>();
        score.fire = new AudioClip("fire"); score.perfect = new AudioClip("perfect");
        Text("best", 8, 8, "0").AddComponent<Score>();
        Text("bonus", 0, 5, "", null, "bonus");
        Text("perfect", 0, 4, "", null, "perfect");

        c.Pause = Ui("pause", -15, 8, null, "pause");
        var pause = c.Pause.AddComponent<pause>();
        pause.point = Make("PausePoint", -12, 6, cam);
        pause.taptocont = Text("taptocontinue", 0, 3, "tap to continue");
        // Deactivated straight after creation, so the prompt stays hidden until the pause script
        // turns it on. GameObject.Find cannot see it while it is inactive.
        pause.taptocont.SetActive(false);

        // BLUR, ScoreT, ScoreIMG and circ are handed to both Restart and Resume, so the two
        // scripts act on one shared set of death-screen objects.
        var blur = Ui("BLUR", 0, 0);
        var scoreT = Ui("ScoreT", 0, 2);
        var scoreImg = Sprited("ScoreIMG", 0, 2);
        var circ = Ui("circ", 0, 0);
        // The restart and revive buttons sit at (-5,-3) and (5,-3) under the camera.
        c.Restart = Button("restart", -5, -3, cam);
        var restart = c.Restart.AddComponent<Restart>();
        c.Revive = Button("revive", 5, -3, cam);
        var resume = c.Revive.AddComponent<Resume>();
        restart.Cam = c.Camera; restart.score = scoreT; restart.BLUR = blur; restart.Revive = c.Revive;
        restart.scoreIMG = scoreImg; restart.circ = circ;
        resume.restart = c.Restart; resume.BLUR = blur; resume.ScoreT = scoreT; resume.ScoreTIMG = scoreImg;
        resume.player = c.Ball; resume.trail = c.Trail; resume.circ = circ;
        return c;
    }

    static void BuildGame(string scene)
    {
        // MakePrefabs makes no Ui objects, so it can run before BuildCommon sets cam.
        var p = MakePrefabs();
        var c = BuildCommon();
        var player = c.Ball.AddComponent<newPlayer>();
        // Force 30 matches the PlayerScript the main scene gives the ball.
        player.part = c.Part; player.partPlayer = c.PartPlayer; player.Trail = c.Trail; player.cam = c.Camera; player.force = 30;
        Make("SceneStarts", 0, 0).AddComponent<SceneStarts>().player = c.Ball;

        // The generator starts at (10,8) with z -1, the same depth as the ball.
        var gen = Make("Generator", 10, 8, null, "Untagged", -1);
        // Transform.Find looks at direct children, and GenPoint is one of the camera's.
        var genPoint = cam.Find("GenPoint");
        switch (scene)
        {
            case "SceneEasy":
                var easy = gen.AddComponent<GenEasy>();
                easy.Levels = p.Levels; easy.SmallLevels = p.SmallLevels; easy.Portal = p.Portal; easy.Box = p.Box; easy.GenPoint = genPoint;
                break;
            case "SceneNormal":
                var normal = gen.AddComponent<GenNormal>();
                normal.Levels = p.Levels; normal.SmallLevels = p.SmallLevels; normal.RotatingUpLevels = p.RotatingUp;
                normal.Portal = p.Portal; normal.Box = p.Box; normal.GenPoint = genPoint;
                break;
            case "SceneHard":
                var hard = gen.AddComponent<GenHard>();
                hard.Levels = p.Levels; hard.SmallLevels = p.SmallLevels; hard.BigLevels = p.BigLevels; hard.RotatingUpLevels = p.RotatingUp;
                hard.Portal = p.Portal; hard.Box = p.Box; hard.Gold = p.Coin; hard.GenPoint = genPoint;
                break;
            case "SceneMaster":
                var master = gen.AddComponent<GenMaster>();
                master.Levels = p.Levels; master.SmallLevels = p.SmallLevels; master.BigLevels = p.BigLevels; master.SuperBigLevels = p.SuperBigLevels;
                master.RotatingUpLevels = p.RotatingUp; master.Portal = p.Portal; master.Box = p.Box; master.Gold = p.Coin; master.GenPoint = genPoint;
                break;
            // The default case covers SceneImpossible. GenImpossible gets no Portal, unlike the
            // other four generators.
            default:
                var imp = gen.AddComponent<GenImpossible>();
                imp.Levels = p.Levels; imp.SmallLevels = p.SmallLevels; imp.BigLevels = p.BigLevels; imp.SuperBigLevels = p.SuperBigLevels;
                imp.RotatingUpLevels = p.RotatingUp; imp.Box = p.Box; imp.Gold = p.Coin; imp.GenPoint = genPoint;
                break;
        }
    }

    static void BuildMain()
    {
        var p = MakePrefabs();
        var c = BuildCommon();
        
        // The opening stage: one platform of each size, a coin and a hazard, then the spawner.
        foreach (var (prefab, x, y) in new[] { (p.Small, 8f, 9f), (p.Middle, 20f, 9f), (p.Big, 34f, 9f), (p.Coin, -8f, 12f), (p.Hazard, -16f, 12f) })
            UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, -1), Quaternion.identity);
        // The generator starts at x 46, past the opening stage's farthest platform, PlatformBig at
        // x 34.
        var gen = Make("Generator", 46, 9, null, "Untagged", -1).AddComponent<GenBegin>();
        // The begin generator draws only from the small and middle platforms, and its coin field
        // is the lower-case "gold".
        gen.Levels = new[] { p.Small, p.Middle }; gen.Portal = p.Portal; gen.Box = p.Box; gen.gold = p.Coin;
        gen.GenPoint = cam.Find("GenPoint");

        var music = Make("music", 0, 0, null, "music");
        var m = music.AddComponent<music>();
        m.a1 = new AudioClip("music1"); m.a2 = new AudioClip("musicHard");
        var source = music.AddComponent<AudioSource>();
        // isPlaying is set directly, so the music counts as playing without Play being called.
        source.clip = m.a1; source.volume = 0.5f; source.isPlaying = true;

        var test = Particles("MenuParticles");
        // The menu particles play from the start. They are handed to Shop, Settings and
        // PlayerScript as "test".
        test.GetComponent<ParticleSystem>().Play();
        var coinParticles = Particles("CoinParticles");
        var coins = Text("coins", 14, 8, "0").AddComponent<Coins>();
        coins.part = coinParticles;

        // Menu: the buttons below the ball's Point, the shop, settings and premium panels.
        var menu = Make("Menu", 0, 0, cam);
        // Menu is made with Make rather than Ui, so its layer is set by hand. Its children made
        // with Ui get the UI layer anyway.
        menu.layer = Physics2D.UILayer;
        var m1 = menu.transform;
        // Found by name, so this needs BuildCommon's BLUR to be active when this line runs.
        var blur = GameObject.Find("BLUR");
        // Point sits 3 units below the camera centre and becomes PlayerScript's Point.
        var point = Make("Point", 0, -3, cam);
        var texts = Make("Texts", 0, 0, m1);
        var title = Text("title", 0, 6, "", texts.transform);
        // Adding a RectTransform swaps the title's plain Transform for a RectTransform. The swap
        // keeps its position, parent and children.
        title.AddComponent<RectTransform>();
        title.AddComponent<MenuText>();
        var txt1 = Text("BeginText", 0, 1, "tap to start", m1);
        var txt2 = Text("TutorialText", 0, 0.5f, "", m1);

        // Shop.
        var shopButton = Button("shop", -10, -6, m1, "MenuButtons");
        var shop = shopButton.AddComponent<Shop>();
        var scrollView = Ui("ScrollView", 0, 0, m1);
        var scrollRect = scrollView.AddComponent<ScrollRect>();
        var content = Ui("Content", 0, 0, scrollView.transform);
        // The RectTransform is what Commands.Drag moves. Drag finds this object by the name
        // "Content", so the name must stay.
        content.AddComponent<RectTransform>();
        // The single shop panel prefab is 100 by 100 and tagged "Ball". SnapScrolling gets it as
        // panPrefabBall.
        var panel = Engine.Prefab("Panel");
        panel.tag = "Ball"; panel.layer = Physics2D.UILayer;
        panel.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        panel.AddComponent<Image>();
        panel.AddComponent<Animation>();
        var check = Engine.Prefab("Check");
        check.AddComponent<SpriteRenderer>();
        check.AddComponent<Animation>();
        var partPremium = Engine.Prefab("PremiumBallParticles");
        // The premium particle sheet starts with one vipSheet sprite.
        partPremium.AddComponent<ParticleSystem>().sheetSprites.Add(new Sprite("vipSheet"));
        var snap = content.AddComponent<SnapScrolling>();
        snap.partPremium = partPremium; snap.sprites = SpriteSet("vipSheet", 4);
        snap.panOffset = 50; snap.snapSpeed = 10; snap.scaleOffset = 1; snap.scaleSpeed = 10;
        snap.panPrefabBall = panel; snap.shop = shopButton; snap.check = check.transform; snap.content = content; snap.scrollRect = scrollRect;
        // There are 25 ball skins, ball0 to ball24. Buy receives this same array as Skins.
        snap.spritesBalls = SpriteSet("ball", 25);
        // The five VIP sets hold 3, 3, 3, 3 and 2 sprites, and Premium receives the same arrays.
        snap.spr1 = SpriteSet("vipA", 3); snap.spr2 = SpriteSet("vipB", 3); snap.spr3 = SpriteSet("vipC", 3); snap.spr4 = SpriteSet("vipD", 3); snap.spr5 = SpriteSet("vipE", 2);

        var buyButton = Button("buy", 0, -3.5f, m1, "buy");
        var addCoin = Button("AddCoin", 6, -1.5f, m1);
        var ac = addCoin.AddComponent<adcoin>();
        ac.part = coinParticles;
        var adv = Button("Adv", -6, -1.5f, m1);
        var adButton = adv.AddComponent<AdPurchaseButton>();
        // The ad button's snap is the Content object, the same object the shop and buy scripts
        // get.
        adButton.buy = buyButton; adButton.snap = content;
        var coinIcon = Sprited("CoinIcon", 6, -3, m1);
        var adIcon = Sprited("AdIcon", 7, -3, m1);
        var direction = Sprited("Direction", -6, -3, m1);
        var unlock = Sprited("Unlock", -7, -3, m1);
        var adUnlock = Sprited("AdUnlockIcon", -5, -3, m1);
        var shopBall = Ui("ShopBall", 0, 0, m1);
        var cancel = Button("cancel", 15, 6, m1);
        // Shop and ShopCancel get the same icons, buttons and particles, so opening and cancelling
        // act on one set. Content is given to Shop twice, as scrlBall and as snap.
        shop.BLUR = blur; shop.Cancl = cancel; shop.scrlBall = content; shop.ball = shopBall; shop.test = test; shop.snap = content;
        shop.coin = coinIcon; shop.AddCoin = addCoin; shop.adv = adIcon; shop.Adv = adv; shop.direction = direction; shop.unlock = unlock; shop.ad = adUnlock;
        var sc = cancel.AddComponent<ShopCancel>();
        sc.BLUR = blur; sc.scrl = content; sc.shop = shopButton; sc.ball = shopBall; sc.coin = coinIcon; sc.AddCoin = addCoin;
        sc.adv = adIcon; sc.Adv = adv; sc.direction = direction; sc.unlock = unlock; sc.ad = adUnlock; sc.test = test;

        var purchaser = Make("Purchaser", 0, 0).AddComponent<Purchaser>();
        var buy = buyButton.AddComponent<Buy>();
        buy.buy100 = new Sprite("price100"); buy.buy200 = new Sprite("price200"); buy.buy250 = new Sprite("price250"); buy.buy300 = new Sprite("price300");
        buy.contvip = new Sprite("vip"); buy.Use = new Sprite("use"); buy.Nothing = new Sprite("nothing"); buy.Checked = new Sprite("checked");
        buy.scrl = content; buy.shop = shopButton; buy.partBuying = Particles("BuyParticles"); buy.coin = coinIcon; buy.success = new AudioClip("success");
        buy.player = c.Ball; buy.pur = purchaser.gameObject; buy.Skins = snap.spritesBalls;
        // Colour i is (1, 1 - i/25, i/25), one per skin. Index 0 gives (1,1,0), and index 24 gives
        // (1,0.04,0.96).
        buy.colors = Enumerable.Range(0, 25).Select(i => new Color(1, 1 - i / 25f, i / 25f)).ToArray();
        // The same icon objects fill several fields. adIcon is both adv and anima, and adUnlock is
        // both ad and animaa.
        buy.anim = coinIcon; buy.AddCoin = addCoin; buy.adv = adIcon; buy.anima = adIcon; buy.Adv = adv;
        buy.direction = direction; buy.unlock = unlock; buy.ad = adUnlock; buy.animaa = adUnlock; buy.animf = unlock;

        // Settings.
        var settings = Button("settings", 10, -6, m1, "MenuButtons").AddComponent<Settings>();
        // The settings cancel button sits at (15,4), two units below the shop's cancel button.
        var settingsCancel = Button("SettingsCancel", 15, 4, m1);
        settings.BLUR = blur; settings.Cancl = settingsCancel; settings.test = test;
        var sc2 = settingsCancel.AddComponent<SettingsCancel>();
        sc2.BLUR = blur; sc2.test = test;
        // The three setting buttons, sound, rate and restore, are stacked at x 12 and y -2, 0 and
        // 2, all tagged "SettingButtons".
        var audio = Button("sound", 12, -2, m1, "SettingButtons").AddComponent<Audio>();
        audio.VolumeOn = new Sprite("volumeOn"); audio.VolumeOff = new Sprite("volumeOff");
        Button("rate", 12, 0, m1, "SettingButtons").AddComponent<Rate>();
        // Restore and BuyIAP both get the one Purchaser object.
        Button("restore", 12, 2, m1, "SettingButtons").AddComponent<Restore>().pur = purchaser.gameObject;

        // Premium panel.
        var premium = Button("premium", -5, -6, m1, "MenuButtons").AddComponent<Premium>();
        var buyIap = Button("Buying4.99", -12, 2, m1).AddComponent<BuyIAP>();
        buyIap.pur = purchaser.gameObject; buyIap.nothing = new Sprite("nothing");
        // The link runs both ways: the purchaser holds the buy button, and the button holds the
        // purchaser.
        purchaser.GObuying = buyIap.gameObject;
        var premiumCancel = Button("BuyingCancel", 15, 2, m1);
        premiumCancel.AddComponent<PremiumCancel>().premium = premium.gameObject;
        premium.BuyingPage = Ui("BuyingPage", 0, 0, m1); premium.BLUR = blur; premium.Cancel = premiumCancel; premium.BuyButton = buyIap.gameObject;
        // Every icon is a UI child of the menu with an Image, so it has an Image to show.
        GameObject Icon(string name) { var g = Ui(name, 0, 0, m1); g.AddComponent<Image>(); return g; }
        premium.G20 = Icon("G20"); premium.G21 = Icon("G21"); premium.G22 = Icon("G22"); premium.G23 = Icon("G23"); premium.G24 = Icon("G24");
        premium.Text = Ui("premiumText", 0, 0, m1);
        premium.pack1 = Ui("pack1", 0, 0, m1); premium.pack2 = Ui("pack2", 0, 0, m1); premium.pack3 = Ui("pack3", 0, 0, m1);
        // These particle objects have a parent, so they go through Ui and land under the menu.
        premium.test = Particles("PremiumParticles", m1);
        premium.partVIP = Particles("partVIP", m1); premium.partNOADS = Particles("partNOADS", m1);
        premium.partSKINS = Particles("partSKINS", m1); premium.partLEVELS = Particles("partLEVELS", m1);
        premium.master = Ui("premiumMaster", 0, 0, m1); premium.imp = Ui("premiumImpossible", 0, 0, m1);
        // Premium shares SnapScrolling's VIP sprite arrays rather than getting copies.
        premium.spr1 = snap.spr1; premium.spr2 = snap.spr2; premium.spr3 = snap.spr3; premium.spr4 = snap.spr4; premium.spr5 = snap.spr5;

        // Hard and master level buttons: tapped above and left of their point.
        var levelPoint = Make("LevelPoint", -13, 7.5f, cam);
        // The hard and master buttons share one spot at (-15,9) and one LevelPoint at (-13,7.5).
        var hardButton = Ui("hardlevels", -15, 9);
        // Alpha 0 makes the button image fully transparent.
        hardButton.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        var hl = hardButton.AddComponent<hardlevels>();
        hl.player = c.Ball; hl.point = levelPoint;
        var masterButton = Ui("masterlevels", -15, 9);
        masterButton.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        var ml = masterButton.AddComponent<masterlevels>();
        ml.player = c.Ball; ml.point = levelPoint;

        // Only the main scene puts PlayerScript on the ball. The game scenes add newPlayer in
        // BuildGame.
        var ps = c.Ball.AddComponent<PlayerScript>();
        ps.Point = point; ps.txt1 = txt1; ps.txt2 = txt2; ps.currentScore = c.ScoreText; ps.PauseButton = c.Pause;
        // Menus holds just the one menu object.
        ps.Coin = new AudioClip("coin"); ps.Menus = new[] { menu }; ps.Texts = texts; ps.part = c.Part; ps.test = test;
        ps.partPlayer = c.PartPlayer; ps.Trail = c.Trail; ps.C = Ui("Circle", 0, -1); ps.cam = c.Camera; ps.force = 30;
        ps.hardlevels = hardButton; ps.direction = Sprited("hardDirection", -14, 9); ps.hard = Text("hardText", -15, 9.5f, "");
        ps.anim2 = Ui("hardAdAnim", -16, 9); ps.adv = Sprited("hardAd", -16, 9);
        ps.masterlevels = masterButton; ps.master = Text("masterText", -15, 9.5f, "");
    }
}
