/*
 * Fades two canvas groups in as a tutorial hint and out again, stepping both fades from Update.
 * StartUppear arms a fade-in that waits timeForUppear seconds first. StartHiding switches to
 * fade-out and blocks any further fade-in on this instance. Once a fade-in passes half opacity,
 * the static flag keeps later StartUppear calls, on any instance, from starting another.
 */
using UnityEngine;

public class FirstTutorial : MonoBehaviour
{
    public static bool ShowTutorialOnce = true;

    public CanvasGroup CGhostHelper;
    public CanvasGroup CFrameHelper;

    public float speedUppear = 0.1f;
    public float speedDissuppear = 0.4f;
    public float timeForUppear = 3f;
    private bool isAppearing;
    private bool isHiding;

    private bool hidingStarted;
    
    private void Start()
    {
        CGhostHelper.alpha = 0;
        CFrameHelper.alpha = 0;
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
        // After hiding begins, fade-in never resumes, even if StartUppear is called again.
        if (hidingStarted)
            return;
        
        if (isAppearing)
        {
            // The delay is spent in place, so it applies only to this instance's first fade-in.
            if (timeForUppear > 0)
            {
                timeForUppear -= Time.deltaTime;
                return;
            }
                
            CGhostHelper.alpha += speedUppear * Time.deltaTime;
            CFrameHelper.alpha += speedUppear * Time.deltaTime;

            if (CGhostHelper.alpha >= 1)
            {
                isAppearing = false;
            }
            // Half opacity counts as shown; at speed 0.1 that takes about 5 seconds of fading.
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
            CGhostHelper.alpha -= speedDissuppear * Time.deltaTime;
            CFrameHelper.alpha -= speedDissuppear * Time.deltaTime;
            if (CGhostHelper.alpha <= 0)
            {
                isHiding = false;
            }
        }
    }
}
