/*
 * Holds counts for three inventory slots and shows each slot's count text and icon. The count
 * array is exposed through GetObjects so callers such as Key can change a count and then call
 * PushObj to refresh that slot.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DefaultNamespace.Objects
{
    public class InventorController : MonoBehaviour
    {
        [SerializeField] private TMP_Text[] _texts;
        [SerializeField] private Image[] _imagesOfObjects;
        private int[] _objects = new int[3];

        public int[] GetObjects
        {
            get => _objects;
            set => _objects = value;
        }

        public void PushObj(int index)
        {
            _texts[index].enabled = true;
            _texts[index].text = $"{_objects[index]}";
            _imagesOfObjects[index].enabled = true;
        }
        
        public void DeletePushObject(int index, int scoreIndex)
        {
            _objects[index]--;
            _texts[index].text = $"{_objects[index]}";
            // The slot is hidden whenever scoreIndex is below 2, whatever the new count is.
            if (scoreIndex < 2)
            {
                _texts[index].text = $"{_objects[index]}";
                _texts[index].enabled = false;
                _imagesOfObjects[index].enabled = false;
            }
        }
    }
}
