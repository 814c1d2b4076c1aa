/*
 * Keeps one fighter's health, weapon and helmet, and handles hits and death. SetDamage decides by
 * part name whether a helmet takes the hit or health drops. Reaching zero health calls Die, which
 * turns on physics and drops the weapon and helmet. For the player, Die opens the game-over menu.
 * For an enemy, it adds one point of score, then either hands removal to its platform or destroys
 * the enemy after 3 seconds along with the spears stuck in it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ragdoll : MonoBehaviour
{
    public bool isPlayer;
    public Spear weapon;
    public WeaponInfo weaponInfo;
    public Transform head;
    public HealthBar healthBar;
    public MovePlatform movePlatform;
    public float maxHealth = 3;
    public float health;

    private Helmet helmet;
    private bool isDead;
    /// <summary>
    /// Spears registered through AddedConnectedSpear, destroyed with this ragdoll in DestroyThis.
    /// </summary>
    private List<Spear> connectedSpears = new List<Spear>();

    void Awake()
    {
        health = maxHealth;
    }

    /// <summary>
    /// The weapon is made in the hand at the spear spawner, so it turns with the aiming arm.
    /// </summary>
    public void AddedWeapon(WeaponInfo info)
    {
        weaponInfo = info;
        weapon = Instantiate(info.prefab, GetComponent<AimingController>().spawnerSpear);
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localEulerAngles = Vector3.zero;
        weapon.DisabledPhysic();
    }

    public void AddedHelmet(HelmetInfo info)
    {
        if (info.prefab)
        {
            helmet = Instantiate(info.prefab, head);
            helmet.transform.localPosition = Vector3.zero;
            helmet.RefreshParams(info.health, info.addedPercentageGold);
        }
    }

    /// <summary>
    /// Returns whether the spear sticks. A head hit on a helmet that is no decoration damages the
    /// helmet instead, and the spear bounces.
    /// </summary>
    public bool SetDamage(float damage, string partName, Vector2 force, Vector2 point)
    {
        // Once dead, every hit counts as stuck and changes nothing.
        if (isDead)
            return true;

        if (partName == "golova")
        {
            // Only head hits on enemies add to the stored head-hit count.
            if (!isPlayer)
                ScoresManager.instance.IncCountHeadHits();

            if (helmet && !helmet.IsDecoration())
            {
                // When the helmet's SetDamage returns true, the reference is dropped, so later
                // head hits reach health; the spear bounces either way.
                if (helmet.SetDamage(damage, force, point))
                    helmet = null;
                return false;
            }
        }

        health -= damage;
        RefreshHealthBar();
        // With maxHealth 2, a hit of 1 leaves health 1 and the bar at 0.5, and a second hit brings
        // it to 0 and calls Die; health can also go below 0.
        if (health <= 0)
            Die();
        return true;
    }

    public void IncreaseHealth(float value)
    {
        if (isDead)
            return;

        // Healing is capped: health 3 with maxHealth 5 plus 1000 gives 5.
        health = Mathf.Min(health + value, maxHealth);
        RefreshHealthBar();
    }

    public bool IsDead()
    {
        return isDead;
    }

    public void AddedConnectedSpear(Spear spear)
    {
        connectedSpears.Add(spear);
    }

    private void RefreshHealthBar()
    {
        if (healthBar)
            healthBar.RefreshHealthBar(health / maxHealth);
    }

    private void Die()
    {
        isDead = true;
        GetComponent<RagdollRefreshJointsScript>().EnablePhysic();

        if (weapon)
            weapon.Drop(Vector2.zero, weapon.transform.position);
        if (helmet)
            helmet.Drop(Vector2.zero, helmet.transform.position);

        if (isPlayer)
        {
            BaseMenu.instance.StateGameOver();
        }
        else
        {
            GamePlayManager.instance.IncScore(1, transform.position);
            if (movePlatform)
                movePlatform.MoveAndRemoveWithDelay(1f);
            else
                Invoke("DestroyThis", 3f);
        }
    }

    private void DestroyThis()
    {
        foreach (Spear spear in connectedSpears)
        {
            // Spears already destroyed elsewhere test false and are skipped.
            if (spear)
                Destroy(spear.gameObject);
        }

        Destroy(gameObject);
    }
}
