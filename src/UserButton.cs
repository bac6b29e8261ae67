using UnityEngine;


/// <summary>
/// Casts two rays each frame, one from the camera through the pointer and one from the body toward
/// where that ray landed, and only treats a collider as hovered when both rays hit the same one.
/// </summary>
public class UserButton : MonoBehaviour
{
    public float maxDistance = 500;

    public Camera camera;
    public GameObject body;

    RaycastHit hitInfoCamera;
    RaycastHit hitInfoBody;
    Ray ray;

    Vector3 directionFromPlayer;
    float passDistance;

    private Collider previousCollider = null;

    private MainMenuLightButton previousMainMenuButton = null;

    public bool launchRayOnlyFromCamera = false;
    public bool launchRayFromCursor = true;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        LaunchRay();
    }

    void LaunchRay()
    {
        passDistance = 0;
        // With launchRayFromCursor false this ray is replaced by one through the viewport centre
        // (0.5, 0.5), so the pointer position is ignored.
        ray = camera.ScreenPointToRay(Input.mousePosition);

        if(!launchRayFromCursor)
        {
            ray = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f,0));
        }

        // из камеры что стоит у указателя
        Physics.Raycast(ray, out hitInfoCamera);

        // If the camera ray hits nothing, hitInfoCamera.point stays at its default, so the
        // direction is measured to that point rather than to a hovered object.
        directionFromPlayer = hitInfoCamera.point - body.transform.position;

        // из игрока в указатель
        Physics.Raycast(body.transform.position, directionFromPlayer, out hitInfoBody, maxDistance);

        Debug.DrawRay(body.transform.position, directionFromPlayer, Color.green);
        Debug.DrawRay(body.transform.position, hitInfoBody.point, Color.red);

        // Restores the last lit button once the pointer's hit moves to another collider or to
        // nothing, and clears pressOnce so it can be pressed again later.
        if(hitInfoCamera.collider != previousCollider && previousMainMenuButton != null)
        {
            previousMainMenuButton.MouseExit();
            previousMainMenuButton.pressOnce = false;
            previousMainMenuButton = null;
        }

        if(hitInfoBody.collider == null)
        {
            return;
        }

        // Distance already travelled, so a second cast from the hit point keeps the total length
        // within maxDistance.
        passDistance = hitInfoBody.distance;

        // проверка если это в игрока рейкаст
        if(hitInfoBody.collider.GetComponent<PlayerMovement>() != null)
        {
            // и пускаем рейкас еще раз от игрока далее
            Physics.Raycast(hitInfoBody.point, directionFromPlayer, out hitInfoBody, maxDistance - passDistance);
        }

        if (hitInfoCamera.collider == hitInfoBody.collider)
        {
            LevelButton lb = hitInfoBody.collider.GetComponent<LevelButton>();

            if(lb != null)
            {
                lb.Looking();
            }


            MainMenuLightButton mmlb = hitInfoBody.collider.GetComponent<MainMenuLightButton>();
            if(mmlb != null)
            {
                mmlb.MouseEnter();
                previousMainMenuButton = mmlb;

                if(Input.GetMouseButtonDown(0))
                {
                    mmlb.MouseDown();
                }
            }

            previousCollider = hitInfoBody.collider;

        }
    }
}
