/*
 * Lever whose PullObj fires the "Open" animation trigger, moves the linked Tissue and disables the
 * lever's trigger collider.
 */
using DefaultNamespace.ScenesScripts;
using UnityEngine;

namespace DefaultNamespace.Objects
{
    public class Lever : MonoBehaviour, IInteractableObj
    {
        [SerializeField] private Animator _animator;
        [SerializeField] private Tissue _tissue;
        [SerializeField] private Collider _leverTrigger;
        private bool _isItFirstOpen;
        
        public void PullObj()
        {
            if (!_isItFirstOpen)
            {
                _animator.SetTrigger("Open");
                _tissue.MoveTissue();
                _leverTrigger.enabled = false;
            }
            
        }
    }
}
