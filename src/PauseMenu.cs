/*
 * Toggles a pause overlay with Escape. Pausing shows the pause group, sets time scale to 0 and
 * shows the cursor. Unpausing returns the overlay to its main page, hides it, restores time scale
 * 1 and hides the cursor. The static events let other components react to both changes, and the
 * static flag is shared by every instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Audio;

public class PauseMenu : MonoBehaviour
{
	public static UnityEvent OnGamePaused = new UnityEvent();
	public static UnityEvent OnGameUnpaused = new UnityEvent();

	public static bool gameIsPaused = false;
	public GameObject pauseGroup;
	public GameObject optionsGroup;
	public GameObject mainGroup;

	private bool clicked = false;

	// Start is called before the first frame update
	void Start()
	{
		if (!gameIsPaused)
		{
			DisablePauseMenu();
		}
		else
		{
			EnablePauseMenu();
		}
		// Start always ends unpaused, whatever gameIsPaused held, because DisablePauseMenu runs
		// last after both branches.
		DisablePauseMenu();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!gameIsPaused)
			{
				EnablePauseMenu();
			}
			else
			{
				DisablePauseMenu();
			}
		}
	}

	public void EnablePauseMenu()
	{
		OnGamePaused?.Invoke();

		pauseGroup.SetActive(true);
		Time.timeScale = 0;
		gameIsPaused = true;

		CursorState.UnhideCursor();
	}

	public void DisablePauseMenu()
	{
		OnGameUnpaused?.Invoke();

		CloseOptions();

		pauseGroup.SetActive(false);

		Time.timeScale = 1;
		gameIsPaused = false;

		CursorState.HideCursor();
	}

	public void OpenOptions()
	{
		mainGroup.SetActive(false);
		optionsGroup.SetActive(true);
	}

	public void CloseOptions()
	{
		mainGroup.SetActive(true);
		optionsGroup.SetActive(false);
	}

	public void GoToMainMenu()
	{
		// The time scale must be reset before loading, since it carries across scenes and a paused
		// game would enter the main menu frozen.
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");
	}
}
