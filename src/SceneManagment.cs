/*
 * Activates the assigned object when a collider carrying PlayerMovement enters this trigger;
 * nothing here deactivates it again.
 */
using UnityEngine;

public class SceneManagment : MonoBehaviour
{
    [SerializeField] private GameObject _gameObject;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.TryGetComponent(out PlayerMovement playerMovement))
        {
            _gameObject.SetActive(true);
        }
    }
}
