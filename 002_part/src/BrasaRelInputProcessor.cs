/*
 * A button that opens an external web page, deactivated in Awake when Globals.ExcludeExternalLinks
 * is set.
 */
using UnityEngine;
public class BrasaRelInputProcessor : MonoBehaviour
{
	void Awake()
	{
		if (Globals.ExcludeExternalLinks)
		{
			gameObject.SetActiveRecursively(false);	
		}
	}
	void ExecuteButtonAction()
	{
		// Leaving fullscreen first and flagging the MinimizeFullScreen processor lets a later
		// input switch fullscreen back on.
		if (Screen.fullScreen)
		{
			Screen.fullScreen = !Screen.fullScreen;
			GameObject.Find("MinimizeFullScreen").GetComponent<MinimizeInputProcessor>().toggleFullscreen = true;
		}
		
		Application.OpenURL("http://www.studio.example/");
	}	
}
