/*
 * Links a body part's object back to the Ragdoll that owns it.
 */
using UnityEngine;

public class PartRagdoll : MonoBehaviour
{
    public Ragdoll parentRagdoll;
}
