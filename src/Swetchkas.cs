/*
 * A blocker that can be cleared once inventory slot 1 holds an item. Clearing turns off both
 * colliders, hides the object and its effect, and passes slot 1 with its current count to
 * DeletePushObject. Without the item it shows a fading message instead. _objNotPull makes clearing
 * happen only once, so later calls do nothing.
 */
using DefaultNamespace;
using DefaultNamespace.Objects;
using DefaultNamespace.UIInterface;
using UnityEngine;

public class Swetchkas : MonoBehaviour, IInteractableObj
{
    private PlayerInteract _playerInteract;
    private bool _isDoorOpen;
    private bool _objNotPull = true;
    private TextOnOff _textOnOff;
    private InventorController _inventorController;

    [SerializeField] private Collider _Collider;
    [SerializeField] private GameObject _swetchka;
    [SerializeField] private GameObject _EffectObj;
    [SerializeField] private Collider _trCol;
    void Start()
    {
        _textOnOff = GameObject.FindGameObjectWithTag("TextController").GetComponent<TextOnOff>(); 
        _inventorController = GameObject.FindGameObjectWithTag("Inventor").GetComponent<InventorController>();
    }

    public void PullObj()
    {
        if(_objNotPull)
        {
            if(_inventorController.GetObjects[1] > 0)
            {
                _objNotPull = false;
                _Collider.enabled = false;
                _swetchka.SetActive(false);
                _trCol.enabled = false; 
                _EffectObj.SetActive(false);
                _inventorController.DeletePushObject(1, _inventorController.GetObjects[1]);
            }
            else
            {
                _textOnOff.TextChange("Требуется амулет");
                _textOnOff.FadeText();
            }
        }
    }
}
