/*
 * Controls which main menu panel is visible and when the menu buttons respond. Start makes the
 * three light buttons and the about button inert until SetInteractableButton enables them all.
 * Each Open method shows one of the three panels and hides the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuWindows : MonoBehaviour
{


    public GameObject MainMenu;
    public GameObject Options;

    public GameObject About;
    public MainMenuLightButton mmlbOptions;
    public MainMenuLightButton mmlbStart;
    public MainMenuLightButton mmlbExit;
    public UnityEngine.UI.Button buttonAbout;

    void Start()
    {
        // Until SetInteractableButton is called from outside this class, these buttons ignore all
        // input.
        mmlbOptions.active = false;
        mmlbStart.active = false;
        mmlbExit.active = false;
        buttonAbout.interactable = false;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetInteractableButton()
    {
        mmlbOptions.active = true;
        mmlbStart.active = true;
        mmlbExit.active = true;
        buttonAbout.interactable = true;
    }

    public void OpenOptions()
    {
        MainMenu.SetActive(false);
        About.SetActive(false);
        Options.SetActive(true);
    }

    public void OpenMainMenu()
    {
        MainMenu.SetActive(true);
        Options.SetActive(false);
        About.SetActive(false);
    }
    public void OpenAboutMenu()
    {
        MainMenu.SetActive(false);
        About.SetActive(true);
        Options.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
