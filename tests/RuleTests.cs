/*
 * Checks the rules beneath the jobs: aiming limits, predicted against real flight, where spears
 * stick or bounce, and how damage, death and healing count. It also covers what unlocks and
 * survives a scene reload, and which state a shop cell shows. Like the job tests it builds on
 * Play's fresh game: it spawns enemies at x = 2, throws at fixed angles and advances time with
 * Wait before inspecting components and the shared managers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void AimingArcWrapsThroughZeroClampsAtEachEndAndMirrors()
    {
        // Aim reads the arm's z euler angle, which lies in 0 to 360, so -30 reads as 330. For the
        // player the arc clamps at -70 (290) and 27. The enemy's readings match the angle minus
        // 180: 170 gives -10 (350), and 220 gives 40, clamped to 27.
        float Aim(AimingController aiming, float angle)
        {
            aiming.Aiming(angle, 1);
            return aiming.aimingTransform.eulerAngles.z;
        }
        Assert.Equal(330, Aim(Player.GetComponent<AimingController>(), -30), 3);
        Assert.Equal(27, Aim(Player.GetComponent<AimingController>(), 100), 3);
        Assert.Equal(290, Aim(Player.GetComponent<AimingController>(), -100), 3);
        AimingController enemy = Enemy().GetComponent<AimingController>();
        Assert.Equal(350, Aim(enemy, 170), 3);
        Assert.Equal(27, Aim(enemy, 220), 3);
    }

    [Fact]
    public void PredictedPathLiesOnTheRealFlight()
    {
        Game.Do("aim 10");
        Vector3[] path = Player.weapon.GetComponent<LineRenderer>().positions.ToArray();
        Spear spear = Throw(10);
        var flight = new List<Vector3>();
        // Sixty frames of real flight are recorded. Every predicted point after the first must lie
        // within 0.001 of one of them, and the first must be the spawner itself.
        for (int frame = 0; frame < 60; frame++)
        {
            flight.Add(spear.transform.position);
            Wait(1 / 60f);
        }
        Assert.All(path.Skip(1), p => Assert.Contains(flight, f => Vector3.Distance(f, p) < 0.001f));
        Assert.Equal(path[0], Player.GetComponent<AimingController>().spawnerSpear.position);
    }

    [Fact]
    public void SpearSticksInAPlatformAndTheGroundAndBouncesOffAShield()
    {
        // A platform at (2, -4.2) lies on the 0 degree path and must hold the spear in
        // connectedSpears with a hinge joint.
        GameObject platform = Object.Instantiate(GamePlayManager.instance.prefabRagdollEnemy2);
        platform.transform.position = new Vector3(2, -4.2f);
        Spear stuck = Throw(0);
        Wait(0.5f);
        Assert.Contains(stuck, platform.GetComponent<MovePlatform>().connectedSpears);
        Assert.True(stuck.GetComponent<HingeJoint2D>());

        // A -40 degree throw lands in the ground and is parented to it. It loses its collider
        // after 3 s and is destroyed after 7 s, while the spear in the platform remains.
        Spear ground = Throw(-40);
        Wait(0.5f);
        Assert.Equal("Ground", ground.transform.parent.name);
        Wait(3);
        Assert.False(ground.GetComponent<Collider2D>().enabled);
        Wait(4);
        Assert.False(ground);
        Assert.True(stuck);

        Object.Destroy(platform);
        GameObject shield = Object.Instantiate(SkinsManager.instance.busters[1].prefab.gameObject);
        shield.transform.position = new Vector3(0.5f, -6.1f);
        // The shield's parts move to the Enemy layer so the player's spear meets them. The spear
        // bounces without sticking, its x velocity reversed to 0.15 of its launch value, within
        // 0.01.
        foreach (Transform part in shield.transform)
            part.gameObject.layer = LayerMask.NameToLayer("Enemy");
        Spear bounced = Throw(0);
        Vector2 before = bounced.GetComponent<Rigidbody2D>().velocity;
        Wait(0.3f);
        Assert.False(bounced.GetComponent<HingeJoint2D>());
        Assert.InRange(bounced.GetComponent<Rigidbody2D>().velocity.x, -0.15f * before.x - 0.01f, -0.15f * before.x + 0.01f);
    }

    [Fact]
    public void SpearSticksOnceWhenItMeetsTwoPartsAtOnce()
    {
        // Both enemies stand at x = 2 and start with 2 health, as the one-hit tests show, 4 in
        // all. One spear dealing 1 leaves 3; a lower sum would mean it hurt both.
        Ragdoll first = Enemy(), second = Enemy();
        Throw(0);
        Wait(0.5f);
        Assert.Equal(3, first.health + second.health);
    }

    [Fact]
    public void RagdollDiesOnceTakesNoMoreDamageAndHealsUpToItsMaximum()
    {
        Game.Do("play");
        Ragdoll enemy = Enemy();
        // Healing is capped, so 3 healing at full stays 5. The enemy dies to 2 damage. The later
        // head hit still returns true but counts no head hit, healing does not revive it, and the
        // score rises only once.
        Player.IncreaseHealth(3);
        Assert.Equal(5, Player.health);
        Assert.True(enemy.SetDamage(2, "telo", Vector2.zero, Vector2.zero));
        Assert.True(enemy.SetDamage(1, "golova", Vector2.zero, Vector2.zero));
        enemy.IncreaseHealth(1);
        Assert.Equal(0, enemy.health);
        Assert.Equal(1, GamePlayManager.instance.GetScore());
        Assert.Equal(0, ScoresManager.instance.GetCountHeadHits());
    }

    [Fact]
    public void HeadHitThroughADecorationHelmetHurtsBleedsMostAndCounts()
    {
        // Helmet skin3 does not block: the head shot hurts, parents the spear to golova, counts
        // one head hit and spawns one BloodMax. Damage to the player's head leaves the count at 1.
        Ragdoll enemy = Enemy("skin3");
        Spear spear = Throw(10);
        Wait(0.5f);
        Assert.Equal(1, enemy.health);
        Assert.Equal("golova", spear.transform.parent.name);
        Assert.Equal(1, ScoresManager.instance.GetCountHeadHits());
        Assert.Single(All<Blood>(), b => b.name == "BloodMax");
        Player.SetDamage(1, "golova", Vector2.zero, Vector2.zero);
        Assert.Equal(1, ScoresManager.instance.GetCountHeadHits());
    }

    [Fact]
    public void EachPriceTypeUnlocksByItsOwnCountAndStaysOpenAfterARestart()
    {
        // The best score stays 3 after a lower 1. With 2 head hits and 1000 coins, one
        // TryUnlockSomething opens weapons and helmets skin2 and skin3 but no buster. Reloading
        // Game and waiting a frame shows everything kept.
        ScoresManager.instance.TrySetBestScoreInLeaderboard(3);
        ScoresManager.instance.TrySetBestScoreInLeaderboard(1);
        ScoresManager.instance.IncCountHeadHits();
        ScoresManager.instance.IncCountHeadHits();
        CoinsManager.instance.IncCoins(1000);
        SkinsManager.instance.TryUnlockSomething();
        SceneManager.LoadScene("Game");
        Wait(1 / 60f);
        SkinsManager skins = SkinsManager.instance;
        Assert.Equal(new[] { "skin1", "skin2", "skin3" }, skins.weapons.Where(w => w.isOpen).Select(w => w.name));
        Assert.Equal(new[] { "skin0", "skin2", "skin3" }, skins.helmets.Where(h => h.isOpen).Select(h => h.name));
        Assert.DoesNotContain(skins.busters, b => b.isOpen);
        Assert.Equal(1000, CoinsManager.instance.countCoins);
        Assert.Equal(3, ScoresManager.instance.GetBestScore());
    }

    [Fact]
    public void ShopCellShowsOneStateAndBuyNeedsTheCoins()
    {
        // State also asserts that exactly one of the five state objects is active.
        string State(ShopBusterCell c) => new[] { c.goBuy, c.goEquip, c.goEquiped, c.goNotMoney, c.goLocked }.Single(g => g.activeSelf).name;
        Game.Do("shop");
        ShopBusterCell[] cells = All<ShopBusterCell>();
        Assert.Equal(new[] { "NotMoney", "NotMoney", "Locked" }, cells.Select(State));
        Game.Do("buy 0");
        Assert.False(SkinsManager.instance.busters[0].isOpen);
        // 120 coins make both first cells buyable. Buying cell 1 costs 100 and leaves 20, below
        // cell 0's price of 50, so cell 0 shows NotMoney again.
        CoinsManager.instance.IncCoins(120);
        Game.Do("main");
        Game.Do("shop");
        Assert.Equal(new[] { "Buy", "Buy", "Locked" }, cells.Select(State));
        Game.Do("buy 1");
        Assert.Equal(new[] { "NotMoney", "Equip", "Locked" }, cells.Select(State));
        Assert.Equal(20, CoinsManager.instance.countCoins);
        // After selectedHelmet is set to shield, RefreshButton must switch cell 1 to Equiped.
        SkinsManager.instance.selectedHelmet = "shield";
        cells[1].RefreshButton();
        Assert.Equal("Equiped", State(cells[1]));
    }
}
