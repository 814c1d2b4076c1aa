using UnityEngine;

public class MoveEnemy : MonoBehaviour
{
    private bool isMoved;
    private Vector3 toPos;
    public float speed = 4f;

    /// <summary>
    /// Puts the enemy at fromPos and walks it to toPos.
    /// </summary>
    public void MoveTo(Vector3 fromPos, Vector3 toPos)
    {
        transform.position = fromPos;
        this.toPos = toPos;
        isMoved = true;
    }

    void Update()
    {
        if (isMoved)
        {
            transform.position = Vector3.MoveTowards(transform.position, toPos, speed * Time.deltaTime);
            isMoved = transform.position != toPos;
        }
    }
}
