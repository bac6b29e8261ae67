/*
 * Each frame, snaps this object's position to the target's position and leaves its rotation as it
 * is.
 */
using UnityEngine;

public class ClonePositionEveryFrame : MonoBehaviour
{

    public GameObject objectTarget;
    
    void Update()
    {
        gameObject.transform.position = objectTarget.transform.position;
    }
}
