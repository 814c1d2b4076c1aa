/*
 * Moves an orthographic camera between main, shop and play zoom levels while keeping the view's
 * lower-left corner on the anchor's local position. Each switch starts a coroutine that blends
 * size and anchor together and re-places the camera every frame. When the blend ends, it
 * recomputes the gameplay borders and moves four corner markers to the inset view edges.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SmartCamera : MonoBehaviour
{
    private Camera cam;

    public Transform target;
    public Transform anchor;
    private Vector3 beginAnchorPosition;

    public Transform leftBot;
    public Transform leftTop;

    public Transform rightBot;
    public Transform rightTop;

    float mainOrthoSize = 5;
    float shopOrthoSize = 3;
    float playOrthoSize = 7;
    float duration = .5f;

   

    void Awake()
    {
        cam = GetComponent<Camera>();
        // This is captured before any shop transition moves the anchor, so main and play return
        // the anchor to it.
        beginAnchorPosition = anchor.position;

        float ratio = (float)Screen.width / Screen.height;
        // Half-width equals size times ratio, so play mode always shows 26 units across; for
        // example, at 16:9 the size is about 7.31.
        playOrthoSize = 13 / ratio;
    }
    void Start()
    {
        cam.orthographicSize = mainOrthoSize;
        // The size must be set before placing the camera, because the offset from the anchor
        // depends on it.
        GoToAnchor();
    }

    public void ToMain()
    {
        StartCoroutine(OrthographicSizeToTime(duration, mainOrthoSize, beginAnchorPosition));
    }

    public void ToShop()
    {
        StartCoroutine(OrthographicSizeToTime(duration, shopOrthoSize,
            CalculateAnchorPositionForShop(shopOrthoSize)));
    }

    public void ToPlay()
    {

        StartCoroutine(OrthographicSizeToTime(duration, playOrthoSize, beginAnchorPosition));
    }


    private void GoToAnchor()
    {
        float ratio = (float)Screen.width / Screen.height;
        
        // The offset is half the view width and height, so the camera's centre sits up and right
        // of the anchor.
        float x = anchor.localPosition.x + cam.orthographicSize * ratio;
        float y = anchor.localPosition.y + cam.orthographicSize;
        float z = transform.position.z;

        transform.position = new Vector3(x, y, z);
    }
    

    IEnumerator OrthographicSizeToTime(float time, float to, Vector3 needAnchorPos)
    {
        float currentTime = 0;
        float from = cam.orthographicSize;
        Vector3 fromAnchorPos = anchor.position;
        do
        {
            cam.orthographicSize = Mathf.Lerp(from, to, currentTime / time);
            anchor.position = Vector3.Lerp(fromAnchorPos, needAnchorPos, currentTime / time);
            GoToAnchor();
            currentTime += Time.deltaTime;
            yield return null;
        }
        while (currentTime <= time);
        // The final values are set exactly because the last lerp fraction in the loop is usually
        // below 1.
        cam.orthographicSize = to;
        anchor.position = needAnchorPos;
        GoToAnchor();
        // Borders are recomputed only here, so during the blend gameplay limits still match the
        // previous view.
        RecalculateBorders();
        yield return null;
    }

    void RecalculateBorders()
    {
        // This is the half-width in world units. The insets then trim 12 units on the left, 3 on
        // the right, 5 at the top and 3 at the bottom, while the lower border passed to the
        // manager is fixed at -6.1.
        float orthSizeX = (cam.orthographicSize * Screen.width / Screen.height);
        float orthSizeY = cam.orthographicSize;

        float angleX = 12f;
        float angleXRight = 3f;
        float angleYtop = 5f;
        float angleYbot = 3f;
        float down = -6.1f;
        GamePlayManager.instance.SetBorders(-orthSizeX + transform.position.x + angleX, orthSizeX + transform.position.x - angleXRight,
            (orthSizeY + transform.position.y) - angleYtop, down);

        // The two-argument Vector3 constructor places each marker at z = 0.
        leftBot.position = new Vector3(-orthSizeX + transform.position.x + angleX,
            (-orthSizeY + transform.position.y) + angleYbot);

        leftTop.position = new Vector3(-orthSizeX + transform.position.x + angleX,
            (orthSizeY + transform.position.y) - angleYtop);

        rightBot.position = new Vector3(orthSizeX + transform.position.x - angleXRight,
            (-orthSizeY + transform.position.y) + angleYbot);

        rightTop.position = new Vector3(orthSizeX + transform.position.x - angleXRight,
            (orthSizeY + transform.position.y) - angleYtop);
    }

    Vector3 CalculateAnchorPositionForShop(float orthoSize)
    {
        float ratio = (float)Screen.width / Screen.height;
        // For example, size 3 at 16:9 gives a half-width of about 5.33, so the anchor lands 2.93
        // units left of the target and 0.625 below it.
        float orthSizeX = (orthoSize * ratio);
        float orthSizeY = orthoSize;
        float targetHalfSize = 2.75f;

        // Shifts left by 27.5% of the full view width so the target sits off-centre, and
        // vertically from half of targetHalfSize plus a one-unit margin.
        return new Vector3(target.position.x - 0.275f*orthSizeX*2, target.position.y
            + targetHalfSize/2 - orthSizeY + 1f, anchor.position.z);
    }

    


}
