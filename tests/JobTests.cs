/*
 * End-to-end checks of the game's jobs. Each test inherits a freshly started game from Play, sends
 * text commands through Game.Do and advances simulated time with Wait. It then inspects live
 * components found with All, along with the screen text that Game.Do and Game.Screen return. The
 * singleton managers are shared, so order inside a test matters: spawn with Enemy, throw with
 * Throw, then Wait long enough for physics and timers before asserting. Many tests rely on Play's
 * layout, where an enemy stands at x = 2, a 0 degree throw strikes its body and a 10 degree throw
 * strikes its head.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Delaunay.Geo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job the game offers.</summary>
public class JobTests : Play
{
    [Fact]
    public void AimTurnsTheArmAndShowsThePath()
    {
        // Aiming alone must turn the arm to the requested 10 degrees and switch the prediction
        // line on.
        Game.Do("aim 10");
        Assert.Equal(10, Player.GetComponent<AimingController>().aimingTransform.eulerAngles.z, 3);
        LineRenderer path = Player.weapon.GetComponent<LineRenderer>();
        Assert.True(path.enabled);
        // Eleven points: the first is the spear spawner, and point 10 must lie more than 10 units
        // right of point 1, so the path runs forward.
        Assert.Equal(11, path.numPositions);
        Assert.True(path.GetPosition(10).x > path.GetPosition(1).x + 10);
    }

    [Fact]
    public void ThrowFliesAlongTheAimWithForce1200()
    {
        // Throw aims and then shoots, so the prediction line must be hidden again and the shoot
        // trigger fired.
        Spear spear = Throw(10);
        Assert.False(Player.weapon.GetComponent<LineRenderer>().enabled);
        Assert.Contains("shoot", Player.GetComponent<Animator>().triggers);
        Vector2 velocity = spear.GetComponent<Rigidbody2D>().velocity;
        // The launch direction stays within about a degree of the 10 degree aim (9 to 10.01), and
        // the speed stays near 24; the test name ties that speed to a force of 1200.
        Assert.InRange(Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg, 9, 10.01);
        Assert.InRange(velocity.magnitude, 23.7, 24.01);
    }

    [Fact]
    public void SpearInABodyPartDamagesHoldsAndBleeds()
    {
        Ragdoll enemy = Enemy();
        Spear spear = Throw(0);
        // Half a second lets the spear reach the enemy at x = 2. One body hit leaves it at 1
        // health, pins the spear with a hinge joint to the part named telo, and spawns exactly one
        // BloodMin.
        Wait(0.5f);
        Assert.Equal(1, enemy.health);
        Assert.True(spear.GetComponent<HingeJoint2D>());
        Assert.Equal("telo", spear.transform.parent.name);
        Assert.Single(All<Blood>(), b => b.name == "BloodMin");
    }

    [Fact]
    public void PlayBringsArmedEnemiesAndHearts()
    {
        Game.Do("play");
        // Sixteen seconds of play must bring 3 to 6 enemies, each armed and moving either by
        // MoveEnemy or on a platform, plus exactly one heart.
        Wait(16);
        Ragdoll[] enemies = All<Ragdoll>().Where(r => !r.isPlayer).ToArray();
        Assert.InRange(enemies.Length, 3, 6);
        Assert.All(enemies, e => Assert.True(e.weapon && (e.GetComponent<MoveEnemy>() || e.movePlatform)));
        Assert.Single(All<Heart>());
    }

    [Fact]
    public void EnemyAimsAtThePlayerAndThrowsAgain()
    {
        Enemy();
        var thrown = new HashSet<Spear>();
        // HashSet.Add in the filter lets each enemy spear through only once, at its first frame.
        // Each throw's direction is therefore checked once, within 20.5 degrees of straight left.
        for (int frame = 0; frame < 9 * 60; frame++)
        {
            Wait(1 / 60f);
            foreach (Spear spear in Spears("EnemyBullet").Where(thrown.Add))
            {
                Vector2 v = spear.GetComponent<Rigidbody2D>().velocity;
                Assert.InRange(Mathf.DeltaAngle(180, Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg), -20.5, 20.5);
            }
        }
        // Two throws come in 9 seconds. With the player reference cleared, 4 more seconds must
        // still bring exactly one more.
        Assert.Equal(2, thrown.Count);
        GamePlayManager.instance.ragdollPlayer = null;
        for (int frame = 0; frame < 4 * 60; frame++)
        {
            Wait(1 / 60f);
            thrown.UnionWith(Spears("EnemyBullet"));
        }
        Assert.Equal(3, thrown.Count);
    }

    [Fact]
    public void DeathGoesLimpDropsTheWeaponAndEndsTheGameForThePlayer()
    {
        Game.Do("play");
        Ragdoll enemy = Enemy();
        Spear held = enemy.weapon;
        // Two body hits kill the enemy: its animator stops, the head turns dynamic so the body
        // falls limp, the held spear loses its parent, and exactly one BloodMiddle appears.
        Throw(0);
        Wait(0.5f);
        Throw(0);
        Wait(0.5f);
        Assert.True(enemy.IsDead());
        Assert.False(enemy.GetComponent<Animator>().enabled);
        Assert.Equal(RigidbodyType2D.Dynamic, enemy.head.GetComponent<Rigidbody2D>().bodyType);
        Assert.Null(held.transform.parent);
        Assert.Single(All<Blood>(), b => b.name == "BloodMiddle");
        // Three seconds later the body is destroyed, and 5 damage to the player, its full 5/5,
        // ends the game.
        Wait(3);
        Assert.False(enemy);
        Player.SetDamage(5, "telo", Vector2.zero, Vector2.zero);
        Assert.StartsWith("screen: game over", Game.Screen());
    }

    [Fact]
    public void KillScoresCoinsAndPopsUpPlusOne()
    {
        Game.Do("play");
        Enemy();
        Throw(0);
        Wait(0.5f);
        Throw(0);
        // Waiting through Game.Do returns the screen text, which must show the coin count, the
        // score and the +1 popup together.
        string screen = Game.Do("wait 0.5");
        Assert.Contains("coins: 1", screen);
        Assert.Contains("Score: 1", screen);
        Assert.Contains("Coins: +1", screen);
    }

    [Fact]
    public void BustersAppearInTurnWorkAndReload()
    {
        Game.Do("play");
        // At 2.05 s only the first buster button has had its one trigger; 0.2 s later all three
        // have received show, so they appear in turn.
        Wait(2.05f);
        ButtonBuster[] buttons = All<ButtonBuster>();
        Assert.Equal(new[] { 1, 0, 0 }, buttons.Select(b => b.GetComponent<Animator>().triggers.Count));
        Wait(0.2f);
        Assert.All(buttons, b => Assert.Contains("show", b.GetComponent<Animator>().triggers));

        // Buster 0 heals: 3 damage leaves 2 and using it restores 5. Used again at once, it
        // reports a 9 second reload and health stays at 2.
        Player.SetDamage(3, "telo", Vector2.zero, Vector2.zero);
        Game.Do("buster 0");
        Assert.Equal(5, Player.health);
        Player.SetDamage(3, "telo", Vector2.zero, Vector2.zero);
        Assert.Contains("Reload: 9", Game.Do("buster 0"));
        Assert.Equal(2, Player.health);

        int spears = All<Spear>().Length;
        // Busters 1 and 2 together add 15 spears within a second and a shield parented to the
        // player, which is gone 6 seconds later.
        Game.Do("buster 1");
        Game.Do("buster 2");
        Wait(1);
        Assert.Equal(spears + 15, All<Spear>().Length);
        Assert.Equal(Player.transform, All<ShieldBuster>().Single().transform.parent);
        Wait(6);
        Assert.Empty(All<ShieldBuster>());
        Wait(3);
        // This use comes 1 + 6 + 3 = 10 seconds after buster 0 was last used, past its 9 second
        // reload, so it heals to 5 again.
        Game.Do("buster 0");
        Assert.Equal(5, Player.health);
    }

    [Fact]
    public void SpearThroughAHeartHealsAndFliesOn()
    {
        GameObject heart = Object.Instantiate(GamePlayManager.instance.prefabHeart);
        // The heart lies on the 0 degree flight path. After 2 damage, 5 - 2 = 3, and the hit heals
        // 1 to give 4 and counts one heart. The spear stays unparented and the heart is gone 0.5 s
        // later.
        heart.transform.position = new Vector3(0, -4.2f);
        Player.SetDamage(2, "telo", Vector2.zero, Vector2.zero);
        Spear spear = Throw(0);
        Wait(0.3f);
        Assert.Equal(4, Player.health);
        Assert.Equal(1, ScoresManager.instance.GetCountHearts());
        Assert.Null(spear.transform.parent);
        Wait(0.5f);
        Assert.False(heart);
    }

    [Fact]
    public void HelmetTakesHeadHitsUntilItDrops()
    {
        // Helmet skin2 takes the first head shot: its health drops to 1, it stays on the head, and
        // the spear bounces back leftwards without sticking. The second shot knocks it off,
        // spinning between -800 and -300, while the enemy keeps 2 health. Its collider goes off
        // after 3 s and the object after 7 s.
        Ragdoll enemy = Enemy("skin2");
        Helmet helmet = All<Helmet>().Single();
        Spear spear = Throw(10);
        Wait(0.5f);
        Assert.Equal(1, helmet.health);
        Assert.Equal(enemy.head, helmet.transform.parent);
        Assert.False(spear.GetComponent<HingeJoint2D>());
        Assert.True(spear.GetComponent<Rigidbody2D>().velocity.x < 0);
        Throw(10);
        Wait(0.5f);
        Assert.Equal(2, enemy.health);
        Assert.Null(helmet.transform.parent);
        Assert.InRange(helmet.GetComponent<Rigidbody2D>().angularVelocity, -800, -300);
        Wait(3);
        Assert.False(helmet.GetComponent<Collider2D>().enabled);
        Wait(4);
        Assert.False(helmet);
    }

    [Fact]
    public void UnlockOpensAnItemAndShowsThePanelAgainOnM()
    {
        // One heart meets helmet skin1's price, so TryUnlockSomething opens it; key M shows the
        // panel again, giving two show triggers.
        ScoresManager.instance.IncCountHearts();
        SkinsManager.instance.TryUnlockSomething();
        Assert.True(SkinsManager.instance.GetHelmetInfo("skin1").isOpen);
        Assert.Contains("Unlocked: Helmet 1: Hearts 1/1", Game.Do("key M"));
        Assert.Equal(new[] { "show", "show" }, All<PanelUnlockItem>().Single().GetComponent<Animator>().triggers);
    }

    [Fact]
    public void ShopShowsPagesAndCellsAndBuys()
    {
        // With no coins, the first cell shows NotMoney at price 50, and the third is locked behind
        // a best score of 10.
        string shop = Game.Do("shop");
        Assert.Contains("Title: Healing\n  Description: +1000 health\n  NotMoney: 50", shop);
        Assert.Contains("Description: Best score 0/10\n  Locked: Locked", shop);
        Game.Do("page 1");
        Assert.Equal(new[] { false, true }, All<ButtonShopPage>().Select(p => p.imageGreen.gameObject.activeSelf));
        Assert.Empty(All<ShopBusterCell>());
        Game.Do("main");
        // The gift's 50 coins match buster 0's price exactly, so buying leaves 0 coins and offers
        // Equip.
        Game.Do("gift");
        Game.Do("shop");
        Assert.Contains("Buy: 50", Game.Do("page 0"));
        string bought = Game.Do("buy 0");
        Assert.Contains("coins: 0", bought);
        Assert.Contains("Equip: Equip", bought);
        Assert.True(SkinsManager.instance.busters[0].isOpen);
    }

    [Fact]
    public void GiftPaysOnceThenCountsDown()
    {
        // The gift timer follows the real clock, hence Thread.Sleep rather than Wait. One second
        // later it reads 05:59:58, and the second gift pays nothing. The first gift also spawns 70
        // coin drops.
        Assert.Contains("GiftTimer: 00:00:00", Game.Screen());
        string screen = Game.Do("gift");
        Assert.Contains("coins: 50", screen);
        Assert.Contains("GiftTimer: 05:59:59", screen);
        Assert.Equal(70, All<DropCoin>().Length);
        Thread.Sleep(1000);
        Assert.Contains("GiftTimer: 05:59:58", Game.Do("gift"));
        Assert.Equal(50, CoinsManager.instance.countCoins);
    }

    [Fact]
    public void GameOverShowsScoresAdsAndRestarts()
    {
        // Console output is captured to check the ad and link calls, and it is restored in finally
        // so a failed assertion cannot leave later tests writing into this buffer.
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Game.Do("gift");
            Game.Do("play");
            // A recorded best of 4 and a round score of 0 must both show on the game over screen.
            ScoresManager.instance.TrySetBestScoreInLeaderboard(4);
            Player.SetDamage(5, "telo", Vector2.zero, Vector2.zero);
            Assert.Contains("Score: SCORE: 0\n  BestScore: BESTSCORE: 4\n  Video: Watch video", Game.Screen());
            Assert.Contains("No video", Game.Do("video"));
            Game.Do("video");
            Game.Do("rate");
            Game.Do("facebook");
            // The exact match fixes the order: a fullscreen ad, one rewarded video, then the two
            // links opened by the last two commands. Any extra printed line fails it.
            Assert.Equal("ad: fullscreen ad\nad: rewarded video\nopen https://play.google.com/store/apps/details?id=com.examplestudio.runner\nopen http://facebook.com/examplestudio\n", printed.ToString());
            // Restart returns to the main screen with full health and the 50 gift coins, and the
            // best score of 4 survives.
            Assert.StartsWith("screen: main   health: 5/5   coins: 50", Game.Do("restart"));
            Assert.Equal(4, ScoresManager.instance.GetBestScore());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void VideoButtonFollowsTheAdService()
    {
        Assert.Contains("Video: Watch video", Game.Screen());
        // The video button shows the change after a screen switch, here to the shop and back to
        // main.
        AdmobManager.instance.isRewardedVideoReady = false;
        Game.Do("shop");
        Assert.Contains("Video: No video", Game.Do("main"));
    }

    [Fact]
    public void CameraEasesToEachScreenThenSetsTheBorders()
    {
        SmartCamera smart = All<SmartCamera>().Single();
        Camera cam = smart.GetComponent<Camera>();
        // The camera eases: after 0.25 s its size lies between 3.5 and 4.5, and by 0.55 s it has
        // reached 3.
        Game.Do("shop");
        Wait(0.25f);
        Assert.InRange(cam.orthographicSize, 3.5, 4.5);
        Wait(0.3f);
        Assert.Equal(3, cam.orthographicSize);
        Game.Do("play");
        Wait(0.6f);
        // In play the size becomes 13 / (1920 / 1080) = 7.3125, and the border markers then stand
        // at x = 2 and x = 13.
        Assert.Equal(13 / (1920f / 1080f), cam.orthographicSize, 4);
        Assert.Equal(2, smart.leftBot.position.x, 3);
        Assert.Equal(13, smart.rightTop.position.x, 3);
    }

    [Fact]
    public void PlatformSlidesInThenLeavesWithItsSpears()
    {
        Game.Do("play");
        // Borders plus AddedEnemyToPlatform yield one platform that slides to x = 2 within 3 s. It
        // is then placed on the 0 degree path so the player's spear sticks to it.
        GamePlayManager.instance.SetBorders(2, 2, 0, -6.1f);
        GamePlayManager.instance.AddedEnemyToPlatform();
        MovePlatform platform = All<MovePlatform>().Single();
        Wait(3);
        Assert.Equal(2, platform.transform.position.x, 0);
        platform.MoveTo(new Vector3(2, -4.2f), new Vector3(2, -4.2f), true);
        Spear spear = Throw(0);
        Wait(0.5f);
        Assert.Equal(new[] { spear }, platform.connectedSpears);
        // Killing its rider sends the platform up: 4.9 s later it is between y 14.5 and 15.8, and
        // 0.2 s on it is destroyed together with the attached spear.
        platform.ragdoll.SetDamage(2, "telo", Vector2.zero, Vector2.zero);
        Wait(4.9f);
        Assert.InRange(platform.transform.position.y, 14.5, 15.8);
        Wait(0.2f);
        Assert.False(platform);
        Assert.False(spear);
    }

    [Fact]
    public void CloudsDriftAndWrapAtTheirHeight()
    {
        // Clouds sit between 5 and 15 in local y, and in a second the first drifts left and the
        // second right. Moved to x = -20, the first wraps to x = 30 in one frame.
        Cloud[] clouds = All<Cloud>();
        Assert.All(clouds, c => Assert.InRange(c.transform.localPosition.y, 5, 15));
        float left = clouds[0].transform.localPosition.x, right = clouds[1].transform.localPosition.x;
        Wait(1);
        Assert.True(clouds[0].transform.localPosition.x < left && clouds[1].transform.localPosition.x > right);
        clouds[0].transform.localPosition = new Vector3(-20, clouds[0].transform.localPosition.y);
        Wait(1 / 60f);
        Assert.Equal(30, clouds[0].transform.localPosition.x);
    }

    [Fact]
    public void SoundPlaysOnlyWhileSoundIsOn()
    {
        // Each new spear's audio plays only while isSound is on.
        Assert.True(Throw(0).GetComponent<AudioSource>().isPlaying);
        SoundManager.instance.isSound = false;
        Assert.False(Throw(0).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ShadowsLieUnderTheirTargetsUntilTheyGo()
    {
        Transform shadows = ShadowsManager.instance.transform;
        // An enemy with helmet skin1 adds 3 shadows, one at (2, -6.3) under it, and the thrown
        // spear adds a fourth. 3.5 s later two are gone, and none lies beyond x = 40.
        int before = shadows.Cast<Transform>().Count();
        Enemy("skin1");
        Assert.Equal(before + 3, shadows.Cast<Transform>().Count());
        Assert.Contains(shadows.Cast<Transform>(), s => s.position == new Vector3(2, -6.3f));
        Throw(10);
        Assert.Equal(before + 4, shadows.Cast<Transform>().Count());
        Wait(3.5f);
        Assert.Equal(before + 2, shadows.Cast<Transform>().Count());
        Assert.DoesNotContain(shadows.Cast<Transform>(), s => s.position.x > 40);
    }

    [Fact]
    public void JointLimitsFollowPoseAndMirroringAndPhysicsSwitches()
    {
        JointAngleLimits2D player = Player.head.GetComponent<HingeJoint2D>().limits;
        JointAngleLimits2D enemy = Enemy().head.GetComponent<HingeJoint2D>().limits;
        // The enemy's head limits are the player's negated and swapped, so (-20, 30) becomes (-30,
        // 20), as for a mirrored body.
        Assert.Equal((-20f, 30f), (player.min, player.max));
        Assert.Equal((-30f, 20f), (enemy.min, enemy.max));
        RagdollRefreshJointsScript joints = Player.GetComponent<RagdollRefreshJointsScript>();
        // EnablePhysic makes the parts dynamic and stops the animator; DisablePhysic makes them
        // kinematic again.
        joints.EnablePhysic();
        Assert.Equal(RigidbodyType2D.Dynamic, Player.head.GetComponent<Rigidbody2D>().bodyType);
        Assert.False(Player.GetComponent<Animator>().enabled);
        joints.DisablePhysic();
        Assert.Equal(RigidbodyType2D.Kinematic, Player.head.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void BloodRemovesItselfAfterFiveSeconds()
    {
        Enemy();
        Throw(0);
        Blood blood = null;
        // Waiting frame by frame until the blood exists starts the timing at its creation: 4.9 s
        // later it remains, and 0.2 s after that it is gone.
        while (!blood)
        {
            Wait(1 / 60f);
            blood = All<Blood>().SingleOrDefault();
        }
        Wait(4.9f);
        Assert.True(blood);
        Wait(0.2f);
        Assert.False(blood);
    }

    [Fact]
    public void HealthBarEasesToTheNewFillAndGoesAtZero()
    {
        HealthBar bar = Player.healthBar;
        // Full health is 5, so 1 damage aims the fill at 4/5 = 0.8. One frame in, it is still
        // between 0.9 and 0.99, and it reaches 0.8 after a second. Healing 1 eases it back to 1,
        // and 5 damage removes the bar within 0.5 s.
        Player.SetDamage(1, "telo", Vector2.zero, Vector2.zero);
        Wait(1 / 60f);
        Assert.InRange(bar.imageHealth.fillAmount, 0.9, 0.99);
        Wait(1);
        Assert.Equal(0.8, bar.imageHealth.fillAmount, 3);
        Player.IncreaseHealth(1);
        Wait(1);
        Assert.Equal(1, bar.imageHealth.fillAmount, 3);
        Player.SetDamage(5, "telo", Vector2.zero, Vector2.zero);
        Wait(0.5f);
        Assert.False(bar);
    }

    [Fact]
    public void DebugObjectShowsOnlyInDebug()
    {
        Assert.DoesNotContain("Debug mode", Game.Screen());
        // Host.Scene registers a builder for Game that also sets isDebug. LoadScene only records
        // the scene, which is rebuilt at the end of the frame, so one Wait must pass before the
        // screen shows the debug object.
        Host.Scene("Game", () =>
        {
            GameScene.Build();
            Object.FindObjectOfType<BaseMenu>().isDebug = true;
        });
        SceneManager.LoadScene("Game");
        Wait(1 / 60f);
        Assert.Contains("Debug: Debug mode", Game.Screen());
    }

    [Fact]
    public void PolygonAreaAndWindingAndSegmentOrder()
    {
        // A 2 by 2 square listed anticlockwise has area 4. Reversed, the area is still 4 but the
        // winding is clockwise, and an empty polygon has none.
        var square = new List<Vector2> { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) };
        Assert.Equal(4, new Polygon(square).Area());
        Assert.Equal(Winding.COUNTERCLOCKWISE, new Polygon(square).Winding());
        square.Reverse();
        Assert.Equal(4, new Polygon(square).Area());
        Assert.Equal(Winding.CLOCKWISE, new Polygon(square).Winding());
        Assert.Equal(Winding.NONE, new Polygon(new List<Vector2>()).Winding());

        var shortOne = new LineSegment(Vector2.zero, new Vector2(3, 0));
        var longOne = new LineSegment(Vector2.zero, new Vector2(0, 5));
        var segments = new List<LineSegment> { longOne, shortOne };
        // CompareLengths sorts shortest first and CompareLengths_MAX longest first; two segments
        // of length 3 compare as equal.
        segments.Sort(LineSegment.CompareLengths);
        Assert.Equal(new[] { shortOne, longOne }, segments);
        segments.Sort(LineSegment.CompareLengths_MAX);
        Assert.Equal(new[] { longOne, shortOne }, segments);
        Assert.Equal(0, LineSegment.CompareLengths(shortOne, new LineSegment(Vector2.zero, new Vector2(0, 3))));
    }
}
