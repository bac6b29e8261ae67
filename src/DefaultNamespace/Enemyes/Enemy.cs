/*
 * Drives a chasing enemy. Each frame it faces the player on the horizontal plane and keeps its
 * health canvas above it at a fixed height. While the chase flag is set, its NavMesh agent heads
 * for the player; otherwise its rigidbody velocity is zeroed. The flag is set on trigger entry and
 * cleared on trigger exit or on touching the player, and it comes back after a delay once contact
 * ends. Callers apply damage through DamageEnemy and knockback through PushBack, whose decay runs
 * from Update.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.UI;

namespace DefaultNamespace.Enemyes
{
    public class Enemy : MonoBehaviour
    {
        [SerializeField] private Rigidbody _rigidbody;
        private Vector3 _direction;
        private Transform _transformPlayer;
        private bool _playerInAtack;
        [SerializeField] private NavMeshAgent _meshAgent;
        public UnityEvent<float> OnVelocityChanged = new UnityEvent<float>();
        [SerializeField] private GameObject _transformCanvas;
        [SerializeField] private Slider _slider;
        [SerializeField] private float _offset;
        /// <summary>
        /// Health starts at 100 and is written to the slider unscaled.
        /// </summary>
        private int _hpEnemy = 100;   
        private bool _isPushBack;
        private float _pushBackCurrent;
        private Vector3 _pushingBackFrom = Vector3.zero;
        private Vector3 _pushingBackDirection = Vector3.zero;    
        public float pushBackPower = 60f;
        public float pushBackBraking = 180f;

        private void Start()
        {
            // Start needs an object tagged "Player"; if none exists the lookup returns null and
            // GetComponent throws.
            _transformPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }

        private void OnTriggerEnter(Collider other)
        {
           if (other.gameObject.TryGetComponent<PlayerMovement>(out var player))
           {
                _playerInAtack = true;
           }
        }

        private void OnTriggerExit(Collider other)
        {
           if (other.gameObject.TryGetComponent<PlayerMovement>(out var player))
           {
            _playerInAtack = false;
           }
        }

        public void DamageEnemy(int damage)
        {
            // Damage that would leave 0 or less sets health to 0 and destroys the enemy: 30 damage
            // at 30 HP destroys it, while at 31 HP it leaves 1.
            if(_hpEnemy - damage > 0)
            {
                _hpEnemy -= damage;
            }
            else
            {
                _hpEnemy = 0;
                DestroyEnemy();
            }

            // Destroy takes effect at the end of the frame, so the slider is still set, to 0 when
            // the enemy dies.
            UpdateChanges();
        }

        private void DestroyEnemy()
        {
            Destroy(gameObject);
            // The canvas is positioned on its own in Update, so it is destroyed along with the
            // enemy.
            Destroy(_transformCanvas);
        }

        private void UpdateChanges()
        {
            _slider.value = _hpEnemy;
        }
        
        public void PushBack(Vector3 from)
        {
            _isPushBack = true;
            _pushBackCurrent = pushBackPower;
                
            // Points away from the hit source, vertical part included; after normalizing,
            // knockback speed depends only on _pushBackCurrent.
            _pushingBackDirection = gameObject.transform.position - from;
            _pushingBackDirection = Vector3.Normalize(_pushingBackDirection);
        }

        public void PushingBack()
        {
            if (_isPushBack)
            {
                // Knockback speed falls by pushBackBraking per second: 60 at 180 lasts about 0.33
                // s; the stopping frame ends at rest.
                if (_pushBackCurrent <= 0.1)
                {
                    _isPushBack = false;
                    _rigidbody.velocity = Vector3.zero;   
                    return;
                }

                _pushBackCurrent -= pushBackBraking * Time.deltaTime;
                // Speed falls each frame, e.g. 60 minus 180 × 0.016 ≈ 57.1 on a 60 fps frame, and
                // the velocity is rebuilt from it.
                _rigidbody.velocity = _pushingBackDirection * _pushBackCurrent;
            }
        }

        private void Update()
        {
            // Using the enemy's own height as the target's y keeps the turn to yaw only.
            transform.LookAt(new Vector3(_transformPlayer.position.x, transform.position.y, _transformPlayer.position.z));

            _transformCanvas.transform.position = new Vector3(transform.position.x, _offset, transform.position.z);
            
            if (_playerInAtack)
            {
                _direction = _transformPlayer.position - transform.position;
                _meshAgent.SetDestination(_transformPlayer.position);
            }
            else
            {
                _rigidbody.velocity = Vector3.zero;
            }

            // Listeners get the agent's speed every frame, including 0 when it is idle.
            OnVelocityChanged.Invoke(_meshAgent.velocity.magnitude);
            // Runs last so that on knockback frames its velocity replaces the zero set in the else
            // branch.
            PushingBack();
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.TryGetComponent<PlayerMovement>(out var player))
            {
                // Touching the player stops the chase and a pending restart; it restarts 0.7 s after
                // contact ends.
                StopAllCoroutines();
                _playerInAtack = false;
            }
        }
        
        private void OnCollisionExit(Collision other)
        {
           if (other.gameObject.TryGetComponent<PlayerMovement>(out var player))
           {
                StartCoroutine(DelayChase());
           }
        }

        private IEnumerator DelayChase()
        {
            yield return new WaitForSeconds(0.7f);
            _playerInAtack = true;
        }
    }
}
