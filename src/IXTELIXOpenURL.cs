/*
 * Opens url through Application.OpenURL when a Unity UI Button or a Nova sample Button on this
 * object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using NovaSamples.UIControls;
using Button = UnityEngine.UI.Button;

public class IXTELIXOpenURL : MonoBehaviour
{
	private Button button;
	public string url;

	// Use this for initialization
	private void Start ()
	{
		button = GetComponent<Button>();
		button?.onClick.AddListener(OpenMyURL);
		GetComponent<NovaSamples.UIControls.Button>()?.OnClicked.AddListener(OpenMyURL);
	}

	public void OpenMyURL()
	{
		Application.OpenURL(url);
	}
}
