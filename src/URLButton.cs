/*
 * Opens the configured URL through Application.OpenURL, for example from a UI button.
 */
using UnityEngine;

public class URLButton : MonoBehaviour {

	public string URL;

	public void OpenURL()
	{
		Application.OpenURL(URL);
	}
}
