/*
 * Fades a single canvas group in as a tutorial hint after a delay and out again on request,
 * stepping both fades from Update. StartHiding stops any fade-in for good on this instance. Once a
 * fade-in passes half opacity, the static flag keeps StartUppear from starting another on any
 * instance.
 */
using UnityEngine;

public class SecondTutorial : MonoBehaviour
{
    /// <summary>
    /// Separate from FirstTutorial's flag, so each hint is limited on its own.
    /// </summary>
    public static bool ShowTutorialOnce = true;


    public CanvasGroup CGhostHelper;

    public float speedUppear = 0.1f;
    public float speedDissuppear = 0.4f;
    public float timeForUppear = 3f;
    private bool isAppearing;
    private bool isHiding;

    private bool hidingStarted;
    
    // Start is called before the first frame update
    void Start()
    {
        CGhostHelper.alpha = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Appearing();
        Hiding();
    }

    public void StartUppear()
    {
        if(ShowTutorialOnce)
            isAppearing = true;
    }

    void Appearing()
    {
        if (hidingStarted)
            return;
        
        if (isAppearing)
        {
            // The delay is spent in place; at the default 3, fading starts about three seconds
            // after StartUppear.
            if (timeForUppear > 0)
            {
                timeForUppear -= Time.deltaTime;
                return;
            }
                
            CGhostHelper.alpha += speedUppear * Time.deltaTime;

            

            if (CGhostHelper.alpha >= 1)
            {
                isAppearing = false;
            }
            if (CGhostHelper.alpha >= 0.5f)
            {
                ShowTutorialOnce = false;
            }
        }
    }


    public void StartHiding()
    {
        isHiding = true;
        hidingStarted = true;
    }

    void Hiding()
    {
        if (isHiding)
        {
            // At 0.4 per second, a fully opaque hint is gone in about 2.5 seconds.
            CGhostHelper.alpha -= speedDissuppear * Time.deltaTime;
            if (CGhostHelper.alpha <= 0)
            {
                isHiding = false;
            }
        }
    }
}
