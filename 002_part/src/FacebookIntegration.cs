/*
 * Connects the game to Facebook through FacebookInterface and the static FacebookCallbacks events.
 * Start subscribes the login handlers, builds the five feed-link strings from the inspector
 * entries, and passes them with the permission names to FacebookInterface. The photo flow
 * subscribes the request handlers, hides the GUI, takes a screenshot and posts it, and
 * EndSendPhotoProcess removes those handlers. PostToFacebookWall opens the feed dialog in a
 * browser instead. OnDestroy removes every handler that this class adds.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Studio Custom/Facebook/FacebookIntegration")]
public class FacebookIntegration : MonoBehaviour
{
    /// <summary>
    /// Serializable so it can be edited in the inspector; text is a localization key unless
    /// useAsRawString is set.
    /// </summary>
    [System.Serializable]
    public class FacebookPostString
    {
        public string text;
        public bool useAsRawString;

        public FacebookPostString()
        {
            text = string.Empty;
            useAsRawString = false;
        }
    }

    public string FacebookAppID;
	public string AppSecretKey;
	public string AppName;
    public FacebookInterface.FacebookPermissions[] FacebookPermissions;

    public FacebookPostString messageURL;
    public FacebookPostString messageName;
    public FacebookPostString messageCaption;
    public FacebookPostString messageDescription;
    public FacebookPostString messagePictureURL;

    /// <summary>
    /// Filled once in Start, so later inspector edits do not reach the URL built in
    /// PostToFacebookWall.
    /// </summary>
    string FacebookMsgURL;
    string FacebookMsgName;
    string FacebookMsgCaption;
    string FacebookMsgDescription;
    string FacebookMsgPicURL;

    /// <summary>
    /// Set to true by a login success or by a session that is still valid, and to false by logout.
    /// </summary>
    bool isLoggedIntoFacebook;

    GameObject postPicturePrefab;
    GameObject postPictureDialog;

    /// <summary>
    /// Blocks a second dialog until OnPostToAlbumDialogClosed clears it.
    /// </summary>
    bool dialogShown;

    CameraButtonInputProcessor cameraButton;

    private string desktopAccessToken;

    public bool IsLoggedIntoFacebook
    {
        get { return isLoggedIntoFacebook; }
    }

    void Awake()
    {
        isLoggedIntoFacebook = false;
    }
    
	void Start()
	{
        // These handlers are on static events, which keep this component referenced until
        // OnDestroy removes them.
        FacebookCallbacks.fbOnLogin += OnFBLoginSuccess;
        FacebookCallbacks.fbOnDidNotLogin += OnFBLoginCancel;
        FacebookCallbacks.fbOnSessionStillValid += OnFBSessionStillActive;
        FacebookCallbacks.fbOnLogout += OnFBLogout;

        FacebookMsgURL = GetLocalizedFacebookPostString(messageURL);
        FacebookMsgName = GetLocalizedFacebookPostString(messageName);
        FacebookMsgCaption = GetLocalizedFacebookPostString(messageCaption);
        FacebookMsgDescription = GetLocalizedFacebookPostString(messageDescription);
        FacebookMsgPicURL = GetLocalizedFacebookPostString(messagePictureURL);

        // convert the facebook permission array to permission strings
        string[] tempPermissionArray = new string[FacebookPermissions.Length];
        for (int i = 0; i < tempPermissionArray.Length; ++i)
        {
            // GetName gives the enum member's name as a string, so each permission is passed by
            // its declared name.
            tempPermissionArray[i] = System.Enum.GetName(typeof(FacebookInterface.FacebookPermissions), FacebookPermissions[i]);
        }

        // pass data to facebook
        FacebookInterface.InitFacebook(FacebookAppID, tempPermissionArray);
        FacebookInterface.SetFeedLinkData(FacebookMsgURL, FacebookMsgName, FacebookMsgCaption, FacebookMsgDescription, FacebookMsgPicURL);

        // A missing prefab is only logged, and Start carries on.
        postPicturePrefab = (GameObject)Resources.Load( "GUI Prefabs/PostPictureToWallDialog" );
        if ( postPicturePrefab == null ) 
        {
            Debug.LogError( "Could not find PostPictureToWallDialog" );
        }
	}

    void OnDestroy()
    {
        FacebookCallbacks.fbOnLogin -= OnFBLoginSuccess;
        FacebookCallbacks.fbOnDidNotLogin -= OnFBLoginCancel;
        FacebookCallbacks.fbOnSessionStillValid -= OnFBSessionStillActive;
        FacebookCallbacks.fbOnLogout -= OnFBLogout;
        // Removing a handler that was never added does nothing, so this is fine even if no photo
        // was sent.
        FacebookCallbacks.fbOnRequestDidLoad -= OnPictureSendRequestSuccess;
        FacebookCallbacks.fbOnRequestDidFailWithError -= OnPictureSendRequestFail;
    }

    private string GetLocalizedFacebookPostString(FacebookPostString _fps)
    {
        string tempString = string.Empty;

        if (_fps.useAsRawString)
        {
            tempString = _fps.text;
        }
        else
        {
            tempString = LocalizationManager.GetLocalizedString(_fps.text);
        }

        // These strings are pasted into a URL query, so spaces become %20 except on iPhone; for
        // example "My Game" becomes "My%20Game". Other characters are left as they are.
        if(!string.IsNullOrEmpty(tempString) && Application.platform != RuntimePlatform.IPhonePlayer )
        {
            tempString = tempString.Replace(" ", "%20");
        }

        return tempString;
    }

    private string GetLocalizedFacebookPostString(FacebookPostString _fps, string _prefix)
    {
        string tempString = GetLocalizedFacebookPostString(_fps);
        // Insert at index 0 puts _prefix in front of the converted string.
        tempString = tempString.Insert(0, _prefix);
        Debug.Log(tempString);

        return tempString;
    }

    public void OnFBLoginSuccess()
    {
        isLoggedIntoFacebook = true;
    }

    public void OnFBLoginFail()
    {
    }

    public void OnFBLoginCancel()
    {
    }

    public void OnFBSessionStillActive()
    {
        Debug.Log("SessionStillActive");
        isLoggedIntoFacebook = true;
    }

    public void OnFBLogout()
    {
        isLoggedIntoFacebook = false;
    }

    /// <summary>
    /// Puts the new dialog under the GUI overlay parent at local z -20, because Vector3.back is
    /// (0,0,-1) times 20, then plays its tween through ITweenBuddy.
    /// </summary>
    public void CreateAndShowPostToWallDialog()
    {
        if (!dialogShown) 
        {
            postPictureDialog = (GameObject)Instantiate( postPicturePrefab );

            Vector3 pos3d = Vector3.back;
            pos3d.z *= 20;

            postPictureDialog.transform.parent = GameManager.GetGameStageParentObject( 
                GameStageParentObjectEnum.GuiOverlayParentObject ).transform;
            postPictureDialog.transform.localPosition = pos3d;
            postPictureDialog.GetComponent< ITweenBuddy >().CallITweenFunction(  );

            dialogShown = true;
        }
    }

    public void OnPostToAlbumDialogClosed(bool _isYes) 
    {
        Debug.Log("Is yes: " + _isYes.ToString());

        // Clearing the flag after Destroy lets CreateAndShowPostToWallDialog open a new dialog.
        Destroy(postPictureDialog);
        dialogShown = false;

        if (_isYes) 
        {
            cameraButton = GameObject.Find("CameraButton").GetComponent<CameraButtonInputProcessor>();

            if (cameraButton != null)
            {
            }
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. The request handlers are added before anything is posted,
    /// so the reply reaches them. The second end-of-frame wait lets a frame render with the GUI
    /// hidden before the screenshot. The screenshot coroutine is not awaited; only the fixed 0.2 s
    /// wait comes before the upload.
    /// </summary>
    public IEnumerator StartSendPhotoProcess()
    {
        FacebookCallbacks.fbOnRequestDidLoad += OnPictureSendRequestSuccess;
        FacebookCallbacks.fbOnRequestDidFailWithError += OnPictureSendRequestFail;

        yield return new WaitForEndOfFrame();

        cameraButton.CustomToggleGUIVisibility( false );

        yield return new WaitForEndOfFrame();

        StartCoroutine(EtceteraBinding.takeScreenShot("PeldelinPhoto.png"));

        yield return new WaitForSeconds(0.2f);

        EtceteraBinding.showBezelActivityViewWithLabel(LocalizationManager.GetLocalizedString("GUI_Editor_FacebookBezelMessage"));

        string imagePath = Application.persistentDataPath + "/PeldelinPhoto.png";

        FacebookInterface.PostPictureViaGraph("file://" + imagePath);
    }

    public void OnPictureSendRequestSuccess()
    {
        // The post is recorded first, so the check below sees it; the achievement unlocks only if
        // at least one email has also been sent.
        GameSaveManager.SetUserHasPostedPicToFacebook();

        if (GameSaveManager.GetEmailsSentCount() > 0 && GameSaveManager.HasUserEverPostedPicToFacebook())
        {
            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.SendEmailAndFacebook);
        }

        EndSendPhotoProcess("Success");
    }

    public void OnPictureSendRequestFail()
    {
        EndSendPhotoProcess("Fail");
    }

    void EndSendPhotoProcess(string _message)
    {
        // Removes both request handlers, so later request events from other posts do not run this
        // flow again.
        FacebookCallbacks.fbOnRequestDidLoad -= OnPictureSendRequestSuccess;
        FacebookCallbacks.fbOnRequestDidFailWithError -= OnPictureSendRequestFail;
    }

    public void PostToFacebookWall()
    {
        // Fullscreen is left before the browser opens, and this is recorded on the
        // MinimizeFullScreen object's MinimizeInputProcessor.
        if (Screen.fullScreen)
        {
            Screen.fullScreen = !Screen.fullScreen;
            GameObject.Find("MinimizeFullScreen").GetComponent<MinimizeInputProcessor>().toggleFullscreen = true;
        }

        // The values are joined in without further encoding; only the space conversion done in
        // Start has been applied.
        Application.OpenURL("http://www.facebook.com/dialog/feed?" +
                            "app_id=" + FacebookAppID + "&" +
                            "link=" + FacebookMsgURL + "&" +
                            "name=" + FacebookMsgName + "&" +
                            "caption=" + FacebookMsgCaption + "&" +
                            "description=" + FacebookMsgDescription + "&" +
                            "picture=" + FacebookMsgPicURL + "&" +
                            "redirect_uri=http://www.facebook.com/apps/application.php?id="+ FacebookAppID);
    }

    public void OnPostToWallDidComplete()
    {
        EtceteraBinding.showAlertWithTitleMessageAndButton("Facebook", LocalizationManager.GetLocalizedString("GUI_Editor_FacebookRequestSuccess"), LocalizationManager.GetLocalizedString("OK"));

        // Each dialog outcome handler removes all three, so whichever outcome fires, none of them
        // stay subscribed.
        FacebookCallbacks.fbOnDialogDidComplete -= OnPostToWallDidComplete;
        FacebookCallbacks.fbOnDialogDidFail -= OnPostToWallDidFail;
        FacebookCallbacks.fbOnDialogDidNotComplete -= OnPostToWallDidNotComplete;
    }

    public void OnPostToWallDidFail()
    {
        EtceteraBinding.showAlertWithTitleMessageAndButton("Facebook", LocalizationManager.GetLocalizedString("GUI_Editor_FacebookRequestFail"), LocalizationManager.GetLocalizedString("OK"));

        FacebookCallbacks.fbOnDialogDidComplete -= OnPostToWallDidComplete;
        FacebookCallbacks.fbOnDialogDidFail -= OnPostToWallDidFail;
        FacebookCallbacks.fbOnDialogDidNotComplete -= OnPostToWallDidNotComplete;
    }

    public void OnPostToWallDidNotComplete()
    {
        FacebookCallbacks.fbOnDialogDidComplete -= OnPostToWallDidComplete;
        FacebookCallbacks.fbOnDialogDidFail -= OnPostToWallDidFail;
        FacebookCallbacks.fbOnDialogDidNotComplete -= OnPostToWallDidNotComplete;
    }
}
