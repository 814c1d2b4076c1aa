/*
 * Drifts a sprite sideways between two marker transforms. On start it picks a random transparency,
 * height, starting x and speed, and the direction flag decides which marker is the start. Each
 * frame it moves toward the end marker and jumps back to the start marker on arrival. Start reads
 * both markers without checking them, while Update only moves the cloud when both are assigned.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public bool isMoveLeft = true;
    public Transform leftPos;
    public Transform rightPos;

    public float speed = 10;

    private Vector3 posBegin;
    private Vector3 posEnd;

    // Use this for initialization
    void Start()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        
        if (sr)
        { 
            var tmpColor = sr.color;
            tmpColor.a = Random.Range(0.2f, 0.5f);
            sr.color = tmpColor;
        }

        transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(5f,15f), transform.localPosition.z);

        if (isMoveLeft)
        {
            posBegin = rightPos.localPosition;
            posEnd = leftPos.localPosition;
        }
        else
        {
            posBegin = leftPos.localPosition;
            posEnd = rightPos.localPosition;
        }

        // Both ends take the cloud's own height so the path stays flat; otherwise MoveTowards
        // would slide the cloud toward the markers' heights.
        posBegin.y = transform.localPosition.y;
        posEnd.y = transform.localPosition.y;

        transform.localPosition = new Vector3(Random.Range(posBegin.x, posEnd.x), transform.localPosition.y, transform.localPosition.z);

        speed = Random.Range(.5f, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (leftPos && rightPos)
        {
            // Exact equality works here because MoveTowards lands exactly on the target once it is
            // within one step.
            if (transform.localPosition == posEnd)
            {
                transform.localPosition = posBegin;
            }
            else
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, posEnd, speed * Time.deltaTime);
            }
        }
    }
}
