/*
 * Opens the exit confirmation dialog. A press starts on touch Began and takes effect on touch
 * Ended, and pressed visuals are updated through SendMessage. A static flag shared by every
 * instance lets only one such button be pressed at a time. MainMenuStartup.exitGUIisPrompted stops
 * a second dialog from opening while one is up.
 */
using UnityEngine;

public class ExitGameButtonInputProcessor : MonoBehaviour 
{
    /// <summary>
    /// Static, so it is shared by all instances; a press on one button blocks Began handling on the
    /// others until the flag is cleared.
    /// </summary>
    private static bool anyButtonPressed = false;

    MainMenuStartup MainMenu;
    bool thisButtonPressed;
    AudioClipEnum buttonSFX = AudioClipEnum.None;
    
    public void Start()
    {
        MainMenu = GameObject.Find("MenuGUI(Clone)").GetComponent<MainMenuStartup>();
    }

    /// <summary>
    /// Write-only; it keeps the shared flag and this button's flag in step and tells any listening
    /// component to switch the pressed visuals.
    /// </summary>
    bool ButtonPressed
    {
        set
        {
            anyButtonPressed = value;
            thisButtonPressed = value;
            if (thisButtonPressed)
            {
                gameObject.SendMessage("UpdateButtonPressedVisualsOn", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                gameObject.SendMessage("UpdateButtonPressedVisualsOff", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnReceivedInput(FirebrandTouch touch)
    {
        // Ended counts only if this button took the Began, so lifting a finger that started
        // elsewhere does nothing here.
        if (touch.phase == FirebrandTouchPhase.Began && !anyButtonPressed)
        {
            ButtonPressed = true;
        }
        else if (touch.phase == FirebrandTouchPhase.Ended && thisButtonPressed)
        {
            if (buttonSFX != AudioClipEnum.None)
            {
                AudioManager.PlaySFX(buttonSFX);
            }
            PopupDialog();
            ButtonPressed = false;
        }
        else if (touch.phase == FirebrandTouchPhase.Exited)
        {
            ButtonPressed = false;
        }
    }

    void PopupDialog()
    {
        // The menu flag is cleared by ExitGameYesNoInputProcessor.DestroyOwningDialog, so this
        // stays blocked until that dialog is destroyed.
        if (!MainMenu.exitGUIisPrompted)
        {
            GameObject exitGameObj;

            Vector3 modifier = Vector3.zero;
            // The dialog sits 20 units toward the camera side of the overlay parent on z.
            modifier.z -= 20.0f;

            GameObject loadPrefab = Resources.Load("GUI Prefabs/ExitGameDialog") as GameObject;
            exitGameObj = Instantiate(loadPrefab, Vector3.zero, Quaternion.identity) as GameObject; 

            exitGameObj.transform.parent = GameObject.Find("GuiOverlayParent").transform;
            exitGameObj.transform.localPosition = modifier;

            MainMenu.exitGUIisPrompted = true;
        }
    }

}
