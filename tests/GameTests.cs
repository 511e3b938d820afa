using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job (J1-J13 in shared/jobs.md) through the example's scenes, then the rules the jobs rest on.
public class GameTests
{
    /// <summary>
    /// Runs Engine.Reset and Scenes.Register before setup, and setup before the scene loads, so
    /// values setup writes (the Highscore of 42 in J1, the ad counters in End) are in place when
    /// the new scene first reads them. The two frames let the loaded scene settle before a test
    /// asserts anything.
    /// </summary>
    static void Load(string scene, Action setup = null)
    {
        Engine.Reset();
        Scenes.Register();
        setup?.Invoke();
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    /// <summary>
    /// Time in these tests is counted in Engine.Frame steps: J2's 60 and 300 are frame counts, not
    /// seconds.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Console text is what the tests observe for effects with no scene object, such as opening a
    /// link, a leaderboard report, an ad or a payment result. The finally block puts the old writer
    /// back even when act throws, so a failed assertion inside act does not leave later output
    /// captured.
    /// </summary>
    static string Output(Action act)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// These properties look the object up again on every use, so after a scene load they return
    /// the new scene's objects, not those of the scene that was replaced.
    /// </summary>
    static GameObject Birdy => GameObject.Find("Birdy");
    static Movement Bird => Birdy.GetComponent<Movement>();
    static string Scene => SceneManager.GetActiveScene().name;
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static PlatformGen Gen => GameObject.Find("PlatformGen").GetComponent<PlatformGen>();

    // A run started by a click, the falling hazard put away so that only what a test brings can kill the bird.
    static void Play()
    {
        Load("ZombieFight");
        GameObject.Find("Object2").SetActive(false);
        Input.Click();
        Frames(1);
    }

    // A pickup or enemy of that name, on the bird.
    static GameObject Touch(string name)
    {
        var thing = new GameObject(name);
        // The object is placed on the bird and given a collider so that the overlap is found on
        // the next frame; callers run Frames(1) right after, and the name alone decides which
        // effect the bird applies.
        thing.transform.position = Birdy.transform.position;
        thing.AddComponent<BoxCollider2D>();
        return thing;
    }

    [Fact]
    public void J1_MenuShowsHighscorePlaysAndOpensMusic()
    {
        // The setup writes Highscore before Menu loads, so the text checked next can only come
        // from the stored value.
        Load("Menu", () => PlayerPrefs.SetInt("Highscore", 42));
        Assert.Equal("42", Text("Highscore"));
        Assert.Contains("Open URL: https://music.example/channel", Output(() => GameObject.Find("Menu").SendMessage("Music")));
        // SendMessage calls the handler the way a button would; the scene change only shows after
        // the next frame.
        GameObject.Find("Menu").SendMessage("Warcraft");
        Frames(1);
        Assert.Equal("ZombieFight", Scene);
        Assert.NotNull(Birdy);
    }

    [Fact]
    public void J2_MusicSurvivesLoadsFadesInGameAndComesBack()
    {
        Load("Menu");
        // The AudioSource is taken from Menu and kept, so later checks prove the same source
        // carries on across loads.
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        SceneManager.LoadScene("ZombieFight");
        Frames(60);
        // The volume is checked at points: near 0.8 after 60 frames in ZombieFight, 0 after 300
        // more, then back to about 0.6 after 360 frames in Engame.
        Assert.InRange(music.volume, 0.79f, 0.87f);
        Frames(300);
        Assert.Equal(0, music.volume);
        SceneManager.LoadScene("Engame");
        Frames(360);
        Assert.Same(music, GameObject.Find("Music").GetComponent<AudioSource>());
        Assert.InRange(music.volume, 0.6f, 0.641f);
    }

    [Fact]
    public void J3_ClickStartsRunAndCamera()
    {
        Load("ZombieFight");
        GameObject.Find("Object2").SetActive(false);
        // Without a click the camera must not move: after 30 frames its x is still 0.
        Frames(30);
        Assert.Equal(0, GameObject.Find("Main Camera").transform.position.x);
        Input.Click();
        Frames(60);
        Assert.Null(GameObject.Find("StartText"));
        Assert.True(Bird.gameStart);
        Assert.InRange(GameObject.Find("Main Camera").transform.position.x, 0.98f, 1.02f);
        Assert.InRange(Camera.main.fieldOfView, 54, 55);
    }

    [Fact]
    public void J4_SteerFlipReleaseAndJump()
    {
        Play();
        // D is held for 30 frames and then released; x stays near 1 through the next 30 frames, so
        // movement stops on release.
        Input.Press(KeyCode.D);
        Frames(30);
        Input.Release(KeyCode.D);
        Frames(30);
        Assert.InRange(Birdy.transform.position.x, 0.99f, 1.01f);
        // A held for 16 frames brings x back to 0.5 and sets localScale.x to -1, so the sprite
        // faces the way it moves.
        Input.Press(KeyCode.A);
        Frames(16);
        Assert.InRange(Birdy.transform.position.x, 0.49f, 0.51f);
        Assert.Equal(-1, Birdy.transform.localScale.x);
        Input.Press(KeyCode.Space);
        Frames(1);
        // One frame of Space sets the vertical velocity to exactly jumpf.
        Assert.Equal(Bird.jumpf, Birdy.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(Bird.flap.isPlaying);
    }

    [Fact]
    public void J5_DashMovesThreeTimesSpeedTheWayItFaces()
    {
        Play();
        // The bird is turned left and released before the dash, so the dash must follow the facing
        // alone and ends near x = -1.3, on the negative side.
        Birdy.SendMessage("Left");
        Birdy.SendMessage("Release");
        Birdy.SendMessage("Dash");
        Frames(6);
        var animator = Birdy.GetComponent<Animator>();
        Assert.True(animator.GetBool("Dash") && Bird.dashsound.isPlaying);
        // Gravity is off while the dash runs; after 20 frames in all, the Normal flag is back and
        // dashing is false.
        Assert.Equal(0, Birdy.GetComponent<Rigidbody2D>().gravityScale);
        Frames(14);
        Assert.InRange(Birdy.transform.position.x, -1.31f, -1.29f);
        Assert.True(animator.GetBool("Normal") && !animator.GetBool("Dash") && !Bird.dashing);
    }

    [Fact]
    public void J6_ScoreIsDistanceAndBestIsKept()
    {
        Play();
        Input.Press(KeyCode.D);
        // Held right for 70 frames the bird scores 2, and Highscore is written during the run, not
        // only when it ends.
        Frames(70);
        Assert.Equal("2", Text("Score"));
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
        // Moving back left for 60 frames leaves the score at 2: the score keeps the furthest
        // distance reached, not the current one.
        Input.Press(KeyCode.A);
        Frames(60);
        Assert.Equal("2", Text("Score"));
        SceneManager.LoadScene("ZombieFight");
        Frames(10);
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
        SceneManager.LoadScene("Engame");
        Frames(2);
        Assert.Equal("2", Text("Highscore"));
    }

    [Fact]
    public void J7_CoinAndRocket()
    {
        Play();
        var coin = Touch("Coin");
        // A "Coin" object with CoinChild adds 5 to score in one frame and is deactivated rather
        // than destroyed.
        coin.AddComponent<CoinChild>();
        Frames(1);
        Assert.Equal(5, Bird.score);
        Assert.True(Bird.scoresound.isPlaying && !coin.activeSelf);

        var camera = GameObject.Find("Main Camera").transform;
        Touch("Rocket");
        Frames(1);
        // Bird and camera positions are taken after the rocket's first frame, so the checks below
        // measure only the 30 frames that follow.
        float x = Birdy.transform.position.x, cx = camera.position.x;
        Frames(30);
        Assert.True(Bird.boom && GameObject.Find("Flame").activeSelf);
        Assert.False(Birdy.GetComponent<CapsuleCollider2D>().enabled);
        // During the boom the bird is held at y = 0.5 with its capsule collider off, while bird
        // and camera both advance about 5 in 30 frames.
        Assert.Equal(0.5f, Birdy.transform.position.y);
        Assert.InRange(Birdy.transform.position.x - x, 4.9f, 5.1f);
        Assert.InRange(camera.position.x - cx, 4.9f, 5.1f);
        Frames(120);
        Assert.True(Bird.boom);
        // No active platform lies more than 16 beyond the camera's x at pickup, checked after 150
        // frames of boom.
        Assert.DoesNotContain(Engine.objects, g => g.activeSelf && g.GetComponent<PlatformDest>() != null && g.transform.position.x > cx + 16);
        Frames(40);
        Assert.False(Bird.boom);
        // Once the boom ends, 190 frames after pickup, the bird leaves with the same upward
        // velocity as a jump.
        Assert.Equal(Bird.jumpf, Birdy.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void J7_ShieldAbsorbsExactlyOneEnemy()
    {
        Play();
        Touch("Shield");
        Frames(1);
        // The Shield pickup shows a Bubble object; the first Enemy removes it and the bird lives,
        // and the second Enemy kills.
        Assert.NotNull(GameObject.Find("Bubble"));
        Touch("Enemy");
        Frames(1);
        Assert.True(Bird.alive);
        Assert.Null(GameObject.Find("Bubble"));
        Touch("Enemy");
        Frames(1);
        Assert.False(Bird.alive);
    }

    [Fact]
    public void J8_EnemyKillsAndEndsInEngameOnce()
    {
        // Entering from Menu through Warcraft keeps the Music object in play, which is checked
        // once Engame is reached.
        Load("Menu");
        GameObject.Find("Menu").SendMessage("Warcraft");
        Frames(2);
        GameObject.Find("Object2").SetActive(false);
        Input.Click();
        Frames(1);
        var said = Output(() =>
        {
            Touch("Enemy");
            Frames(1);
        });
        // The death frame reports the run's score of 0 to the leaderboard; the next test shows no
        // report when the stored best is higher.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: score 0", said);
        Assert.True(Birdy.GetComponent<Animator>().GetBool("Dead") && Bird.deathsound.isPlaying);
        // A localScale.y of -1 means the dead bird is drawn upside down.
        Assert.Equal(-1, Birdy.transform.localScale.y);
        // The scene is still ZombieFight 115 frames after death and Engame 10 frames later.
        Frames(115);
        Assert.Equal("ZombieFight", Scene);
        Frames(10);
        Assert.Equal("Engame", Scene);
        Assert.Equal("0", Text("Highscore"));
        Assert.NotNull(GameObject.Find("Music"));
        Frames(180);
        // After 180 frames in Engame the Adstime counter has gone from 0 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Adstime"));
    }

    [Fact]
    public void J8_DeadBirdDoesNotSteerAndWorseRunIsNotReported()
    {
        Play();
        // Highscore is set above anything this run reaches, so the death must neither report nor
        // overwrite it.
        PlayerPrefs.SetInt("Highscore", 100);
        Assert.DoesNotContain("Leaderboard", Output(() =>
        {
            Touch("Enemy");
            Frames(1);
        }));
        // Left and Jump sent to a dead bird change nothing: localScale.x stays 1 and vertical
        // velocity stays 0.
        Birdy.SendMessage("Left");
        Birdy.SendMessage("Jump");
        Frames(30);
        Assert.Equal(1, Birdy.transform.localScale.x);
        Assert.Equal(0, Birdy.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(100, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void J9_PlatformsArePlacedAheadAndUsedAgain()
    {
        Play();
        var camera = GameObject.Find("Main Camera").transform;
        // Platforms are found by their PlatformDest component and sorted by x, so neighbouring
        // pairs can be checked for a gap of 4 to 5.
        var placed = Engine.objects.Where(g => g.activeSelf && g.GetComponent<PlatformDest>() != null).OrderBy(g => g.transform.position.x).ToList();
        Assert.True(placed.Count >= 2);
        Assert.All(placed.Zip(placed.Skip(1)), p => Assert.InRange(p.Second.transform.position.x - p.First.transform.position.x, 4, 5));
        Assert.All(placed, p => Assert.InRange(p.transform.position.y, -0.4f, 0.6f));
        var first = placed[0];
        float x = first.transform.position.x;
        var heights = new HashSet<float>();
        // The camera moves 0.5 a frame for at most 600 frames, 300 units, until the leftmost
        // platform is active again further right, so it has been reused ahead of the camera. The
        // generator's y is recorded each frame to show its height changes.
        for (int i = 0; i < 600 && !(first.activeSelf && first.transform.position.x > x); i++)
        {
            camera.Translate(new Vector3(0.5f, 0, 0));
            Frames(1);
            heights.Add(Gen.transform.position.y);
        }
        Assert.True(first.activeSelf && first.transform.position.x > camera.position.x && heights.Count > 1);
    }

    [Fact]
    public void J9_RunOutPoolGrows()
    {
        Play();
        var pooler = Gen.thePooler[0];
        for (int i = 0; i < 6; i++)
        {
            // Each object is activated before the next request, so getting an inactive object six
            // times shows the pooler never hands out one already in use.
            var platform = pooler.GetPooledObject();
            Assert.False(platform.activeSelf);
            platform.SetActive(true);
        }
    }

    [Fact]
    public void J10_PlatformContentsAreDrawnEachTime()
    {
        Load("ZombieFight");
        // Toggling a platform off and on runs its enable logic again, so each of the 100 rounds is
        // a fresh draw of its contents.
        GameObject ground = Gen.thePooler[0].GetPooledObject(), tower = Gen.thePooler[1].GetPooledObject(), moving = Gen.thePooler[2].GetPooledObject();
        var coin = ground.GetComponent<Coin>();
        var cactus = ground.GetComponent<Cactus>().cactus;
        var parts = tower.GetComponent<ActivTower>();
        var obstacle = tower.transform.children.Select(c => c.GetComponent<Obstacle1>()).First(o => o != null).transform;
        var seen = new HashSet<string>();
        HashSet<float> heights = new HashSet<float>(), levels = new HashSet<float>();
        for (int i = 0; i < 100; i++)
        {
            // The moving platform's coin is turned off and the tower raised before each round, so
            // the checks below prove enabling turns the coin back on and puts the tower at y = 0.
            moving.GetComponent<Ground21>().theCoin.SetActive(false);
            tower.transform.position = Vector3.up;
            foreach (var platform in new[] { ground, tower, moving })
            {
                platform.SetActive(false);
                platform.SetActive(true);
            }
            // Exactly one of coin and rocket is active each round.
            Assert.True(coin.coin.activeSelf != coin.rocket.activeSelf);
            if (coin.coin.activeSelf)
                Assert.InRange(coin.coin.transform.position.y, coin.x1, coin.x2);
            seen.Add(coin.coin.activeSelf ? "coin" : "rocket");
            heights.Add(coin.coin.transform.position.y);
            levels.Add(obstacle.position.y);
            Assert.True(parts.a.activeSelf == parts.d.activeSelf && parts.b.activeSelf == parts.c.activeSelf && parts.a.activeSelf != parts.b.activeSelf);
            Assert.Equal(0, tower.transform.position.y);
            Assert.InRange(obstacle.position.y, -0.5f, 0.5f);
            Assert.True(moving.GetComponent<Ground21>().theCoin.activeSelf);
            // The cactus entry is its x scale when shown and 0 when hidden, so "cactus 0" counts
            // the rounds without one.
            seen.Add("cactus " + (cactus.activeSelf ? cactus.transform.localScale.x : 0));
            seen.Add("tower " + parts.a.activeSelf);
            seen.Add("circling " + moving.GetComponent<LeftAndRightRandom>().child.GetComponent<RotateAround>().speed);
        }
        // Ordinal sort puts '-' before digits and "False" before "True"; an exact match means
        // every listed outcome came up in 100 rounds and nothing else did.
        Assert.Equal(new[] { "cactus -1", "cactus 0", "cactus 1", "circling -1", "circling 1", "coin", "rocket", "tower False", "tower True" }, seen.OrderBy(s => s, StringComparer.Ordinal));
        // More than 10 distinct heights and levels shows they are drawn from a range, not from a
        // few fixed values.
        Assert.True(heights.Count > 10 && levels.Count > 10);
    }

    [Fact]
    public void J10_SpawnGroupOnceThenOffForCounter()
    {
        Load("ZombieFight");
        var tower = Gen.thePooler[1].GetPooledObject();
        var group = tower.GetComponent<DoISpawn>().thegen;
        // Setting the shared counter to 0 makes the very first enable show the group.
        Bird.whendoIspawn = 0;
        int offs = -1, counter = 0;
        for (int i = 0; i < 40; i++)
        {
            tower.SetActive(false);
            tower.SetActive(true);
            // offs counts enables since the group was last shown; each time it shows, offs must
            // equal the counter drawn at the previous show. Example: drawn 3, then three enables
            // off, and on the fourth offs is 3.
            if (group.activeSelf)
            {
                Assert.True(offs == -1 || offs == counter);
                counter = Bird.whendoIspawn;
                Assert.InRange(counter, 2, 4);
                offs = 0;
            }
            else
                offs++;
        }
        Assert.InRange(offs, 0, counter);
    }

    [Fact]
    public void J11_MovingHazards()
    {
        Load("ZombieFight");
        var moving = Gen.thePooler[2].GetPooledObject();
        moving.transform.position = new Vector3(5, 3, 0);
        moving.SetActive(true);
        var updown = moving.GetComponent<OnEnableG16>().a1.transform;
        var circling = moving.GetComponent<LeftAndRightRandom>().child.transform;
        var from = circling.position - moving.transform.position;
        Assert.Equal(0.5f, updown.position.y);
        Frames(60);
        Assert.InRange(updown.position.y, 0.95f, 1.05f);
        Frames(60);
        Assert.InRange(updown.position.y, 0.45f, 0.55f);
        var to = circling.position - moving.transform.position;
        Assert.InRange(Vector3.Distance(to, default), Vector3.Distance(from, default) - 0.01f, Vector3.Distance(from, default) + 0.01f);
        // The 2D cross product of the start and end offsets has the sign of the turn, so
        // multiplying by speed checks the child circles in the direction its speed's sign gives,
        // at a constant radius.
        Assert.True((from.x * to.y - from.y * to.x) * circling.GetComponent<RotateAround>().speed > 0.1f);

        Bird.whendoIspawn = 0;
        var tower = Gen.thePooler[1].GetPooledObject();
        tower.transform.position = new Vector3(5, 3, 0);
        tower.SetActive(true);
        var creature = tower.GetComponent<DoISpawn>().thegen.transform.children.Select(c => c.GetComponent<Rigidbody2D>()).First(r => r != null);
        // The tower's creature stays still for 170 frames and is moving up at 3.3 to 5 by frame
        // 190.
        Frames(170);
        Assert.Equal(0, creature.velocity.y);
        Frames(20);
        Assert.InRange(creature.velocity.y, 3.3f, 5);

        Input.Click();
        var falling = GameObject.Find("Object2").transform;
        var enemy = falling.GetComponent<Object2>().child.transform;
        float y = falling.position.y;
        Frames(12);
        Assert.True(falling.position.y < y - 0.19f);
        // A quaternion's w is the cosine of half the turn angle, so w below 0.9 means the enemy
        // has turned by more than about 52 degrees.
        Assert.True(enemy.rotation.w < 0.9f);
        for (int i = 0; i < 20; i++)
        {
            // Each round puts the enemy on Reposition; one frame later it must sit 3.4 to 5 high
            // and between 1.5 behind and 4.5 ahead of the bird.
            enemy.position = GameObject.Find("Reposition").transform.position;
            Frames(1);
            Assert.InRange(enemy.position.y, 3.4f, 5);
            Assert.InRange(enemy.position.x, Birdy.transform.position.x - 1.5f, Birdy.transform.position.x + 4.5f);
            Frames(1);
        }
    }

    /// <summary>
    /// Load runs inside Output, so messages written while Engame starts are captured; setup puts
    /// the three ad prefs in place before the scene reads them.
    /// </summary>
    static string End(int adstime, int adsshown, int ads) => Output(() => Load("Engame", () =>
    {
        PlayerPrefs.SetInt("Adstime", adstime);
        PlayerPrefs.SetInt("Adsshown", adsshown);
        PlayerPrefs.SetInt("ADS", ads);
    }));

    // The draw is random: many runs, so that an ad before the fourth end or after the sixth shows up.
    [Fact]
    public void J12_VideoEveryFourToSixEnds()
    {
        for (int run = 0; run < 40; run++)
        {
            // ends counts Engame loads in this run; only the first goes through End and Load, so
            // the counters carry over between the reloads that follow.
            int ends = 1;
            for (var said = End(0, 0, 0); ends < 7 && !said.Contains("Ad shown: video"); ends++)
            {
                Assert.DoesNotContain("Ad shown", said);
                said = Output(() =>
                {
                    SceneManager.LoadScene("Engame");
                    Frames(1);
                });
            }
            // After the video, Adsshown is 1 and Adstime is back to 0.
            Assert.InRange(ends, 4, 6);
            Assert.Equal(1, PlayerPrefs.GetInt("Adsshown"));
            Assert.Equal(0, PlayerPrefs.GetInt("Adstime"));
        }
    }

    [Fact]
    public void J12_RewardedAfterThreeAndNoneWhenBought()
    {
        // Adstime 2 with no ad shown rises to 3; at Adstime 5 with Adsshown 3 a rewarded video
        // plays and both counters return to 0.
        Assert.DoesNotContain("Ad shown", End(2, 0, 0));
        Assert.Equal(3, PlayerPrefs.GetInt("Adstime"));
        Assert.Contains("Ad shown: rewardedVideo", End(5, 3, 0));
        Assert.Equal(0, PlayerPrefs.GetInt("Adsshown") + PlayerPrefs.GetInt("Adstime"));
        // With ADS at 69 no ad plays and Adstime stays 5, so it is not counted either.
        Assert.DoesNotContain("Ad shown", End(5, 3, 69));
        Assert.Equal(5, PlayerPrefs.GetInt("Adstime"));
    }

    [Fact]
    public void J13_NoAdsIsBoughtOnlyWhenPaid()
    {
        Load("Menu");
        var iap = GameObject.Find("IAP");
        // Payments decline by default, so opening the store logs PaymentDeclined and ADS stays 0.
        Assert.Contains("PaymentDeclined", Output(() => iap.SendMessage("OpenIAP")));
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));
        // A purchase with id "coins" leaves ADS unchanged.
        iap.GetComponent<IAP>().ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = "coins" } } });
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));
        UnityPurchasing.pays = true;
        try
        {
            iap.SendMessage("OpenIAP");
            // Once payments go through, opening the store sets ADS to 70, and the Disable message
            // sets it to 70 again after it was zeroed.
            Assert.Equal(70, PlayerPrefs.GetInt("ADS"));
            PlayerPrefs.SetInt("ADS", 0);
            iap.SendMessage("Disable");
            Assert.Equal(70, PlayerPrefs.GetInt("ADS"));
        }
        finally
        {
            // pays is static and tests run one at a time, so it is reset here even if an assertion
            // fails; otherwise later tests would see payments succeed.
            UnityPurchasing.pays = false;
        }
    }
}
