/*
 * Hides and deactivates this object on every platform except iPhone and Android players.
 */
using UnityEngine;
public class OpenFeintPlatformCheck : MonoBehaviour
{
	void Awake()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer && 
			Application.platform != RuntimePlatform.Android)
		{
			gameObject.renderer.enabled = false;
			gameObject.SetActiveRecursively(false);
		}
	}	
}
