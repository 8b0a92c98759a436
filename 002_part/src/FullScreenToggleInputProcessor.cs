/*
 * Drives the fullscreen option button. It is deactivated when
 * GameManager.CanFullScreenBeOverridden is false, labels itself from Screen.fullScreen in Start,
 * and on a press opens the ApplyFullscreenDialog prefab under GuiOverlayParent. OnUpdateFullscreen
 * rewrites the label from the current screen mode and saves that mode through GameSaveManager.
 */
using UnityEngine;
public class FullScreenToggleInputProcessor : MonoBehaviour
{
	void Awake()
	{
		if (!GameManager.CanFullScreenBeOverridden)
		{
			gameObject.SetActiveRecursively( false );	
		}
	}
	
	void Start()
	{
		StartupFSText();
	}
	
	void StartupFSText()
	{
		// The label is looked up by object name each time, and nothing changes if no
		// Firebrand3dText is found among its children.
		GameObject toggleText = GameObject.Find("FullscreenInputToggle");
		Firebrand3dText fullText = toggleText.GetComponentInChildren<Firebrand3dText>();
		if (fullText != null)
		{
			string newText = LocalizationManager.GetLocalizedString("Fullscreen") + " ";
            if (!Screen.fullScreen)
            {
                newText += LocalizationManager.GetLocalizedString("Off");
            }

            else
            {
                newText += LocalizationManager.GetLocalizedString("On");
            }
            fullText.SetNonLocalizableText(newText);
		}
	}
	
	public void OnUpdateFullscreen()
	{
		GameObject toggleText = GameObject.Find("FullscreenInputToggle");
		Firebrand3dText fullText = toggleText.GetComponentInChildren<Firebrand3dText>();
		if (fullText != null)
		{
			string newText = LocalizationManager.GetLocalizedString("Fullscreen") + ": ";
            if (!Screen.fullScreen)
            {
                newText += LocalizationManager.GetLocalizedString("Off");
            }

            else
            {
                newText += LocalizationManager.GetLocalizedString("On");
            }
            fullText.SetNonLocalizableText(newText);
		}
		// Both the label and the saved value read Screen.fullScreen, so the saved mode matches the
		// mode the label shows.
		GameSaveManager.SetFullScreen(Screen.fullScreen);
	}
	
	void ExecuteButtonAction()
	{
		Vector3 dialogLoc = Vector3.zero;
		dialogLoc.z -= 100;
		
		GameObject dialogPrefab = Resources.Load("GUI Prefabs/ApplyFullscreenDialog") as GameObject;
		GameObject instanceDialogPrefab = Instantiate(dialogPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		instanceDialogPrefab.transform.parent = GameObject.Find("GuiOverlayParent").transform;
		instanceDialogPrefab.transform.localPosition = dialogLoc;
	}
}
