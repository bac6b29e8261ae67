using DefaultNamespace;
using DefaultNamespace.UIInterface;
using UnityEngine;

/// <summary>
/// Shows a prompt while inside an interactable trigger and collects the object once on E;
/// _isObjCollect blocks repeats until the next enter.
/// </summary>
public class PlayerInteract : MonoBehaviour
{
    
    /// <summary>
    /// Можно ли подобрать объект
    /// </summary>
    private bool _isPlayerInObj = false;
    /// <summary>
    /// Объект, котоырй можно подобрать
    /// </summary>
    private IInteractableObj _interactableObj;
    /// <summary>
    /// Поднят ли объект
    /// </summary>
    private bool _isObjCollect = false;
    
    /// <summary>
    /// Отображение текста взаимодействия с объектом для игрока
    /// </summary>
    [SerializeField] private TextOnOff _textOnOff;
    /// <summary>
    /// Аудиоклип при взаимодействии с объектом
    /// </summary>
    [SerializeField] private AudioSource _audioSource;
    /// <summary>
    /// Собираемое аудио
    /// </summary>
    [SerializeField] private AudioClip _takeClip;



    
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("a");
        if (other.gameObject.TryGetComponent(out IInteractableObj interactableObj))
        {
            _isPlayerInObj = true;
            _interactableObj = interactableObj;
            // Entering a new object resets the collected flag, so each entry allows one more
            // pickup.
            _isObjCollect = false;
            _textOnOff.TextChange("Нажмите Е");
            _textOnOff.TextOnOffController(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Debug.Log("b");
        // Any interactable leaving clears the current target, even when it is not the object
        // stored on enter.
        if (other.gameObject.TryGetComponent(out IInteractableObj interactableObj))
        {
            _isPlayerInObj = false;
            _interactableObj = null;
            _textOnOff.TextOnOffController(false);
        }
    }
    
    

    private void Update()
    {
        // Needs a target and no pickup yet in this stay; the prompt is hidden before PullObj runs.
        if (Input.GetKeyDown(KeyCode.E) && !_isObjCollect && _interactableObj != null)
        {
            _isObjCollect = true;
            _textOnOff.TextOnOffController(false);
            
            Debug.Log("Pull");
            _audioSource.PlayOneShot(_takeClip);
            
            _interactableObj.PullObj();
        }
    }
}
