using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Drives the animator's float parameter "Speed"; the controller must define it.
/// </summary>
public class AnimationFantasma : MonoBehaviour
{
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The signature fits UnityEvent&lt;float&gt;, such as PlayerMovement.OnVelocityChanged, so it
    /// can be wired in the inspector.
    /// </summary>
    public void SetSpeed(float speed)
    {
        animator.SetFloat("Speed", speed);
    }
}
