/*
 * Ends a scene by fading the black panel to opaque and the music to silence over one second each.
 * When the panel fade completes, a coroutine waits two more seconds and then loads a scene by
 * name. GameOver also disables the player collider and reloads "EnemyTest", while LoadCemetry
 * loads "Cemetry".
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DefaultNamespace.Game
{
    public class GameManager : MonoBehaviour
    {
        [SerializeField] private Image _blackPanel;
        [SerializeField] private AudioSource _mainMusic;
        [SerializeField] private Collider _playerCollider;

        public void GameOver()
        {
            _blackPanel.DOFade(1, 1).OnComplete(DelaySceneLoad);
            _mainMusic.DOFade(0, 1);
            _playerCollider.enabled = false;
        }

        public void LoadCemetry()
        {
            _blackPanel.DOFade(1, 1).OnComplete(CemetryDelay);
            _mainMusic.DOFade(0, 1);
            
        }

        private void CemetryDelay()
        {
            StartCoroutine(DelayLoad("Cemetry"));
        }

        private void DelaySceneLoad()
        {
            StartCoroutine(DelayLoad("EnemyTest"));
        }

        private IEnumerator DelayLoad(string name)
        {
            // The load comes about three seconds after the call: a 1 s fade plus this 2 s wait.
            yield return new WaitForSeconds(2);
            SceneManager.LoadScene(name);
        }
    }
}
