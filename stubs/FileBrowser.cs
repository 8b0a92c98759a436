// Stand-in for the desktop file window plug-in (FileBrowser): opening a window prints what is asked;
// the answer comes from Answer(path), typed at the start, which closes the window and calls the
// wrapper on the same object back by name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FileBrowser : MonoBehaviour
{
    public enum WindowKind
    {
        None,
        Open,
        Save,
        Folder
    }

    // The browser whose window is open now, or null.
    public static FileBrowser Open { get; private set; }

    public bool fileWindowOpen;
    public WindowKind windowKind;
    public string startPath;
    public Dictionary<string, string> localizedText = new Dictionary<string, string>();

    public void OpenFileWindow()
    {
        Show(WindowKind.Open);
    }

    public void SaveFileWindow()
    {
        Show(WindowKind.Save);
    }

    public void OpenFolderWindow()
    {
        Show(WindowKind.Folder);
    }

    public void SetPath(string path)
    {
        startPath = path;
    }

    public void CloseFileWindow()
    {
        fileWindowOpen = false;
        windowKind = WindowKind.None;
        if (Open == this)
        {
            Open = null;
        }
    }

    public IEnumerator ShowGenericFileSaveError()
    {
        Debug.Log("File window error: the file could not be saved");
        yield return null;
        gameObject.SendMessage("GenericFileSaveErrorClosed", SendMessageOptions.RequireReceiver);
    }

    public void RegisterLocalizedText(Dictionary<string, string> texts)
    {
        localizedText = texts;
    }

    // The user's choice: a path, or null to cancel.
    public void Answer(string pathOrNull)
    {
        WindowKind kind = windowKind;
        CloseFileWindow();
        if (pathOrNull == null)
        {
            gameObject.SendMessage("Canceled", SendMessageOptions.RequireReceiver);
            return;
        }
        string method = kind == WindowKind.Save ? "SaveFile" : (kind == WindowKind.Folder ? "OpenFolder" : "OpenFile");
        gameObject.SendMessage(method, pathOrNull, SendMessageOptions.RequireReceiver);
    }

    void Show(WindowKind kind)
    {
        fileWindowOpen = true;
        windowKind = kind;
        Open = this;
        string word = kind == WindowKind.Open ? "open" : (kind == WindowKind.Save ? "save" : "folder");
        Debug.Log("File window open (" + word + "); answer with: file PATH | file cancel");
    }
}
