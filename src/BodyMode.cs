/*
 * Puts the assigned body object on physics layer 7 once, when the scene starts.
 */
using UnityEngine;

public class BodyMode : MonoBehaviour
{
    [SerializeField] GameObject body;

    const int layerGhost = 7;

    void Start()
    {
        body.layer = layerGhost;
    }
}
