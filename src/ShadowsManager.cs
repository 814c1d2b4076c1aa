using System.Collections.Generic;
using UnityEngine;

public class ShadowsManager : MonoBehaviour
{
    public static ShadowsManager instance;
    public Transform prefabShadow;

    private List<RegisterShadow> registers = new List<RegisterShadow>();
    private List<Transform> targets = new List<Transform>();
    private List<Transform> shadows = new List<Transform>();
    private List<float> koefs = new List<float>();

    void Awake()
    {
        instance = this;
    }

    public void AddedShadow(RegisterShadow register, Transform[] targetsShadow, float koefScaleY)
    {
        foreach (Transform target in targetsShadow)
        {
            registers.Add(register);
            targets.Add(target);
            shadows.Add(Instantiate(prefabShadow, transform));
            koefs.Add(koefScaleY);
        }
    }

    public void RemoveShadow(RegisterShadow register)
    {
        for (int i = registers.Count - 1; i >= 0; i--)
        {
            if (registers[i] == register)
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
        for (int i = targets.Count - 1; i >= 0; i--)
        {
            if (!targets[i])
            {
                RemoveAt(i);
                continue;
            }
            float scale = Mathf.Clamp(1f - (targets[i].position.y - groundY) * 0.1f * koefs[i], 0f, 1f);
            shadows[i].position = new Vector3(targets[i].position.x, groundY, 0);
            shadows[i].localScale = new Vector3(scale, scale, 1);
        }
    }

    private void RemoveAt(int i)
    {
        Destroy(shadows[i].gameObject);
        registers.RemoveAt(i);
        targets.RemoveAt(i);
        shadows.RemoveAt(i);
        koefs.RemoveAt(i);
    }
}
