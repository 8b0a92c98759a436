// Stand-in for the Etcetera iPhone plug-in (EtceteraBinding, EtceteraManager): alerts, activity
// views, mail, screenshots, photo album and photo picker of a device with no mail account. Dialogs
// are printed; the picker answers only when a test raises its events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraBinding
{
    // Paths handed to saveImageToPhotoAlbum.
    public static readonly List<string> SavedToPhotoAlbum = new List<string>();

    public static void showAlertWithTitleMessageAndButton(string title, string message, string button)
    {
        Debug.Log("Alert: " + title + " / " + message + " / " + button);
    }

    public static void showBezelActivityViewWithLabel(string label)
    {
        Debug.Log("Activity view: " + label);
    }

    public static void hideActivityView()
    {
        Debug.Log("Activity view hidden");
    }

    public static bool isEmailAvailable()
    {
        return false;
    }

    // Nothing can be sent: the composer is cancelled.
    public static IEnumerator showMailComposerWithScreenshot(MonoBehaviour owner, string to, string subject, string body, bool isHTML)
    {
        yield return null;
        Debug.Log("Mail composer: to " + to + " / " + subject + " / " + body);
        EtceteraManager.RaiseMailComposerFinished("Cancelled");
    }

    // The device keeps screenshots in the app's documents folder.
    public static IEnumerator takeScreenShot(string fileName)
    {
        Application.CaptureScreenshot(Path.Combine(Application.persistentDataPath, fileName));
        yield return null;
    }

    public static void saveImageToPhotoAlbum(string path)
    {
        Debug.Log("Saved to photo album: " + path);
        SavedToPhotoAlbum.Add(path);
    }

    public static void promptForPhoto(float scaledToSize)
    {
        Debug.Log("Photo picker open (scale " + scaledToSize + ")");
    }

    // The picker's texts are not shown anywhere, so they are not kept.
    public static void SetPromptReplacementStrings(int count, string[] keys, string[] texts)
    {
    }
}

public static class EtceteraManager
{
    public delegate void EceteraTextureDelegate(Texture2D texture);
    public delegate void EceteraTextureFailedDelegate(string error);

    public static event Action<string> mailComposerFinished;
    public static event Action<string> imagePickerChoseImage;
    public static event Action imagePickerCancelled;

    public static void RaiseMailComposerFinished(string result)
    {
        if (mailComposerFinished != null)
        {
            mailComposerFinished(result);
        }
    }

    public static void RaiseImagePickerChoseImage(string path)
    {
        if (imagePickerChoseImage != null)
        {
            imagePickerChoseImage(path);
        }
    }

    public static void RaiseImagePickerCancelled()
    {
        if (imagePickerCancelled != null)
        {
            imagePickerCancelled();
        }
    }

    public static IEnumerator textureFromFileAtPath(string path, EceteraTextureDelegate ok, EceteraTextureFailedDelegate fail)
    {
        string file = path.StartsWith("file://") ? path.Substring("file://".Length) : path;
        byte[] bytes = null;
        string error = null;
        try
        {
            bytes = File.ReadAllBytes(file);
        }
        catch (Exception e)
        {
            error = e.Message;
        }
        yield return null;
        if (bytes == null)
        {
            fail(error);
            yield break;
        }
        Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        if (!texture.LoadImage(bytes))
        {
            fail("Not an image: " + file);
            yield break;
        }
        ok(texture);
    }
}
