/*
 * Hides its own object at start unless the menu's debug flag is set.
 */
using UnityEngine;

public class DebugGameObject : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(BaseMenu.instance.isDebug);
    }
}
