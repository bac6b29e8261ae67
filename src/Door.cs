/*
 * A door that opens when used, but only if inventory slot 0 holds at least one item. On the first
 * successful use it fires OnSuccess, turns off its solid collider and its trigger, plays the Open
 * animation, and passes slot 0 with its whole current count to DeletePushObject. Without the item
 * it fires OnUseMe and shows a fading message instead. Start must run before PullObj, because both
 * lookups by tag happen there.
 */
using DefaultNamespace;
using DefaultNamespace.Objects;
using DefaultNamespace.UIInterface;
using UnityEngine;
using UnityEngine.Events;

public class Door : MonoBehaviour, IInteractableObj
{
    private PlayerInteract _playerInteract;
    private bool _isDoorOpen;
    /// <summary>
    /// Cleared once the door opens, so any later call to PullObj does nothing.
    /// </summary>
    private bool _isFirstCol = true;
    
    public UnityEvent OnUseMe = new UnityEvent();  
    public UnityEvent OnSuccess = new UnityEvent();

    private TextOnOff _textOnOff;
    private InventorController _inventorController;

    [SerializeField] private Animator _doorAnimation;
    [SerializeField] private Collider _doorCollider;
    [SerializeField] private Collider _doorTrig;
    void Start()
    {
        _textOnOff = GameObject.FindGameObjectWithTag("TextController").GetComponent<TextOnOff>(); 
        _inventorController = GameObject.FindGameObjectWithTag("Inventor").GetComponent<InventorController>();
    }

    public void PullObj()
    {
        if(_isFirstCol)
        {
            // A failed check leaves this flag set, so the player can try again after finding the
            // key.
            if(_inventorController.GetObjects[0] > 0)
            {
                OnSuccess.Invoke();
                _doorCollider.enabled = false;
                _doorTrig.enabled = false;
                _doorAnimation.SetTrigger("Open");
                _inventorController.DeletePushObject(0, _inventorController.GetObjects[0]);
                _isFirstCol = false;
            }
            else
            {
                OnUseMe.Invoke();
                _textOnOff.TextChange("Требуется ключ");
                _textOnOff.FadeText();
            }
        }
    }
}
