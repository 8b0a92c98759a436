using UnityEngine;
using System.Collections;
using System.Collections.Generic;
// this one is for the OS level checks. 

public class PlatformManagerBehavior : MonoBehaviour
{
	// platforms to disable fullscreen on.
	public Vector2 minimumResolutionRequired;
	/// <summary>
	/// Each listed platform turns this component off entirely in CheckForAppropriatePlatform.
	/// </summary>
	public RuntimePlatform[] disableOnThesePlatforms;
	// am I allowed to do anything?
	private static bool isFunctioning;
	
	// target OS keyboard button to replace.
	private Dictionary<KeyCode, List<KeyCode>> osKeyCodes;
	
	// I need this, because the call to Screen.fullScreen base bool is too slow to get a capture.
	private bool crappyIsFullScreen;
	// I need this to send a message if fullscreen has changed. 
	private GameObject masterSceneObject;
	// Am I allowed to even try to do a full screen?
	private bool canChangeFullscreen;
	
	// Am I doing ALL my processing? first time run checks etc.
	private bool isReadyToWork;
	
	public static bool IsFunctioning
	{
		get
		{
			return isFunctioning;
		}
	}
	
	public static bool IsOnDesktop()
	{
		return Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor;
	}
		
	// ------------------------------- You probably don't need to edit things below this line.
	private void Start()
	{
		isReadyToWork = false;
		// Order matters: the platform check sets isFunctioning, which the other two steps read.
		CheckForAppropriatePlatform();
		PerformResolutionCheck();
		SetupPlatformActionKeys();
	}

	// Platform action keys vary between OS's.  
	private void SetupPlatformActionKeys()
	{
		if (isFunctioning)
		{
			osKeyCodes = new Dictionary<KeyCode, List<KeyCode>>();
			if (Application.platform == RuntimePlatform.OSXPlayer)
			{
                osKeyCodes.Add(KeyCode.F, new List<KeyCode>());
                osKeyCodes[KeyCode.F].Add(KeyCode.LeftApple);
                osKeyCodes[KeyCode.F].Add(KeyCode.RightApple);
            }
			else if (Application.platform == RuntimePlatform.WindowsPlayer)
			{
                osKeyCodes.Add(KeyCode.Return, new List<KeyCode>());
                osKeyCodes[KeyCode.Return].Add(KeyCode.LeftAlt);
                osKeyCodes[KeyCode.Return].Add(KeyCode.RightAlt);
            }
			
			masterSceneObject = GameObject.Find("MasterSceneObject");
			if (masterSceneObject == null)
			{
				Debug.Log(gameObject.name + " could not find MasterSceneObject!");
			}
		}
	}
	
	private void CheckForAppropriatePlatform()
	{
		isFunctioning = true;
		// grab the platform we're on..
		RuntimePlatform currPlatform = Application.platform;

        // We are safe to apply desktop-specific settings in GameManager: e.g. CacheAssetBundle option.
        GameManager.CanApplyDesktopSettings = true;

        foreach (RuntimePlatform x in disableOnThesePlatforms)
		{
			if (x == currPlatform)
			{
				isFunctioning = false;

                // If we are on an mobile platform, we shouldn't be changing any of the settings we're changing when we're on desktop.
                GameManager.CanApplyDesktopSettings = false;

                enabled = false;
				break;
			}
		}
	}
	
	// this does the full screen and determines resolution.
	public void PerformResolutionCheck()
	{
		canChangeFullscreen = true;
		if (isFunctioning)
		{
			StartCoroutine(DoFullScreenCheck());
		}
	}

	private void Update()
	{
		if (isReadyToWork)
		{
			HandleFullscreenCrappily();			
		}	
	}
	
	// will this desktop support full screen?, it should... but it might bitch a bit at the player. 
	private IEnumerator DoFullScreenCheck()
	{
		yield return new WaitForEndOfFrame();
		// Leaving fullscreen and waiting a frame lets currentResolution report the desktop size
		// rather than the game's mode.
		Screen.fullScreen = false;
		yield return new WaitForEndOfFrame();
		
		Vector2 desktopRes = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
		Vector2 realResolution = minimumResolutionRequired;
		
		// Desktops no larger than the minimum on either axis are forced into fullscreen, and later
		// toggling is blocked.
		if (desktopRes.x <= minimumResolutionRequired.x || desktopRes.y <= minimumResolutionRequired.y)
		{
			GameSaveManager.SetFullScreen(true);
			canChangeFullscreen = false;
		}
        GameManager.CanFullScreenBeOverridden = canChangeFullscreen;
        
        Debug.Log("PlatformManager:Did it save with fullscreen? : " + GameSaveManager.IsSavedWithFullScreen());
		// The window is always set to the minimum resolution; only the fullscreen flag comes from
		// saved settings.
		Screen.SetResolution((int)realResolution.x, (int)realResolution.y, GameSaveManager.IsSavedWithFullScreen());
		isReadyToWork = true;
		crappyIsFullScreen = Screen.fullScreen;
	}
	
	private void InterceptOSKeys()
	{
		
	}
	
	private void HandleModifierAndCode(KeyCode _modifier, KeyCode _code)
	{
	}
	
	private void HandleFullscreenCrappily()
	{
		
		// Has our fullscreen changed since whatever it was last frame?
		if (Screen.fullScreen != crappyIsFullScreen && canChangeFullscreen)
		{
			Debug.Log("Full screen changed to : " + Screen.fullScreen);
			masterSceneObject.BroadcastMessage("OnUpdateFullscreen");
		}
		
		if (canChangeFullscreen == false)
		{
			// Re-asserted each frame so a blocked toggle reverts at once.
			Screen.fullScreen = true;
		}
			
		crappyIsFullScreen = Screen.fullScreen;
	}
}
