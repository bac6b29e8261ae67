using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

/// <summary>
/// Stops the timeline on start so it plays only when start is pressed.
/// </summary>
public class MMStartGame : MonoBehaviour
{
	public PlayableDirector directorTimeline;
	// Start is called before the first frame update
	void Start()
	{
		directorTimeline.Stop();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void PressButtonStart()
    {
		directorTimeline.Play();
	}

	public void ChangeLevel()
    {
		// Loads a scene by name, which must be in the build settings.
		SceneManager.LoadScene("EnemyTest");
	}

}
