/*
 * One falling, spinning coin sprite for the coin rain. It picks a random fall speed and spin
 * speed, speeds up as it falls, and destroys itself once it drops below y -2000.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour
{
    private RectTransform rt;
    private float speed;
    private float rotateSpeed;
    
    void Start()
    {
        rt = GetComponent<RectTransform>();
        speed = Random.Range(700f, 1500f);
        rotateSpeed = Random.Range(100f, 300f);
    }

    void Update()
    {
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y - speed * Time.deltaTime);
        rt.transform.localEulerAngles = new Vector3(0f, 0f, rt.transform.localEulerAngles.z + rotateSpeed * Time.deltaTime);
        // Speed grows by 10 each frame, so at 60 frames per second a coin gains about 600 units
        // per second of speed every second.
        speed += 10f;

        if(rt.anchoredPosition.y < -2000f)
        {
            Destroy(gameObject);
        }
    }    
}
