/*
 * Switches an about panel between two pages by showing one page object and hiding the other.
 */
using UnityEngine;

public class MMAbout : MonoBehaviour
{
	public GameObject FirtsPage;
	public GameObject SecondPage;

	public void ToFirstPage()
    {
        FirtsPage.SetActive(true);
        SecondPage.SetActive(false);
	}

    public void ToSecondPage()
    {
		FirtsPage.SetActive(false);
		SecondPage.SetActive(true);
	}

}
