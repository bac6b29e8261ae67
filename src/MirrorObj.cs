/*
 * A mirror you can interact with, whose role is set by two serialized flags. A final mirror calls
 * GameManager.LoadCemetry. A portal mirror swaps the active player for the secret one, but only
 * once inventory slot 2 holds an item. A return mirror swaps the two back with no check. The tag
 * lookups happen in Start, so they must finish before PullObj is called.
 */
using DefaultNamespace;
using DefaultNamespace.Game;
using DefaultNamespace.Objects;
using DefaultNamespace.UIInterface;
using UnityEngine;

public class MirrorObj : MonoBehaviour, IInteractableObj
{
    private PlayerInteract _playerInteract;
    private bool _isDoorOpen;
    
    private TextOnOff _textOnOff;
    private InventorController _inventorController;

    [SerializeField] private GameObject _player;
    [SerializeField] private GameObject _sicretPlayer;
    [SerializeField] private bool _itIsPortalTo;
    /// <summary>
    /// Set on the first successful teleport, so later uses of this mirror still work after slot 2
    /// is emptied.
    /// </summary>
    private bool _isMirrorActivated;
    [SerializeField] private bool _isItFinalDoor;
    [SerializeField] private GameManager _gameManager;
    void Start()
    {
        _textOnOff = GameObject.FindGameObjectWithTag("TextController").GetComponent<TextOnOff>(); 
        _inventorController = GameObject.FindGameObjectWithTag("Inventor").GetComponent<InventorController>();
    }

    public void PullObj()
    {
        if(_isItFinalDoor == false)
        {
            if(_itIsPortalTo)
            {
                if(_inventorController.GetObjects[2] > 0 || _isMirrorActivated)
                {
                    _isMirrorActivated = true;
                    _sicretPlayer.SetActive(true);
                    _player.SetActive(false);
                    Debug.Log("Телепорт");
                    // Passes slot 2 and its current count; on repeat uses through the activated
                    // flag this count can be zero.
                    _inventorController.DeletePushObject(2, _inventorController.GetObjects[2]);
                }
                else
                {
                    _textOnOff.TextChange("Требуется свеча");
                    _textOnOff.FadeText();
                }
            }
            else
            {
                // Return path: turns the original player back on and hides the secret one, with no
                // inventory check.
                _sicretPlayer.SetActive(false);
                _player.SetActive(true);
            }
        }
        else
        {
            _gameManager.LoadCemetry();
        }
        
    }
}
