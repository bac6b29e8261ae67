/*
 * Menu button handlers: ChangeScene only writes a log message, and QuitGame closes the
 * application.
 */
using UnityEngine;

public class MainMenuChangeLevel : MonoBehaviour
{
	public string changeScene;
    
	public void ChangeScene()
    {
        Debug.Log("load");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
