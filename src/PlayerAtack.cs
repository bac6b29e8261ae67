/*
 * Handles the player's melee attack. A trigger collider tracks the enemies inside the attack zone,
 * and a left click swings when the cooldown allows. Each swing plays the slash effect and sound.
 * It then pushes back and damages every tracked enemy that still exists, playing the hit clip once
 * for each one. A coroutine allows the next swing after _readyDelay.
 */
using System.Collections;
using System.Collections.Generic;
using DefaultNamespace.Enemyes;
using UnityEngine;

public class PlayerAtack : MonoBehaviour
{
    [SerializeField] private int _damage;


    /// <summary>
    /// Enemies currently inside the trigger; each trigger entry adds one element, and each exit
    /// removes one matching element.
    /// </summary>
    private List<Enemy> _currentEnemy = new List<Enemy>(20);
    private bool _isObjInAtackZone;
    [SerializeField] private float _speedVelosity;
    [SerializeField] private ParticleSystem _particleSystemSlash;
    [SerializeField] private Transform _playerTransform;
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private AudioClip _audioClip;
    [SerializeField] private AudioClip _audioSlash;
    [SerializeField] private float _readyDelay;

    private bool _isPlayerReady = true;
    
    private void OnTriggerEnter(Collider other)
    {

        // Set for any collider that enters, enemy or not; only an exit recounts the enemies to
        // clear it.
        _isObjInAtackZone = true;
        if(other.gameObject.TryGetComponent(out Enemy enemy))
        {
            _currentEnemy.Add(enemy);
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        // An exit removes only the leaving enemy; the flag stays set while enemies remain.
        if(other.gameObject.TryGetComponent(out Enemy enemy))
        {
            if (enemy == null) return;
            _currentEnemy.Remove(enemy);
        }
        _isObjInAtackZone = _currentEnemy.Count > 0;
    }
    

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && _isPlayerReady)
        {
            // Cleared before the coroutine starts, so extra clicks are ignored until the delay
            // ends.
            _isPlayerReady = false;
            StartCoroutine(PlayerReStore());
            _particleSystemSlash.Play();
            _audioSource.PlayOneShot(_audioSlash);
            if (_isObjInAtackZone && _currentEnemy != null)
            {
                Debug.Log(_currentEnemy);
                foreach (var enemy in _currentEnemy)
                {

                    // A destroyed entry is skipped; the enemies after it are still hit.
                    if (enemy == null) continue;
                    // Fetches Enemy again from the same object before pushing it away from the
                    // player's position and applying _damage.
                    if (enemy.gameObject.TryGetComponent(out Enemy enemyBehaviour))
                    {
                        Debug.Log("aA");
                        enemyBehaviour.PushBack(_playerTransform.position);
                        _audioSource.PlayOneShot(_audioClip);
                        enemyBehaviour.DamageEnemy(_damage);
                    }
                }
            }
            
        }
    }


    /// <summary>
    /// Re-enables attacking after the delay; for example, with _readyDelay 0.5, a click at t=2
    /// blocks further swings until about t=2.5.
    /// </summary>
    private IEnumerator PlayerReStore()
    {
        yield return new WaitForSeconds(_readyDelay);
        _isPlayerReady = true;
    }
}
