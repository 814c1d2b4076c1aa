/*
 * Fires a volley of arrows once activated. It detaches from its parent, and AddArrow then spawns
 * one arrow every 0.03 seconds until 15 exist. Each arrow is tilted about -45 degrees, sits 1.2
 * units further right than the last, has physics and force enabled, and goes on the player bullet
 * layer.
 */
using UnityEngine;

public class RainArrowsBuster : BaseBuster {
    public Spear prefabArrow;
    public Transform trSpawner;
    private int currentCountArrows = 0;
    private int maxCountArrows = 15;
    private Vector3 posSpawnerArrow;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void Activate()
    {
        transform.parent = null;
        posSpawnerArrow = trSpawner.position;

        AddArrow();
    }

    private void AddArrow()
    {
        currentCountArrows++;

        var arrow = Instantiate(prefabArrow, posSpawnerArrow, Quaternion.Euler(0, 0, -45 + Random.Range(-5f, 5f)));
        posSpawnerArrow.x += 1.2f;
        arrow.EnabledPhysic();
        arrow.AddForce();
        arrow.gameObject.layer = LayerMask.NameToLayer("PlayerBullet");

        if (currentCountArrows < maxCountArrows)
        {
            Invoke("AddArrow",.03f);
        }
    }
}
