/*
 * Saves a screenshot of the scene with the GUI hidden. On iPhone a press captures at once unless
 * the camera button reports an operation in progress. On Windows or macOS a press first asks for a
 * file path, and the static entry point then runs the same coroutine with that path. On iPhone the
 * coroutine also copies the image to the photo album, shows an alert and unlocks an achievement
 * before the GUI returns.
 */
using System.IO;
using UnityEngine;

public class SaveImageButtonInputProcessor : MonoBehaviour
{
    private CameraButtonInputProcessor etceteraObject;
    /// <summary>
    /// Set by the most recent Start, so the static HandlePhotoSavingStatic can start a coroutine on
    /// a live instance.
    /// </summary>
    private static SaveImageButtonInputProcessor instance = null;

    public void Start()
    {
        etceteraObject = GameObject.Find("CameraButton").GetComponent<CameraButtonInputProcessor>();
        instance = this;
    }

    public void ExecuteButtonAction()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer && !etceteraObject.IsPerformingOperation)
        {
            StartCoroutine(HandlePhotoSaving(null));
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            PeldelinVariantFileBrowserManager.PromptForImageSaveInfo();
        }
    }

    public static void HandlePhotoSavingStatic(string userDefinedPath)
    {
        instance.StartCoroutine(instance.HandlePhotoSaving(userDefinedPath));
    }

    public System.Collections.IEnumerator HandlePhotoSaving(string userDefinedPath)
    {
        etceteraObject.CustomToggleGUIVisibility(false);
        yield return new WaitForEndOfFrame();

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartCoroutine(EtceteraBinding.takeScreenShot("PeldelinPicture.png"));
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Application.CaptureScreenshot(userDefinedPath);
        }

        // Gives the capture 0.2 seconds to be written before it is used or checked.
        yield return new WaitForSeconds(0.2f);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            EtceteraBinding.saveImageToPhotoAlbum(Application.persistentDataPath + "/PeldelinPicture.png");
            EtceteraBinding.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedString("GUI_EditorCamera_ImageSaved_Title"),LocalizationManager.GetLocalizedString("GUI_EditorCamera_ImageSaved_Msg"),LocalizationManager.GetLocalizedString("OK"));
            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.SaveStickerPic);
        }

        etceteraObject.CustomToggleGUIVisibility(true);

        // Input is re-enabled only on iPhone or when the chosen file now exists. A desktop capture
        // that produced no file shows the save error instead.
        if (Application.platform == RuntimePlatform.IPhonePlayer || File.Exists(userDefinedPath))
        {
            InputManager.SetInputEnabled(true);
        }
        else
        {
            PeldelinVariantFileBrowserManager.ShowGenericFileSaveError();
        }
    }
}
