// The game's three scenes, built in code as Unity would load them: every script placed, with the fields
// that its code reads set as the inspector would. Plain boxes, no art.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The keys must match the names passed to SceneManager.LoadScene, and Engine.Load runs the
    /// builder at the end of the frame that asked for it. While a builder runs, AddComponent and
    /// SetActive call no Awake or OnEnable. Load refreshes the new roots only after the builder
    /// returns, so every field set here is in place before any script's Awake, OnEnable or Start.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Menu"] = BuildMenu;
        Engine.scenes["ZombieFight"] = BuildGame;
        Engine.scenes["Engame"] = BuildEnd;
    }

    static void BuildMenu()
    {
        var music = new GameObject("Music");
        var audio = music.AddComponent<AudioSource>();
        audio.Play();
        music.AddComponent<DontDestroy>().thisthing = audio;
        // potato holds the key that the game scene is registered under in Register.
        new GameObject("Menu").AddComponent<Menu>().potato = "ZombieFight";
        HighscoreText();
        var iap = new GameObject("IAP");
        iap.AddComponent<IAP>();
        iap.AddComponent<AccessIAP>();
        iap.AddComponent<IAPBUTTONS>();
    }

    static void BuildEnd()
    {
        new GameObject("Ads").AddComponent<Ads>();
        HighscoreText();
        new GameObject("Menu").AddComponent<Menu>().potato = "ZombieFight";
    }

    static void BuildGame()
    {
        // Box gives Birdy no box collider because w is 0. Its only collider is the 0.5 x 0.5
        // capsule added below, which the trigger test measures like a box.
        var birdy = Box("Birdy", 0, 0, null, 0, 0);
        var move = birdy.AddComponent<Movement>();
        birdy.AddComponent<Rigidbody2D>();
        birdy.AddComponent<CapsuleCollider2D>().size = new Vector2(0.5f, 0.5f);
        birdy.AddComponent<Animator>();
        move.x = 1;
        move.speed = 2;
        move.jumpf = 5;
        // Startpos is a root, so it stays where it is made. Flame and Bubble are children of
        // Birdy, so their positions follow it, with Flame 0.4 to its left.
        move.Startpos = Box("Startpos", 0, 0, null, 0, 0);
        move.Rocket = Box("Flame", -0.4f, 0, birdy.transform, 0, 0);
        move.shield = Box("Bubble", 0, 0, birdy.transform, 0, 0);
        move.startext = Label("StartText", "Click to start").gameObject;
        move.scoret = Label("Score", "0");
        // All four sources are on one object, and GetComponent<AudioSource> would give only the
        // first, so each field is set to its own source here.
        move.flap = birdy.AddComponent<AudioSource>();
        move.deathsound = birdy.AddComponent<AudioSource>();
        move.dashsound = birdy.AddComponent<AudioSource>();
        move.scoresound = birdy.AddComponent<AudioSource>();

        var cam = Box("Main Camera", 0, 0, null, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<Movecamera>().player = birdy;
        // These children of the camera move with it: Genpoint is 10 ahead, Platformdest 10 behind,
        // and Reposition, a 40 x 1 collider, 6 below.
        var genpoint = Box("Genpoint", 10, 0, cam.transform, 0, 0);
        Box("Platformdest", -10, 0, cam.transform, 0, 0);
        Box("Reposition", 0, -6, cam.transform, 40, 1);

        var gen = Box("PlatformGen", 4, 0, null, 0, 0).AddComponent<PlatformGen>();
        gen.genpoint = genpoint.transform;
        gen.player = birdy;
        gen.min = 1;
        gen.max = 2;
        gen.thePooler = new[] { Pool("GroundPool", Ground()), Pool("TowerPool", Tower()), Pool("MovingPool", Moving()) };

        var falling = Box("Object2", 0, 0, null, 0, 0);
        // Its position is relative to Object2, 4 above it. Many objects are named Enemy, and
        // GameObject.Find returns the first active one in creation order.
        var enemy = Box("Enemy", 0, 4, falling.transform, 0.4f, 0.4f);
        // Rotate's y is left at 0, so its Update turns the object by 0 degrees each frame.
        enemy.AddComponent<Rotate>();
        enemy.AddComponent<Object1>().player = birdy;
        var object2 = falling.AddComponent<Object2>();
        object2.child = enemy;
        object2.player = birdy;
    }

    // A platform template: inactive, 3 wide, to be copied by its Pooler.
    static GameObject Platform(string name)
    {
        var platform = Box(name, 0, 0, null, 3, 0.3f);
        platform.AddComponent<PlatformDest>();
        // While inactive, neither the template nor its children join trigger contacts or get
        // Update, and its behaviours get no Awake. A copy starts inactive too, and its behaviours
        // get Awake and OnEnable when the copy is activated.
        platform.SetActive(false);
        return platform;
    }

    static GameObject Ground()
    {
        var ground = Platform("Ground");
        var coin = ground.AddComponent<Coin>();
        coin.coin = Box("Coin", -0.5f, 0.5f, ground.transform, 0.4f, 0.4f);
        coin.coin.AddComponent<CoinChild>();
        coin.rocket = Box("Rocket", -0.5f, 0.3f, ground.transform, 0.4f, 0.4f);
        coin.x1 = -0.3f;
        coin.x2 = 0.8f;
        coin.kappa = 3;
        ground.AddComponent<Cactus>().cactus = Box("Enemy", 1, 0.4f, ground.transform, 0.4f, 0.6f);
        return ground;
    }

    static GameObject Tower()
    {
        var tower = Platform("Tower");
        var parts = tower.AddComponent<ActivTower>();
        parts.a = Box("Enemy", -1, 0.7f, tower.transform, 0.4f, 0.6f);
        parts.b = Box("Enemy", -1, 1.5f, tower.transform, 0.4f, 0.6f);
        parts.c = Box("Enemy", 1, 0.7f, tower.transform, 0.4f, 0.6f);
        parts.d = Box("Enemy", 1, 1.5f, tower.transform, 0.4f, 0.6f);
        Box("Enemy", 0, 0, tower.transform, 0.3f, 0.3f).AddComponent<Obstacle1>();
        var group = Box("Spawn", 0, 0, tower.transform, 0, 0);
        Box("Shield", -0.5f, 0.3f, group.transform, 0.4f, 0.4f);
        var creature = Box("Enemy", 0.5f, 0.6f, group.transform, 0.4f, 0.4f);
        creature.AddComponent<Creature>();
        creature.AddComponent<Rigidbody2D>();
        tower.AddComponent<DoISpawn>().thegen = group;
        return tower;
    }

    static GameObject Moving()
    {
        var moving = Platform("Moving");
        var updown = Box("Enemy", -1, 0, moving.transform, 0.4f, 0.4f);
        var mover = updown.AddComponent<Moveupdown1>();
        mover.speed = 0.5f;
        mover.time = 1;
        var g16 = moving.AddComponent<OnEnableG16>();
        g16.a1 = updown;
        g16.a2 = 0.5f;
        var circling = Box("Enemy", 1, 1, moving.transform, 0.4f, 0.4f);
        // RotateAround's speed is left at 0, so the object keeps its place at (1, 1) from the
        // platform.
        circling.AddComponent<RotateAround>();
        moving.AddComponent<LeftAndRightRandom>().child = circling;
        var coin = Box("Coin", 0, 0.4f, moving.transform, 0.4f, 0.4f);
        coin.AddComponent<CoinChild>();
        moving.AddComponent<Ground21>().theCoin = coin;
        return moving;
    }

    static Pooler Pool(string name, GameObject template)
    {
        var pooler = new GameObject(name).AddComponent<Pooler>();
        pooler.pooledObject = template;
        pooler.pooledAmount = 3;
        return pooler;
    }

    // An object at (x, y), under parent when one is given, with a w x h BoxCollider2D when w > 0.
    static GameObject Box(string name, float x, float y, Transform parent, float w, float h)
    {
        var box = new GameObject(name);
        // The parent is set before localPosition, so (x, y) is relative to the parent. The parent
        // setter keeps the world position, so doing these the other way round would make (x, y)
        // world coordinates.
        box.transform.parent = parent;
        box.transform.localPosition = new Vector3(x, y, 0);
        if (w > 0)
            box.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return box;
    }

    static void HighscoreText()
    {
        var text = Label("Highscore", "");
        text.gameObject.AddComponent<Highscore>().highscore = text;
    }

    static Text Label(string name, string text)
    {
        // Labels are roots at the origin with no collider, and Program's Print finds StartText,
        // Score and Highscore by these names.
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
