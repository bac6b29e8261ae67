/*
 * MoveTissue tweens the object down to height _minPos over _speed seconds. FixedUpdate destroys it
 * once it is at or below that height, even if it started there.
 */
using DG.Tweening;
using UnityEngine;

public class Tissue : MonoBehaviour
{

    [SerializeField] private float _speed;
    [SerializeField] private float _minPos;
    public void MoveTissue()
    {
        transform.DOMoveY(_minPos, _speed);
    }

    private void FixedUpdate()
    {
        if (transform.position.y <= _minPos)
        {
            Destroy(gameObject);
        }
    }
}
