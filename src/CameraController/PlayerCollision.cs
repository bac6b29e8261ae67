/*
 * Tracks player health against enemy contact. Touching an Enemy deals an immediate hit and starts
 * a repeating damage loop. Once no enemy has been touching for a short grace period, that loop
 * stops and regeneration starts. The slider and text mirror _playerHP after every change, and
 * reaching zero calls GameManager.GameOver. _enemiesInCol counts touching enemies so that only the
 * last exit can end the damage.
 */
using System.Collections;
using DefaultNamespace.Enemyes;
using DefaultNamespace.Game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CameraController
{
    public class PlayerCollision : MonoBehaviour
    {
        [SerializeField] private GameManager _gameManager;
        [SerializeField] private Slider _slider;
        private int _playerHP = 100;
        
        
        private Coroutine _healCoroutine;
        [SerializeField] private float _playerHillDelay;
        [SerializeField] private TMP_Text _hpText;
        
        private Coroutine _damageCoroutine;
        [SerializeField] private float _damageDelay;

        private bool _isPlayerInCol;
        private int _enemiesInCol;
        /// <summary>
        /// Set on the first enemy contact and cleared only once no enemy remains, so further
        /// enemies touching at the same time add no extra hit or damage loop.
        /// </summary>
        private bool _isItFirstCol;
        private bool _firstColDamage;
        [SerializeField]private AudioSource _audioSource;
        [SerializeField] AudioClip _pickClip;


        
       
        

        
        
        private void Damage(int damage)
        {
            // A hit that would bring HP to zero or below sets it to 0 instead. Starting from 100,
            // three 34-point hits give 66, then 32, then 0, which also calls GameOver.
            if (_playerHP-damage>0)
            {
                _playerHP -= damage;
            }
            else
            {
                _playerHP = 0;
                
                _gameManager.GameOver();
            }
            UpdateValues();
        }

        private void UpdateValues()
        { 
            _slider.value = _playerHP;
            _hpText.text = $"{_playerHP}";
        }


        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.TryGetComponent(out Enemy enemy))
            {
                _isPlayerInCol = true;
                _enemiesInCol++;
                Debug.Log("Col");
                // Any enemy contact halts regeneration at once.
                if (_healCoroutine != null)
                {
                    StopCoroutine(_healCoroutine);
                }
                if (!_isItFirstCol)
                {
                    _isItFirstCol = true;
                    Damage(34);
                    _audioSource.PlayOneShot(_pickClip);
                    _damageCoroutine = StartCoroutine(DamageDelay());
                }
                
                    
            }
        }

        private IEnumerator DamageDelay()
        {
            // The condition is checked before each wait, so the loop ends right after the hit that
            // takes HP to 0.
            while (_playerHP>0)
            {
                yield return new WaitForSeconds(_damageDelay);
                _audioSource.PlayOneShot(_pickClip);
                Damage(34);
            }
            
        }

        private void OnCollisionExit(Collision other)
        {
            if (other.gameObject.TryGetComponent(out Enemy enemy))
            {
                 // Leaving is handled after a 0.5 second delay rather than immediately, and only if
                 // no enemy is touched by then.
                 _enemiesInCol--;
                 StartCoroutine(delayAtack());
            }
        }

        private IEnumerator delayAtack()
        {
            yield return new WaitForSeconds(0.5f);
            // Another enemy is still touching, so the damage loop keeps running.
            if (_enemiesInCol > 0) yield break;
            _isPlayerInCol = false;

            _isItFirstCol = false;
                Debug.Log("out");
                if (_damageCoroutine!=null)
                {
                    StopCoroutine(_damageCoroutine);
                    _damageCoroutine = null;
                }

                StartHeal();
        }

        private void StartHeal()
        {
            // Stopping any running loop first keeps two healing loops from raising HP together.
            if (_healCoroutine!=null)
            {
                StopCoroutine(_healCoroutine);
            }
            _healCoroutine = StartCoroutine(PlayerHealing());
        }
     

        private IEnumerator PlayerHealing()
        {
                while (true)
            {
                yield return new WaitForSeconds(_playerHillDelay);
                
                // Adds 1 HP every _playerHillDelay seconds and stops once HP reaches 100.
                if (_playerHP>=100)
                {
                    break;
                }
                _playerHP++;
                UpdateValues();

            }
            
            
            
        }
    }
}
