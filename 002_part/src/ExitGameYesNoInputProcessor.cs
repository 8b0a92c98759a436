/*
 * Handles the Yes and No buttons of the exit dialog. Yes quits the application. No plays this
 * object's tween, and DestroyOwningDialog removes the dialog and lets the menu open a new one.
 */
using UnityEngine;

public class ExitGameYesNoInputProcessor : MonoBehaviour
{
    public bool isYesButton = false;
    public GameObject OwningDialog;

    void Start()
    {
        if (OwningDialog == null)
        {
            // Without an owning dialog the component disables itself.
            enabled = false;
        }
    }

    public void ExecuteButtonAction()
    {
        if (isYesButton)
        {
            Application.Quit();
        }
        else
        {
            ZoomOut();
        }
    }

    void ZoomOut()
    {
        ITweenBuddy exitDialogITween = GetComponent<ITweenBuddy>();
        if (exitDialogITween != null)
        {
            exitDialogITween.CallITweenFunction();
        }
    }

    public void DestroyOwningDialog()
    {
        Destroy(OwningDialog);
        // Clearing this flag lets ExitGameButtonInputProcessor create the dialog again.
        GameObject.Find("MenuGUI(Clone)").GetComponent<MainMenuStartup>().exitGUIisPrompted = false;
    }
}
