/*
 * Sets the render queue of this renderer's material to 3002 when the scene starts.
 */
using UnityEngine;

public class MaskObject : MonoBehaviour
{

    private void Start()
    {
        GetComponent<MeshRenderer>().material.renderQueue = 3002;
    }

    private void Update()
    {
        
    }
}
