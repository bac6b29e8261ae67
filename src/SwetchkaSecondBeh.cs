/*
 * A pickup: adds one to the inventory slot at _objectIndex, tells the inventory through PushObj,
 * then destroys itself. The count is raised before PushObj is called.
 */
using DefaultNamespace;
using DefaultNamespace.Objects;
using UnityEngine;

public class SwetchkaSecondBeh : MonoBehaviour, IInteractableObj
{
    private InventorController _inventorController;

    [SerializeField] private int _objectIndex;
    void Start()
    {
        _inventorController = GameObject.FindGameObjectWithTag("Inventor").GetComponent<InventorController>();
    }

    public void PullObj()
    {
        _inventorController.GetObjects[_objectIndex]++;
        _inventorController.PushObj(_objectIndex); 
        Destroy(gameObject);
        Debug.Log("Свечка");
    }
}
