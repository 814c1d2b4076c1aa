/*
 * Aims an enemy automatically in a loop. Three seconds after Start it picks an angle toward the
 * player with random jitter. Update turns toward that angle at speedAiming degrees per second
 * through Aiming. On arrival it schedules Shoot one second later and the next aim three seconds
 * later.
 */
using UnityEngine;

public class EnemyAimingController : AimingController
{
    float needAngle, currentAngle;

    bool isAiming;

    float needPower = 1, speedAiming = 100;

    public override void Start()
    {
        base.Start();

        // Chosen so that Aiming's offset yields 0 at the start: -startFixAngle + startFixAngle is
        // 0, and startFixAngle + 180 + 180 - startFixAngle is 360, which wraps to 0.
        if (transform.localScale.x > 0)
            currentAngle = -startFixAngle;
        else
            currentAngle = startFixAngle + 180;

        Invoke("BeginAiming", 3);
    }

    void BeginAiming()
    {
        isAiming = true;

        // With no player the last target is kept.
        if (!GamePlayManager.instance.ragdollPlayer)
            return;

        float angle = Mathf.Atan2(GamePlayManager.instance.ragdollPlayer.transform.position.y - transform.position.y, GamePlayManager.instance.ragdollPlayer.transform.position.x - transform.position.x) * Mathf.Rad2Deg;

        if (transform.localScale.x > 0)
        {
            float angle1 = -startFixAngle + maxValue;
            float angle2 = -startFixAngle + minValue - 360;
            needAngle = Random.Range(Mathf.Min(angle1, angle2), Mathf.Max(angle1, angle2));
        }
        else
        {
            float angle1 = startFixAngle + 180 - maxValue;
            float angle2 = startFixAngle + 180 - minValue + 360;
            needAngle = Random.Range(Mathf.Min(angle1, angle2), Mathf.Max(angle1, angle2));
        }

        // Adds integer jitter from -20 up to 19 degrees to the direction toward the player.
        needAngle = angle + Random.Range(-20, 20);

    }

    void EndAiming()
    {
        isAiming = false;

        Invoke("Shoot", 1);

        Invoke("BeginAiming", 3);
    }

    void Update()
    {
        if (isAiming)
        {

            currentAngle = Mathf.MoveTowardsAngle(currentAngle, needAngle, speedAiming * Time.deltaTime);

            Aiming(currentAngle, needPower);

            // MoveTowardsAngle returns needAngle itself once it is within one frame's step, so
            // this equality is reached.
            if (currentAngle == needAngle)
            {
                EndAiming();
            }
        }
    }
}
