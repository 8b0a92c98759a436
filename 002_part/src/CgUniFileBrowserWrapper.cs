/*
 * Gives static access to a FileBrowser component on the same GameObject and passes its results on
 * to PeldelinVariantFileBrowserManager. Awake stores that component in a static field, and every
 * static accessor goes through that field. The accessors only work after some instance has run
 * Awake, and if several instances exist, the last one to wake is the one used.
 */
using UnityEngine;
using System.Collections.Generic;

public class CgUniFileBrowserWrapper : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances and null until Awake runs, so any static call made before then
	/// throws a NullReferenceException.
	/// </summary>
	static FileBrowser fileBrowserScriptInstance = null;
	
	void Awake()
	{
		fileBrowserScriptInstance = this.gameObject.GetComponent<FileBrowser>();
	}
	
	#region Callbacks from FileBrowser
	void OpenFile(string path)
	{
		PeldelinVariantFileBrowserManager.ReceivedFileToLoad(path);
	}
	
	void SaveFile(string path)
	{
		PeldelinVariantFileBrowserManager.ReceivedImageSaveInfo(path);
	}
	
	void OpenFolder(string path)
	{
	
	}
	void Canceled()
	{
		PeldelinVariantFileBrowserManager.UserCanceledFileBrowser();
	}
	
	void GenericFileSaveErrorClosed()
	{
		PeldelinVariantFileBrowserManager.GenericFileSaveErrorClosed();
	}
	#endregion
	
	#region static accessors
	public static void OpenFileWindow()
	{
		fileBrowserScriptInstance.OpenFileWindow();	
	}
	public static void SaveFileWindow()
	{
		fileBrowserScriptInstance.SaveFileWindow();	
	}
	public static void OpenFolderWindow()
	{
		fileBrowserScriptInstance.OpenFolderWindow();	
	}
	public static void SetPath(string path)
	{
		fileBrowserScriptInstance.SetPath(path);	
	}
	public static void CloseFileWindow()
	{
		fileBrowserScriptInstance.CloseFileWindow();
	}
	public static bool IsFileWindowOpen()
	{
		return fileBrowserScriptInstance.fileWindowOpen;	
	}
	
	public static void ShowGenericFileSaveError()
	{
		// The browser's ShowGenericFileSaveError is run as a coroutine on the browser itself, so
		// it runs over several frames rather than all at once.
		fileBrowserScriptInstance.StartCoroutine(fileBrowserScriptInstance.ShowGenericFileSaveError());
	}
	public static void RegisterLocalizedText(string _prefix)
	{
		string[] localizedTextKeys;
		string[] localizedTextValues;
		// Fills two parallel arrays with the keys that start with the prefix and their text.
		LocalizationManager.GetStringsWithKeyPrefix(_prefix, out localizedTextKeys, 
			out localizedTextValues, true);
		Dictionary<string, string> localizedTextDict = new Dictionary<string, string>();
		
		for (int i = 0; i < localizedTextKeys.Length; i++)
		{
			// If a key appears twice, Dictionary.Add throws ArgumentException, and the same
			// happens below if the prefixed keys already include "OK" or "Cancel".
			localizedTextDict.Add(localizedTextKeys[i], localizedTextValues[i]);
		}
		
		// Resolve some commonly used simple keys.
		localizedTextDict.Add("OK", LocalizationManager.GetLocalizedString("OK"));
		localizedTextDict.Add("Cancel", LocalizationManager.GetLocalizedString("Cancel"));
		
		fileBrowserScriptInstance.RegisterLocalizedText(localizedTextDict);
	}
	#endregion	
}
