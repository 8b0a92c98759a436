/*
 * Toggles fullscreen once on the next input after toggleFullscreen is set, then clears the flag.
 */
using UnityEngine;
public class MinimizeInputProcessor : MonoBehaviour
{
	public bool toggleFullscreen { get; set; }

	public void OnReceivedInput(FirebrandTouch touch)
	{
		if (toggleFullscreen)
		{
			Screen.fullScreen = !Screen.fullScreen;
			toggleFullscreen = false;
		}
	}	
}
