/*
 * Copies FollowObj's world position onto this object every frame, leaving rotation and scale
 * alone.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public GameObject FollowObj;

    private void Update()
    {
        if (FollowObj != null)
        {
            transform.position = FollowObj.transform.position;
        }
    }
}
