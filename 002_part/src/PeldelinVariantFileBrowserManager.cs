/// <summary>
/// Disables input while the file browser opens a load or save window. Input comes back after a
/// chosen load, a cancel or a closed save error. A chosen save path goes to the save processor
/// without re-enabling input here. The static constructor registers the "UniFileBrowser_" text
/// before any method runs.
/// </summary>
public static class PeldelinVariantFileBrowserManager
{
	static PeldelinVariantFileBrowserManager()
	{
		CgUniFileBrowserWrapper.RegisterLocalizedText( "UniFileBrowser_" );
	}
	
	public static void PromptForImageFileToLoad()
	{
		InputManager.SetInputEnabled( false );
		
		CgUniFileBrowserWrapper.OpenFileWindow();
	}
	
	public static void PromptForImageSaveInfo()
	{
		InputManager.SetInputEnabled( false );
		
		CgUniFileBrowserWrapper.SaveFileWindow();
	}
	
	public static void ReceivedFileToLoad( string filePath )
	{
		CameraButtonInputProcessor.ImagePickerChoseImageStatic( filePath );
		
		InputManager.SetInputEnabled( true );
	}
	
	public static void ReceivedImageSaveInfo( string filePath )
	{
		SaveImageButtonInputProcessor.HandlePhotoSavingStatic( filePath );
	}
	
	public static void UserCanceledFileBrowser()
	{
		InputManager.SetInputEnabled( true );
	}
	
	public static void GenericFileSaveErrorClosed()
	{
		InputManager.SetInputEnabled( true );
	}
	
	public static void ShowGenericFileSaveError()
	{
		CgUniFileBrowserWrapper.ShowGenericFileSaveError();
	}
}
