/*
 * Opens url unless it is empty or still holds its default.
 */
using UnityEngine;

public class MainMenuOpenURL : MonoBehaviour
{
	public string url = "ya.ru";

	public void openURL()
    {
		if (url == "ya.ru" || url == "")
        {
		return;
		}
		Application.OpenURL(url);
	}
}
