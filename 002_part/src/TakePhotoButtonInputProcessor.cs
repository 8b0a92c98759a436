/*
 * Lets the player choose a photo to work with. On iPhone, when no camera operation is in progress,
 * an unlocked game starts the photo prompt and a locked game shows a popup. On Windows or macOS, a
 * file browser asks for an image to load.
 */
using System.Collections;
using UnityEngine;

public class TakePhotoButtonInputProcessor : MonoBehaviour
{
	private CameraButtonInputProcessor photoScript;
	
	public void Start ()
	{
		photoScript = GameObject.Find("CameraButton").GetComponent<CameraButtonInputProcessor>();
	}
	
	public void ExecuteButtonAction ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && !photoScript.IsPerformingOperation)
		{
			if ( GameSaveManager.IsGameLocked() == false )
			{
				StartCoroutine(HandlePhotoTaking());
			}
			else
			{
				ShowNagPopup();
			}
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
			|| Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
		{
			PeldelinVariantFileBrowserManager.PromptForImageFileToLoad();
		}
	}

    public IEnumerator HandlePhotoTaking()
    {
        // Marks the operation busy and disables input before prompting; the camera button clears
        // both once the picker answers.
        photoScript.IsPerformingOperation = true;
        InputManager.SetInputEnabled(false);
        yield return new WaitForEndOfFrame();
        EtceteraBinding.promptForPhoto(0.5f);
        // Hides the camera button's GUI once the photo prompt has been opened.
        photoScript.CustomToggleGUIVisibility(false);
    }

	private void ShowNagPopup()
	{
		// Every component under the GUI parent object that has a ShowPopup method receives this
		// message.
		GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiParentObject).BroadcastMessage("ShowPopup");
	}
}
