/*
 * Raises OnPlayerEnter whenever an object carrying PlayerMovement touches this one, either by a
 * solid collision or by entering it as a trigger. Every contact is logged first.
 */
using UnityEngine;
using Unity;
using UnityEngine.Events;

public class Trigger : MonoBehaviour
{
    public UnityEvent OnPlayerEnter = new UnityEvent();

    void OnCollisionEnter(Collision c)
    {
        Debug.Log(c);
        if (c.transform.GetComponent<PlayerMovement>() != null)
        {
            OnPlayerEnter.Invoke();
        }
        
    }

    void OnTriggerEnter(Collider c)
    {
        Debug.Log(c);
        if(c.transform.GetComponent<PlayerMovement>() != null)
        {
            OnPlayerEnter.Invoke();
        }
    }
}
