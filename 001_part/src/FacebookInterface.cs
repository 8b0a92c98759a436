using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Native iOS calls the Facebook methods in Xcode. This class serves as a bridge to get to Objective-C++.
/// </summary>
public class FacebookInterface {

    /// <summary>
    /// Only the member names matter. InitFacebook takes strings, so pass names such as
    /// email.ToString(); the numeric values are never sent.
    /// </summary>
    public enum FacebookPermissions {
        user_about_me = 0, user_activities, user_birthday, user_checkins,
        user_education_history, user_events, user_groups, user_hometown, 
        user_interests, user_likes, user_location, user_notes, 
        user_online_presence, user_photo_video_tags, user_photos, user_relationships, 
        user_relationship_details, user_religion_politics, user_status, user_videos, 
        user_website, user_work_history, email, read_friendlists, 
        read_insights, read_mailbox, read_requests, read_stream, 
        xmpp_login, ads_management, create_event, manage_friendlists, 
        manage_notifications, offline_access, publish_checkins, publish_stream, 
        rsvp_event, sms, manage_pages
	};

	/// <summary>
	/// "__Internal" binds to functions linked into the iOS app itself. On other platforms the call
	/// would fail, which is why every wrapper checks the platform first.
	/// </summary>
	[DllImport("__Internal")]
    private static extern bool _initFacebook(string _appID, int _count, string[] _permissions);
	[DllImport("__Internal")]
    private static extern bool _loginFacebook(bool _useDialog);
	[DllImport("__Internal")]
    private static extern bool _logoutFacebook();
	[DllImport("__Internal")]
    private static extern bool _postFacebookWall();
	[DllImport("__Internal")]
    private static extern bool _postPictureViaGraph(string _imagePath);
	[DllImport("__Internal")]
    private static extern bool _postMessageViaGraph(string _message);
	/// <summary>
	/// Feed link fields must be set before PostFacebookWall, which posts the data set here.
	/// </summary>
	[DllImport("__Internal")]
    private static extern bool _setFeedLinkData(string _url, string _name, string _caption, string _description, string _picURL);
	
    /// <summary>
    /// Will open the login window for the Facebook SDK, with the String[] being one of <seealso cref="FacebookPermissions"/>
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool InitFacebook(string _appID, string[] _permissions)
	{
		// A false result does not tell a native failure apart from running off iOS.
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _initFacebook(_appID, _permissions.Length, _permissions);
		return result;
	}
	
    /// <summary>
    /// Will call FBSession.loginWithReadPermissions
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool LoginFacebook(bool _useDialog)
	{
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _loginFacebook(_useDialog);
		return result;
	}
	
    /// <summary>
    /// Will call FBSession.closeAndClearTokenInformation
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool LogoutFacebook()
	{
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _logoutFacebook();
		return result;
	}
	
    /// <summary>
    /// Posts the feed link data set through SetFeedLinkData.
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool PostFacebookWall()
	{
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _postFacebookWall();
		return result;
	}
	
    /// <summary>
    /// Posts an image saved locally on the device to facebook through FBRequest.requestForGraphPath
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool PostPictureViaGraph(string _imagePath)
	{
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _postPictureViaGraph(_imagePath);
		return result;
	}
	
	/// <summary>
    /// Posts only a message from a specified device
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool PostMessageViaGraph(string _message)
	{
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _postMessageViaGraph(_message);
		return result;
	}
	
    /// <summary>
    /// Used in PostFacebookWall()
    /// Returns <c>false</c> if Application.platform not iOS
    /// </summary>
	public static bool SetFeedLinkData(string _url, string _name, string _caption, string _description, string _picURL)
	{
		bool result = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			result = _setFeedLinkData(_url, _name, _caption, _description, _picURL);
		return result;
	}
}
