/*
 * Pickup that increments its slot's count in the inventory found by the "Inventor" tag, refreshes
 * that slot's display, then destroys itself.
 */
using UnityEngine;

namespace DefaultNamespace.Objects
{
    public class Key : MonoBehaviour, IInteractableObj
    {
        private InventorController _inventorController;
        [SerializeField] private int _objectIndex;

        private void Start()
        {
            _inventorController = GameObject.FindGameObjectWithTag("Inventor").GetComponent<InventorController>();
        }

        public void PullObj()
        {
            // Incrementing before PushObj makes the displayed count include this key.
            _inventorController.GetObjects[_objectIndex]++;
            _inventorController.PushObj(_objectIndex);
            Destroy(gameObject);
            Debug.Log("Ключ");
        }
    }
}
