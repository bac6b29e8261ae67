/*
 * Keeps a horizontal slider position between two marker transforms. When the markers are not
 * assigned, they are found as children named Begin and End.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;


/*
 * Скрипт для ручного перемещения объекта только горизонтально - ползунок
 * */
public class MainMenuSlider : MonoBehaviour
{
    public Transform beginSlider;
    public Transform endSlider;
    public Vector2 sliderPos;

    public Camera mainCamera;

    void Start()
    {
        if(beginSlider == null)
        {
            beginSlider = transform.Find("Begin");
        }

        if(endSlider == null)
        {
            endSlider = transform.Find("End");
        }

        if (mainCamera == null)
        {
            // Searches children only; without such a child Camera.current is tried.
            mainCamera = transform.Find("Main Camera")?.GetComponent<Camera>();
            if(mainCamera == null)
            {
                mainCamera = Camera.current;
            }
        }
        
    }

    void Update()
    {
        
    }

    void MoveSlider(Vector2 pos)
    {
        // Only the x of the pointer's world position is taken; sliderPos.y keeps its value.
        sliderPos.x = mainCamera.ScreenToWorldPoint(pos).x;

        // Positions left of Begin snap to Begin's x and positions right of End snap to End's x;
        // e.g. with Begin at -2 and End at 2, a pointer at world x 3.5 gives 2.
        if (sliderPos.x < beginSlider.position.x)
        {
            sliderPos.x = beginSlider.position.x;
            return;
        }

        if (sliderPos.x >endSlider.position.x)
        {
            sliderPos.x = endSlider.position.x;
        }
    }

}
