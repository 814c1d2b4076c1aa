/*
 * Eases a UI image's fill toward the latest requested value using Lerp with deltaTime times 10; at
 * 60 frames per second each frame closes about a sixth of the gap. A value of zero or below
 * removes the bar half a second later.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
    public UnityEngine.UI.Image imageHealth;
    public float needFilled;
    
	// Use this for initialization
	void Start () {
        imageHealth.fillAmount = 1;
        needFilled = 1;
	}
	
    public void RefreshHealthBar(float filled)
    {
        needFilled = filled;

        if (filled <= 0)
        {
            Destroy(gameObject,.5f);
        }
    }

	// Update is called once per frame
	void Update () {
        if (needFilled != imageHealth.fillAmount)
        {
            imageHealth.fillAmount = Mathf.Lerp(imageHealth.fillAmount, needFilled, Time.deltaTime * 10);
        }
	}
}
