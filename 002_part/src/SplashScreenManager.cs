/*
 * Shows a sequence of splash images, taken from internalImages or from numbered jpg or png files
 * under the working directory, fading an overlay between them and then calling a callback.
 * ShowSplashScreens resets the index and count and starts FadeInNextImage. From there iTween calls
 * back by method name: fading in ends in FadeInComplete, which holds and starts a fade out unless
 * the last image is showing, and FadeOutComplete waits and loads the next image.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreenManager : MonoBehaviour
{
    public float fadeInTime = 1f;
	public float fadeOutTime = 1f;
	public float holdTimeImageOn = 2f;
    public float holdTimeImageOff;
    public MeshRenderer imageObject;
	public MeshRenderer faderObject;
    public Texture[] internalImages;
    public bool useExternalImages;
    public string externalImagePath = "/branding/";
    public string externalImageName = "splash";

	private static SplashScreenManager instance;

	private BasicCallbackDelegate onCompleteMethod;
	/// <summary>
	/// Set to -1 in ShowSplashScreens so the first increment yields index 0, which for external
	/// files means number 1.
	/// </summary>
	private short curImageNum;
    private short totalImageCount;
    private Texture2D externalImageTexture;

    private void Awake()
	{
		instance = this;
	}

    private IEnumerator FadeInNextImage()
    {
        curImageNum++;
        imageObject.material.mainTexture = useExternalImages ? GetNextExternalImageTexture() : internalImages[curImageNum];
        // A null texture, for example from a missing file, hides the image renderer for that step
        // while the fades continue.
        imageObject.enabled = imageObject.material.mainTexture != null;
        yield return null;
        // The hash table names FadeUpdate and FadeInComplete as strings, so renaming those methods
        // breaks the chain.
        iTween.ValueTo(gameObject, CreateFadeInHashTable());
    }

    private void FadeOutCurImage()
    {
        iTween.ValueTo(gameObject, CreateFadeOutHashTable());
    }

    private void FadeUpdate(float _value)
    {
        AssignFaderColorAlpha(_value);
    }

    private IEnumerator FadeInComplete()
    {
        // With three images, indexes 0 and 1 are held and faded out; at index 2 the sequence ends,
        // the external texture is released and the callback runs.
        if (curImageNum < totalImageCount - 1)
        {
			yield return new WaitForSeconds(holdTimeImageOn);
            FadeOutCurImage();
        }
        else
        {
            // Clean up this memory as soon as possible.
            if (useExternalImages && externalImageTexture != null)
            {
                Destroy(externalImageTexture);
                externalImageTexture = null;
            }
            onCompleteMethod();
        }
    }

	private IEnumerator FadeOutComplete()
    {
		yield return new WaitForSeconds(holdTimeImageOff);
        StartCoroutine(FadeInNextImage());
    }


    private Hashtable CreateFadeInHashTable()
    {
		// Fader alpha goes from opaque to clear, revealing the new image; the fade out below
		// reverses this to cover it.
		return CreateFadeHashTable(1f, 0f, fadeInTime, "FadeInComplete");
    }

    private Hashtable CreateFadeOutHashTable()
    {
        return CreateFadeHashTable(0f, 1f, fadeOutTime, "FadeOutComplete");
    }

    /// <summary>
    /// Keys are iTween argument names; FadeUpdate receives each interpolated value, which becomes
    /// the fader's alpha.
    /// </summary>
    private Hashtable CreateFadeHashTable(float fromVal, float toVal, float timeVal, string onCompleteMethod)
    {
        Hashtable fadeHashTable = new Hashtable();
        fadeHashTable.Add("from", fromVal);
        fadeHashTable.Add("to", toVal);
        fadeHashTable.Add("time", timeVal);
        fadeHashTable.Add("easetype", iTween.EaseType.linear);
        fadeHashTable.Add("onupdate", "FadeUpdate");
        fadeHashTable.Add("oncomplete", onCompleteMethod);
        return fadeHashTable;
    }


    private void AssignFaderColorAlpha(float alpha)
    {
        Color fadeColor = faderObject.material.color;
        fadeColor.a = alpha;
        faderObject.material.color = fadeColor;
    }

    private Texture GetNextExternalImageTexture()
    {
        // For index 0 with the default fields this builds "<working dir>/branding/splash1.jpg".
        var filePath = string.Format(@"{0}{1}{2}{3}.jpg", Directory.GetCurrentDirectory(), externalImagePath, externalImageName, curImageNum + 1);
        var pngFilePath = filePath.Replace("jpg", "png");
        string fileToUse = null;

        // Clean up any previous texture
        if (externalImageTexture != null)
        {
            // The previous texture is destroyed first, so at most one external texture is alive at
            // a time.
            Destroy(externalImageTexture);
            externalImageTexture = null;
        }
        // Try jpg first
        if (File.Exists(filePath))
        {
            fileToUse = filePath;
        }
        // Try png (If they exist, the results should have overwritten)
        if (File.Exists(pngFilePath))
        {
            fileToUse = pngFilePath;
        }
        if (!string.IsNullOrEmpty(fileToUse))
        {
            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            byte[] imageByteArray = null;
            try
            {
                fileStream = new FileStream(fileToUse, FileMode.Open, FileAccess.Read, FileShare.None);
                binaryReader = new BinaryReader(fileStream);
                imageByteArray = binaryReader.ReadBytes((int)fileStream.Length);
            }
            catch (Exception e)
            {
                Debug.LogError("File IO error in SplashScreenManager.GetNextExternalImageTexture:  " + e.Message);
            }
            finally
            {
                if (binaryReader != null)
                {
                    // Closing the BinaryReader also closes its FileStream, so the stream is closed
                    // directly only when the reader was never created.
                    binaryReader.Close();
                }
                else if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            // Null here means the read failed, and the method then returns null.
            if (imageByteArray != null)
            {
                try
                {
                    // LoadImage replaces this screen-sized allocation with the decoded image's own
                    // dimensions.
                    externalImageTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
                    if (!externalImageTexture.LoadImage(imageByteArray))
                    {
                        // Throwing sends a failed decode into the catch below, which logs and
                        // destroys the texture.
                        throw new Exception("Texture2D.LoadImage Failed!");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("Texture load error in SplashScreenManager.GetNextExternalImageTexture:  " + e.Message);
                    if (externalImageTexture != null)
                    {
                        Destroy(externalImageTexture);
                        externalImageTexture = null;
                    }
                }
            }
        }
        return externalImageTexture;
    }

    private short GetTotalExternalImageCount()
    {
        short totalCount = 0;
        try
        {
            // Each list joins the full paths of matching files with ':', such as
            // ".../branding/splash1.jpg:.../branding/splash3.jpg"; removing extensions and the
            // base name leaves the numbers at the ends of the path segments.
            var matchingJpgFileList = String.Join(":", Directory.GetFiles(string.Format("{0}{1}", Directory.GetCurrentDirectory(), externalImagePath), string.Format("{0}*.jpg", externalImageName)));
            var matchingPngFileList = String.Join(":", Directory.GetFiles(string.Format("{0}{1}", Directory.GetCurrentDirectory(), externalImagePath), string.Format("{0}*.png", externalImageName)));
            // Removed the File extensions so we don't find the high numbers in the file extension rather than the file names.
            matchingJpgFileList = matchingJpgFileList.Replace(".jpg", string.Empty);
            matchingPngFileList = matchingPngFileList.Replace(".png", string.Empty);
            // Removed the base file names as well so we don't get caught on duplicate numbers.
            matchingJpgFileList = matchingJpgFileList.Replace(externalImageName, string.Empty);
            matchingPngFileList = matchingPngFileList.Replace(externalImageName, string.Empty);

            var splitJpgFileList = matchingJpgFileList.Split(new char[] { ':' });
            var splitPngFileList = matchingPngFileList.Split(new char[] { ':' });
            if (splitJpgFileList != null)
            {
                foreach (var file in splitJpgFileList)
                {
                    short result = 0;
                    // Path.GetFileName keeps the last segment, such as "3"; pieces that are not a
                    // number, like a drive letter split off at its ':', fail TryParse and are
                    // skipped, as are values above 32767.
                    if (Int16.TryParse(Path.GetFileName(file), out result) && result > totalCount)
                    {
                        totalCount = result;
                    }
                }
            }
            if (splitPngFileList != null)
            {
                foreach (var file in splitPngFileList)
                {
                    short result = 0;
                    if (Int16.TryParse(Path.GetFileName(file), out result) && result > totalCount)
                    {
                        totalCount = result;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Any IO failure, such as a missing folder, leaves zero images.
            Debug.LogError("File IO error in SplashScreenManager.GetTotalExternalImageCount:  " + e.Message);
            totalCount = 0;
        }
        // The count is the highest number found, e.g. splash1 and splash3 give 3, so index 0 loads
        // splash1 and numbers without a file show no image.
        return totalCount;
    }


	/// <summary>
	/// Needs instance to be set by Awake first; it resets the index and count, so calling it again
	/// restarts the sequence.
	/// </summary>
	public static void ShowSplashScreens(BasicCallbackDelegate _onCompleteMethod)
    {
		instance.onCompleteMethod = _onCompleteMethod;
		instance.curImageNum = -1;
        instance.totalImageCount = instance.useExternalImages ? instance.GetTotalExternalImageCount() : (short)instance.internalImages.Length;
        instance.StartCoroutine(instance.FadeInNextImage());
	}
}
