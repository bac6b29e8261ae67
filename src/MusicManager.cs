/*
 * At start, uses a DOTween fade to bring the main music source's volume up to 1 over _duration
 * seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    [SerializeField] private float _duration;
    [SerializeField] private AudioSource _mainMusic;

    private void Start()
    {
        _mainMusic.DOFade(1, _duration);
    }
}
