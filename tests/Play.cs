using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a new game from the example's scene and drives it as the player would.</summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Game.Start();
    }

    protected static Ragdoll Player => GamePlayManager.instance.ragdollPlayer;

    protected static void Wait(float seconds) => Host.Run(seconds);

    protected static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    protected static Spear[] Spears(string layer) => All<Spear>().Where(s => s.gameObject.layer == LayerMask.NameToLayer(layer)).ToArray();

    /// <summary>An enemy standing at x = 2 with the first weapon and the given helmet.</summary>
    protected static Ragdoll Enemy(string helmet = "skin0")
    {
        GameObject enemy = Object.Instantiate(GamePlayManager.instance.prefabRagdollEnemy1);
        enemy.transform.position = new Vector3(2, -6.1f);
        Ragdoll ragdoll = enemy.GetComponent<Ragdoll>();
        ragdoll.AddedWeapon(SkinsManager.instance.GetWeaponInfo("skin1"));
        ragdoll.AddedHelmet(SkinsManager.instance.GetHelmetInfo(helmet));
        Wait(1 / 60f);
        return ragdoll;
    }

    /// <summary>Aims and throws; 0 degrees hits the body of an enemy at x = 2, 10 degrees its head.</summary>
    protected static Spear Throw(float angle)
    {
        Game.Do("aim " + angle);
        Game.Do("shoot");
        return Spears("PlayerBullet").Last();
    }
}
