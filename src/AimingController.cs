/*
 * Turns a character's aiming transform toward a requested angle within a clamped arc, remembers
 * that angle for spawning, and fires. Aiming is called repeatedly to rotate, Shoot hides the
 * player's trajectory and fires the "shoot" animator trigger, and AddedSpear launches a spear at
 * the angle from the last Aiming call. Characters with a negative x scale get a 180-degree offset.
 */
using UnityEngine;

public class AimingController : BaseController
{
    public Transform aimingTransform;
    public float startFixAngle;
    float angleAiming;
    bool between360;
    Animator animator;
    public Transform spawnerSpear;
    public float minValue = 290, maxValue = 27;

    public virtual void Start()
    {
        animator = GetComponent<Animator>();
        // When minValue exceeds maxValue the allowed arc wraps through 0; the defaults 290 and 27
        // allow [290, 360] and [0, 27].
        between360 = minValue > maxValue;
    }

    public void Aiming(float angle, float power)
    {
        if (GamePlayManager.instance.ragdollPlayer && transform == GamePlayManager.instance.ragdollPlayer.transform)
        {
            GamePlayManager.instance.ragdollPlayer.weapon.ShowTrajectory();
        }

        if (transform.localScale.x < 0)
            angle = FixedAngle_0_360(angle + 180 - startFixAngle);
        else
            angle = FixedAngle_0_360(angle + startFixAngle);

        if (between360)
        {
            // Angles in the upper half snap to the wrapped arc's lower end and others to its upper
            // end, so 200 becomes 290 and 100 becomes 27.
            if (angle >= 180)
                angle = Mathf.Clamp(angle, minValue, 360);
            else
                angle = Mathf.Clamp(angle, 0, maxValue);
        }
        else
        {
            angle = Mathf.Clamp(angle, minValue, maxValue);
        }

        // Undoes the offset added above, modulo 360, so angleAiming is the clamped angle in the
        // caller's frame.
        if (transform.localScale.x < 0)
            angleAiming = angle + 180 + startFixAngle;
        else
            angleAiming = angle - startFixAngle;

        aimingTransform.eulerAngles = new Vector3(aimingTransform.eulerAngles.x, aimingTransform.eulerAngles.y, angle);
    }

    public void Shoot()
    {
        if (GamePlayManager.instance.ragdollPlayer && transform == GamePlayManager.instance.ragdollPlayer.transform)
        {
            GamePlayManager.instance.ragdollPlayer.weapon.HideTrajectory();
        }

        animator.SetTrigger("shoot");
    }

    public void AddedSpear()
    {
        Quaternion rot = Quaternion.Euler(0, 0, angleAiming);
        WeaponInfo weapon = GetComponent<Ragdoll>().weaponInfo;
        Spear spear = Instantiate(weapon.prefab, spawnerSpear.position, rot);
        spear.EnabledPhysic();
        spear.AddForce();
        if (GetComponent<Ragdoll>().isPlayer)
            spear.gameObject.layer = LayerMask.NameToLayer("PlayerBullet");
        else
            spear.gameObject.layer = LayerMask.NameToLayer("EnemyBullet");
    }

    /// <summary>
    /// Wraps into [0, 360) by whole turns, so -30 becomes 330 and 725 becomes 5.
    /// </summary>
    float FixedAngle_0_360(float value)
    {
        while (value < 0)
            value += 360;

        while (value >= 360)
            value -= 360;

        return value;
    }


}
