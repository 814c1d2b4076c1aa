/*
 * Empty MonoBehaviour base that AimingController derives from; its Start and Update do nothing.
 */
using UnityEngine;

public class BaseController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
