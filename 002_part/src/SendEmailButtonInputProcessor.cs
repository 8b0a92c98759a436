/*
 * Emails a screenshot of the scene through EtceteraBinding's mail composer. On desktop, Start
 * moves the neighbouring buttons, shrinks the sibling named Background by 55 in height, and
 * destroys this button. Elsewhere a press is ignored while the camera button reports an operation
 * in progress. Otherwise it hides the GUI, waits for the frame to end and opens the composer with
 * a localized address, subject and body. Without email available, an alert is shown instead.
 */
using System.Collections;
using UnityEngine;

public class SendEmailButtonInputProcessor : MonoBehaviour
{
    private CameraButtonInputProcessor etceteraObject;

    public void Start()
    {
        if (PlatformManagerBehavior.IsOnDesktop())
        {
            GameObject.Find("TakePhoto").transform.position -= new Vector3(0, 21, 0);
            // Subtracting a negative y raises PostFacebook by 31. TakePhoto moves in world
            // position, and the other buttons move in local position.
            GameObject.Find("PostFacebook").transform.localPosition -= new Vector3(0, -31, 0);
            GameObject.Find("SaveImage").transform.localPosition -= new Vector3(0, 23, 0);
            GameObject.Find("Back").transform.localPosition += new Vector3(0, 21, 0);

            Transform myParent = this.transform.parent;
            int childCount = myParent.GetChildCount();

            for (int a = 0; a < childCount; a++)
            {
                GameObject child = myParent.GetChild(a).gameObject;

                if (child.name == "Background")
                {
                    child.transform.localScale -= new Vector3(0, 55, 0);
                }
            }

            Destroy(this.gameObject);
        }

        etceteraObject = GameObject.Find("CameraButton").GetComponent<CameraButtonInputProcessor>();
    }

    public void ExecuteButtonAction()
    {
        if (!etceteraObject.IsPerformingOperation)
        {
            StartCoroutine(HandlePhotoEmailing());
        }
    }

    public IEnumerator HandlePhotoEmailing()
    {
        if (EtceteraBinding.isEmailAvailable())
        {
            etceteraObject.CustomToggleGUIVisibility(false);
            yield return new WaitForEndOfFrame();

            // The subject and body templates each take the localized game title as their format
            // argument.
            StartCoroutine(EtceteraBinding.showMailComposerWithScreenshot(this,LocalizationManager.GetLocalizedString("GUI_EditorCamera_EmailTemplate_Address"),string.Format(LocalizationManager.GetLocalizedString("GUI_EditorCamera_EmailTemplate_Subject"),LocalizationManager.GetLocalizedString("GameTitle")),string.Format(LocalizationManager.GetLocalizedString("GUI_EditorCamera_EmailTemplate_Body"), LocalizationManager.GetLocalizedString("GameTitle")),false));
        }
        else
        {
            EtceteraBinding.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedString("GUI_EditorCamera_NoEmail_Title"),LocalizationManager.GetLocalizedString("GUI_EditorCamera_NoEmail_Msg"),LocalizationManager.GetLocalizedString("OK"));
        }
    }
}
