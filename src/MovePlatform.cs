/*
 * Slides a platform toward a target point each frame and, when asked, lifts it 20 units after a
 * delay, then destroys it and every spear registered on it four seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovePlatform : MonoBehaviour
{

    private bool isMoved;
    private Vector3 toPos;

    public Ragdoll ragdoll;
    public float speed = 5f;

    public List<Spear> connectedSpears = new List<Spear>();

    void Awake()
    {

    }

    

    public void MoveTo(Vector3 fromPos, Vector3 toPos, bool isHorizontal)
    {
        transform.position = fromPos;
        // MoveTo snaps the platform to fromPos first, so each move starts there, and Update
        // carries out the motion.
        this.toPos = toPos;
        isMoved = true;
    }

    void Update()
    {
        if (isMoved)
        {
            transform.position = Vector3.MoveTowards(transform.position, toPos, speed * Time.deltaTime);
            // MoveTowards never overshoots, so this threshold ends the move once the platform is
            // within 0.1 units of the target.
            if(Vector3.Distance(transform.position,toPos) < 0.1f)
            {
                isMoved = false;
                Debug.Log("DISABLED");
            }
        }
    }


    public void MoveAndRemoveWithDelay(float delay)
    {
        Invoke("MoveAndRemove", delay);
    }

    private void MoveAndRemove()
    {
        MoveTo(transform.position, new Vector3(transform.position.x,
            transform.position.y + 20, transform.position.z), false);

        // At the default speed of 5, the 20-unit climb takes about four seconds, so destruction
        // comes roughly as the lift finishes.
        Invoke("DestroyThis", 4f);
    }

    public void AddedConnectedSpear(Spear spear)
    {
        connectedSpears.Add(spear);
    }

    public void DestroyThis()
    {
        foreach(var spear in connectedSpears)
        {
            Destroy(spear.gameObject);
        }

        Destroy(gameObject);
    }
}
