/*
 * Plays the ending when the player enters this trigger. The black plane and the music fade over
 * two seconds, then the player object is deactivated and a separate camera activated. After a
 * two-second wait the plane fades back out. Two seconds later the animator's "Open" trigger fires;
 * two seconds after that the screen goes black, and four seconds later the main menu loads.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DefaultNamespace.ScenesScripts
{
    public class EndingBeh : MonoBehaviour
    {
        [SerializeField] private Image _blackPlane;
        [SerializeField] private GameObject _player;
        [SerializeField] private GameObject _camera;
        [SerializeField] private Animator _animator;

        [SerializeField] private AudioSource _mainMusic;


        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.TryGetComponent<PlayerMovement>(out var play))
            {
                Debug.Log("ф");
                _blackPlane.DOFade(1, 2).OnComplete(InvokeDelay);
                _mainMusic.DOFade(0, 2);
            }
        }
        
        private void InvokeDelay()
        {
            Debug.Log("ы");
            _player.SetActive(false);
            _camera.SetActive(true);
           
            StartCoroutine(DelaySpawn());
        }

        private IEnumerator DelaySpawn()
        {
            Debug.Log("в");
            yield return new WaitForSeconds(2);
            _blackPlane.DOFade(0, 2).OnComplete(StartCor);
        }

        private void StartCor()
        {
            StartCoroutine(DelayAnimation());
        }
        
        private IEnumerator DelayAnimation()
        {
            yield return new WaitForSeconds(2);
            _animator.SetTrigger("Open");
            yield return new WaitForSeconds(2);
            // A duration of 0 makes this fade instant.
            _blackPlane.DOFade(1, 0);
            yield return new WaitForSeconds(4);
            SceneManager.LoadScene("MainMenu");
        }
    }
}
