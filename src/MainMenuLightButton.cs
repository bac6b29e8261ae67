/*
 * A 3D menu button shown by a light. Hovering tints the light colorEnter, leaving restores the
 * color it had at Start, and a press tints it colorPress and fires OnPressButton. Input comes
 * either from Unity's mouse callbacks on this collider or from another script calling MouseEnter,
 * MouseExit and MouseDown; ignoreUnityMethods makes only the latter count. While active is false,
 * every entry point does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainMenuLightButton : MonoBehaviour
{

    public UnityEvent OnPressButton = new UnityEvent();

    public Light lightB;
    public Color colorEnter;
    public Color colorPress;
    private Color colorOriginal;
    public float radiusButton = 0.8f;
    public Vector2 pointMouse = Vector2.zero;
    private bool isLightOnOffRunning = false;
    public bool active = true;

    public UserButton cameraRayTracer;
    /// <summary>
    /// Set by the first accepted press, so OnPressButton fires once until UserButton clears the
    /// flag when the pointer leaves.
    /// </summary>
    public bool pressOnce = false;
	public bool ignoreUnityMethods = false;

	void Start()
    {
        if(lightB == null)
        {
            lightB = GetComponentInChildren<Light>();
        }
        // Captured once, so MouseExit restores the start-up color rather than whatever color was
        // set last.
        colorOriginal = lightB.color;

        if (cameraRayTracer == null)
        {
            cameraRayTracer = GameObject.Find("Main Camera").GetComponent<UserButton>();
        }
    }

    public void MouseDown()
    {
        if(!active)
        {
            return;
        }

		if(pressOnce)
        {
            return;
        }
        pressOnce = true;

        lightB.color = colorPress;

        OnPressButton.Invoke();
    }

    public void MouseEnter()
    {
		if (!active)
		{
			return;
		}
		lightB.color = colorEnter;
    }

    public void MouseExit()
    {
		if (!active)
		{
			return;
		}
		lightB.color = colorOriginal;
    }

    public void OnMouseDown()
    {
		if (!active)
		{
			return;
		}

		if (!ignoreUnityMethods)
		{
			MouseDown();
		}
    }

    public void OnMouseEnter()
    {
		if (!active)
		{
			return;
		}
		if (!ignoreUnityMethods)
		{
			MouseEnter();
		}
    }

    public void OnMouseExit()
    {
		if (!active)
		{
			return;
		}
		if (!ignoreUnityMethods)
		{
			MouseExit();
		}
    }

    IEnumerator LightOnAndOff()
    {
        isLightOnOffRunning = true;

		// мигнуть лампочкой 
		lightB.intensity = 0;
		yield return new WaitForSeconds(0.1f);
		lightB.intensity = 1;
		yield return new WaitForSeconds(0.1f);
		lightB.intensity = 0;
		yield return new WaitForSeconds(0.1f);
		lightB.intensity = 1;

        isLightOnOffRunning = false;
    }




}
