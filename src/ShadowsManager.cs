/*
 * Draws a ground shadow for registered objects. AddedShadow creates one shadow copy per target and
 * remembers which register asked for it. RemoveShadow destroys every shadow of that register. Each
 * LateUpdate destroys shadows whose target is gone and places the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShadowsManager : MonoBehaviour
{
    public static ShadowsManager instance;
    public Transform prefabShadow;

    private List<(RegisterShadow register, Transform target, Transform shadow, float koefScaleY)> shadows =
        new List<(RegisterShadow, Transform, Transform, float)>();

    void Awake()
    {
        instance = this;
    }

    public void AddedShadow(RegisterShadow register, Transform[] targetsShadow, float koefScaleY)
    {
        foreach (Transform target in targetsShadow)
        {
            shadows.Add((register, target, Instantiate(prefabShadow, transform), koefScaleY));
        }
    }

    public void RemoveShadow(RegisterShadow register)
    {
        // The list is walked backwards so that removing an entry does not skip the next one.
        for (int i = shadows.Count - 1; i >= 0; i--)
        {
            if (shadows[i].register == register)
            {
                RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Each shadow lies on the ground under its target's x, smaller the higher the target is.
    /// </summary>
    void LateUpdate()
    {
        float groundY = GamePlayManager.instance.ground.transform.position.y;
        for (int i = shadows.Count - 1; i >= 0; i--)
        {
            var (_, target, shadow, koefScaleY) = shadows[i];
            if (!target)
            {
                RemoveAt(i);
                continue;
            }
            // With koefScaleY 1, a target 4 above the ground gives 1 - 0.4 = 0.6; 10 or more above
            // gives 0, and a target below the ground is clamped to 1.
            float scale = Mathf.Clamp(1f - (target.position.y - groundY) * 0.1f * koefScaleY, 0f, 1f);
            shadow.position = new Vector3(target.position.x, groundY, 0);
            shadow.localScale = new Vector3(scale, scale, 1);
        }
    }

    private void RemoveAt(int i)
    {
        Destroy(shadows[i].shadow.gameObject);
        shadows.RemoveAt(i);
    }
}
