/*
 * Drives a figure that crosses the menu background. Each pass starts just outside cameraForSpawn's
 * view, walks straight toward a random point inside it, and respawns once far enough past an edge.
 * A light met by its trigger becomes a target that it turns toward and fires at on a timer.
 * TargetKilled drops the target, and after a second a coroutine turns the figure back to its
 * walking direction. Update steps all of this every frame through shared direction vectors, timers
 * and flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuFakePlayer : MonoBehaviour
{
    //Move
    public float PlayerMoveSpeed = 10;

    //Shoot
    public Transform Shoot_Point;
    public GameObject Bullet;
    public float BulletForce = 50;
    public int Ammo = 10;
    private GameObject newbullet = null;
    public AudioSource GunShotSFX;

    //Input
    float movementX;
    float movementY;

    /// <summary>
    /// World-space corners of cameraForSpawn's screen, recomputed on each Spawn. Before the first
    /// Spawn these and length are zero, so a figure anywhere except x = 0, y = 0 respawns on its
    /// first frame.
    /// </summary>
    private Vector2 minSet = Vector2.zero;
    private Vector2 maxSet = Vector2.zero;

    public float puddingSpawn = 50;

    private Vector3 directionMove = Vector3.zero;
    /// <summary>
    /// Per-axis gap between the random point and its nearer screen edge. The figure starts that far
    /// outside the view and respawns once it is that far past any edge.
    /// </summary>
    private Vector2 length = Vector2.zero;

    private Vector2 directionToLight = Vector2.zero;
    private Quaternion rotationToLight = Quaternion.identity;
    public float speedRotation = 20;
    public float delayBetweenShoot = 3;
    public float delayStartShoot = 2;
    public Camera cameraForSpawn;
    private bool willShoot = true;
    private bool isFoundLight = false;

    private Vector3 foundLightPosition = Vector3.zero;


    /// <summary>
    /// Counts down every frame even with no light found, so after the start delay the first shot
    /// comes as soon as the figure faces a light.
    /// </summary>
    private float timerShoot = 0;

    public float Before_Back_To_IDEL = 5;


    private float Back_To_IDEL_Timer = 0;
    private bool IsShooting = false;


    Animator animator;
    private bool isCoroutineAfterShootRunning;
    private Coroutine cAfterKillTarget;

    void Awake()
    {
    }

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        PlayerRotation();
        PlayerMove();
        CheckForRespawn();
        // Must run before ShootToLight, which aims along the directionToLight computed here this
        // frame.
        SmoothRotateToLight();
        ShootToLight();
        PlayerIsAlert();
    }

    void PlayerRotation()
    {

        Vector3 mousePos = Input.mousePosition;
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);

        Vector2 lookDir = new Vector2(mousePos.x - transform.position.x, mousePos.y - transform.position.y);
    }

    void PlayerShoot()
    {
        IsShooting = true;
        Back_To_IDEL_Timer = 0;
        newbullet = Instantiate(Bullet, Shoot_Point.position, Shoot_Point.rotation);
        // The bullet prefab needs a Rigidbody2D; the bullet flies along directionToLight at
        // BulletForce units per second.
        newbullet.GetComponent<Rigidbody2D>().velocity = directionToLight.normalized * BulletForce;
        GunShotSFX.Play();
    }

    void PlayerMove()
    {
        transform.position += directionMove * PlayerMoveSpeed * Time.deltaTime;
    }

    void Spawn()
    {
        IsShooting = false;
        if (cAfterKillTarget != null)
        {
            StopCoroutine(cAfterKillTarget);
        }
        isCoroutineAfterShootRunning = false;

        timerShoot = delayStartShoot;
        
        minSet = cameraForSpawn.ScreenToWorldPoint(new Vector2(0, 0)); 
        maxSet = cameraForSpawn.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        Vector3 pos = new Vector3(Random.Range(
                minSet.x,
                maxSet.x),
            Random.Range(minSet.y,
                maxSet.y),
            0);

        Vector3 targetForDirection = pos;

        Vector2 screenCenter = cameraForSpawn.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2));

        // Mirrors the point across the nearer vertical edge to place it outside the view; e.g.
        // minSet.x = -10 and pos.x = -6 give length.x = 4 and a start at x = -14.
        if (pos.x < screenCenter.x) {
            length.x = pos.x - minSet.x;
            pos.x = pos.x - length.x*2;
        }
        else
        {
	        length.x = maxSet.x - pos.x;
	        pos.x = pos.x + length.x * 2;
        }

        if (pos.y < screenCenter.y)
        {
	        length.y = pos.y - minSet.y;
	        pos.y = pos.y - length.y * 2;
        }
        else
        {
	        length.y = maxSet.y - pos.y;
	        pos.y = pos.y + length.y * 2;
        }

        this.transform.position = pos;

        // push to target
        directionMove = (targetForDirection-pos);

        // The random point kept inside the view is the target, and normalizing makes
        // PlayerMoveSpeed a speed in units per second.
        directionMove = directionMove.normalized;

        transform.up = directionMove;

        movementX = Random.Range(-1.0f, 1.0f);
        movementY = Random.Range(-1.0f, 1.0f);

        // A light met on the previous pass is forgotten, so the figure walks without aiming until
        // its trigger meets one again.
        isFoundLight = false;
    }

    void CheckForRespawn()
    {
        // With minSet.x = -10, maxSet.x = 10 and length.x = 4, the figure respawns below x = -14
        // or above x = 14.
        if(transform.position.x < minSet.x - length.x)
        {
            Spawn();
            return;
        }
        if(transform.position.x > length.x + maxSet.x)
        {
            Spawn();
            return;
        }
        if(transform.position.y < minSet.y - length.y)
        {
            Spawn();
            return;
        }
        if(transform.position.y > length.y + maxSet.y)
        {
            Spawn();
            return;
        }
    }

    /// <summary>
    /// A light that the trigger meets becomes the target to turn and fire at.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Light foundLight = other.GetComponentInChildren<Light>();
        if (foundLight != null)
        {
            isFoundLight = true;
            foundLightPosition = foundLight.transform.position;
        }
    }

    void SmoothRotateToLight()
    {
        if(isFoundLight)
        {
            directionToLight = foundLightPosition - transform.position;
            // Each frame closes speedRotation × deltaTime of the gap, e.g. 20 × 0.016 ≈ 0.32 at 60
            // fps. Vector2.Lerp clamps this to 1, so frames longer than 0.05 s snap straight to
            // the light.
            transform.up = Vector2.Lerp(transform.up, directionToLight, speedRotation * Time.deltaTime);
        }
    }

    void SmoothRotateToDirection()
    {
        if (!isFoundLight)
        {
            transform.up = Vector2.Lerp(transform.up.normalized, directionMove.normalized, speedRotation * Time.deltaTime);
        }
    }

    /// <summary>
    /// После убийства цели через некоторое время поворот по направлению движения
    /// И выхот из этого сопрограмма
    /// </summary>
    /// <returns></returns>
    IEnumerator IAfterKillTarget()
    {
        yield return new WaitForSeconds(1f);

        // Turns back toward directionMove, stopping once transform.up is within 0.001 of it.
        while (Vector2.Distance(transform.up.normalized, directionMove.normalized) > 0.001f)
        {
	        SmoothRotateToDirection();
			yield return null;
        }

        isCoroutineAfterShootRunning = false;
    }
    
    void ShootToLight()
    {
        if (!willShoot)
            return;

        if (isFoundLight)
        {
	        // Two unit vectors lie under distance 1 apart when their angle is below 60 degrees, so
	        // the figure fires once it roughly faces the light and the interval has elapsed.
	        if (Vector2.Distance(transform.up.normalized, directionToLight.normalized) < 1 && timerShoot <= 0)
	        {
		        PlayerShoot();
		        timerShoot = delayBetweenShoot;
	        }
        }
        timerShoot -= Time.deltaTime;
    }


    void PlayerIsAlert()
    {
        if (IsShooting == true){
            Back_To_IDEL_Timer += Time.deltaTime;
            animator.SetBool("Shoot", true);

        }else if(IsShooting == false){

            animator.SetBool("Shoot", false);
        }

        // The shoot animation stays on until Before_Back_To_IDEL seconds pass with no new shot,
        // since each shot resets the timer.
        if (Back_To_IDEL_Timer >= Before_Back_To_IDEL){

            IsShooting = false;
        }
    }

    public void StopShooting()
    {
        willShoot = false;
    }


    public void TargetKilled()
    {
        IsShooting = false;
        isFoundLight = false;

        if (!isCoroutineAfterShootRunning)
        {
	        isCoroutineAfterShootRunning = true;
            cAfterKillTarget = StartCoroutine(IAfterKillTarget());
        }
    }
}
