/*
 * Plays the attached audio source at full volume on start. After StartVolumeDown, it lowers the
 * volume each frame until it reaches zero, then stops changing it.
 */
using UnityEngine;

public class MMASoftVolumeDown : MonoBehaviour
{
	public float speed = 0.2f;
	private AudioSource audioSource;
	private bool isDowning = false;
	private bool isDown = false;

	void Start()
	{
		audioSource = GetComponent<AudioSource>();

		PlayMusic();
	}

	void Update()
	{
		VolumeDown();
	}

	public void StartVolumeDown()
    {
		isDowning = true;
    }

	void VolumeDown()
    {
		if (isDown)
			return;

		if(isDowning)
        {
			// At speed 0.2, a volume of 1 fades out in about 5 seconds.
			audioSource.volume = audioSource.volume - speed * Time.deltaTime;
			if (audioSource.volume <= 0)
			{
				isDown = true;
			}
        }
	}

    private void PlayMusic()
    {
		gameObject.SetActive(true);
		isDown = false;
		isDowning = false;
		audioSource.volume = 1;
		audioSource.Play();
    }
}
