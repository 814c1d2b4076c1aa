/*
 * Builds one buster button per configured buster at start, laying the buttons out leftward in a
 * row and staggering their show animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContainerBusterButtons : MonoBehaviour
{
    public ButtonBuster prefabButtonBuster;

    void Start()
    {
        int initPosAddX = -120;
        float delay = 2f;
        float addDelay = 0.1f;
        foreach(BusterInfo info in SkinsManager.instance.busters)
        {
            ButtonBuster but = Instantiate(prefabButtonBuster, transform);
            but.Refresh(info, delay);
            RectTransform rt = but.GetComponent<RectTransform>();
            if(rt)
            {
                rt.anchoredPosition = new Vector2(initPosAddX, 90f);
            }
            // The first button sits at x -120 and each next one 195 further left (-315, -510,
            // ...), all at y 90; show delays go 2.0, 2.1, 2.2 seconds.
            initPosAddX -= 195;
            delay += addDelay;
        }
    }
}
