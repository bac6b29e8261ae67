/*
 * Sets the content of a TMP text and fades its alpha in or out with DOTween over _duration
 * seconds.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
namespace DefaultNamespace.UIInterface
{
    public class TextOnOff : MonoBehaviour
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private float _duration;

        public void TextChange(string value)
        {
            // A null value shows empty text.
            _text.text = value ?? "";
        }
        
        
        public void TextOnOffController(bool isTextOpen)
        {
            if (isTextOpen)
            {
                _text.DOFade(1, _duration);
            }
            else
            {
                _text.DOFade(0, _duration);
            }
        }
        public void FadeText()
        {
            // Fades in, then TextFinished fades back out, so a full flash takes twice _duration.
            _text.DOFade(1, _duration).OnComplete(TextFinished);
        }

        private void TextFinished()
        {
            _text.DOFade(0, _duration);
        }
    }
}
