/*
 * Saves and loads objects as binary files under a per-platform "Save Data" folder. Save serializes
 * into memory, creates the folder if needed, then writes the bytes. Load deserializes from the
 * file if it exists. Both log exceptions instead of throwing them, and both build their paths from
 * GetPlatformSavePath.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class DataSerializer
{
	static string saveDataFolderName = "/Save Data";
	
	public static void Save( object objectToSerialize, string fileName )
	{
        IFormatter binaryFormatter = new BinaryFormatter();

		System.IO.Stream mStream = null;

        string directory = GetPlatformSavePath( Application.platform );
        // Gives a path like <save folder>/fileName.
        string path = string.Format("{0}/{1}", directory, fileName);

        // if directory doesn't exist create it
        if ( !System.IO.Directory.Exists( directory ) ) 
        {
            System.IO.Directory.CreateDirectory( directory );
        }

		try
		{
			// Serialized in memory first, so a failure leaves the old file as it was.
			mStream = new System.IO.MemoryStream();

            binaryFormatter.Serialize( mStream, objectToSerialize );
            System.IO.File.WriteAllBytes( path, ((System.IO.MemoryStream)mStream).ToArray() );
		}
		catch (System.Exception ex)
		{
            // The caller is not told about the failure; the error is only logged.
            Debug.LogError("Exception caught in DataSerializer.Save:  " + ex.Message);
		}
		finally
		{
			if ( mStream != null )
			{
				mStream.Close();
			}
		}
		
	}
	
	/// <summary>
	/// Returns null if the file does not exist or if deserializing it fails, so callers must check
	/// for null.
	/// </summary>
	public static object Load( string fileName )
	{
        object data = null;
        IFormatter binaryFormatter = new BinaryFormatter();

		System.IO.Stream mStream = null;
        
		string path = string.Format( "{0}/{1}", GetPlatformSavePath( Application.platform ), fileName );

		if ( System.IO.File.Exists( path ) )
        {
			try
			{
				// FileShare.Read lets other readers open the file while it is being read.
				mStream = new System.IO.FileStream( path, System.IO.FileMode.Open, 
					System.IO.FileAccess.Read, System.IO.FileShare.Read );

	            data = binaryFormatter.Deserialize( mStream );
			}
			catch (System.Exception ex)
			{
                Debug.LogError("Exception caught in DataSerializer.Load:  " + ex.Message);
			}
			finally
			{
				if ( mStream != null )
				{
					mStream.Close();
				}
			}
        }
		
		return data;
	}
	
    /// <summary>
    /// Gets the platform save path.
    /// </summary>
    /// <returns>The platform save path.</returns>
    /// <param name="runtimePlatform">Runtime platform.</param>
    public static string GetPlatformSavePath( RuntimePlatform runtimePlatform )
    {
        // Stays null for platforms without a case, and then the method returns null.
        string path = null;

        switch ( runtimePlatform )
        {
            case RuntimePlatform.IPhonePlayer:
                path = Application.persistentDataPath;
                break;
            case RuntimePlatform.Android:
                path = Application.persistentDataPath + "/Downloads";
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                // Replace changes the path only if the segment is present; for example
                // ".../Library/Caches/Co/App" becomes ".../Library/Co/App".
                path = Application.persistentDataPath.Replace("/Caches/", "/");
                
                break;
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:

				// On Windows the result depends on the detected OS version, since each branch
				// removes a different folder name.
				if ( Globals.CurrentOperatingSystem == OperatingSystemEnum.WindowsXP )
                {
					path = Application.persistentDataPath.Replace("/Local Settings/", "/");
				}
				else
                {
					path = Application.persistentDataPath.Replace("/LocalLow/", "/Roaming/");
				}

                break;
            default:
                Debug.LogError("Unsupported platform in DataSerializer.Save()");
				break;
        }

        if ( !string.IsNullOrEmpty ( path ) ) 
        {
            // Appended only for a real path, so the result is <adjusted persistentDataPath>/Save
            // Data.
            path += saveDataFolderName;
        }

        return path;
    }
}
