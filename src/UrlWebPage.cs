/*
 * Opens a fixed web page in the system browser.
 */
using UnityEngine;

public class UrlWebPage : MonoBehaviour {

	public void onButtonwebPage()
	{
		Application.OpenURL("http://www.hospital.example");
	}
}
