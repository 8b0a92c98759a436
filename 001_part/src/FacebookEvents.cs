/*
 * Turns string-argument method calls on a scene object into static C# events, so code anywhere can
 * react to Facebook session, dialog, post and request outcomes without holding a reference to that
 * object. Each public handler on FacebookCallbacks ignores its string argument and raises the
 * matching event only when the event has subscribers. Because the events are static, every
 * FacebookCallbacks instance shares them, and their subscriber lists outlive any one object.
 * FacebookEmptyCallbacks is a listener that subscribes to nine of the events while it is enabled
 * and logs a name for each one it receives.
 */
using UnityEngine;

/// <summary>
/// Facebook event delegates and asset for use with FacebookCallbacks.cs.
/// </summary>
#region FacebookCallbacks
[AddComponentMenu("Studio Custom/Facebook/FacebookCallbacks")]
public class FacebookCallbacks : MonoBehaviour
{
	//Used for testing messsaging without building on iOS.
	public delegate void FacebookEmptyCallback();
	public delegate void FacebookOneStringCallback(string _msg);
	
	/// <summary>
	/// These events are static, so subscribers register on the class itself and stay registered
	/// until they remove themselves, even after the object that added them is destroyed.
	/// </summary>
	public static event FacebookEmptyCallback TestCallback; 
	public static event FacebookEmptyCallback fbOnInitialized;
	public static event FacebookEmptyCallback fbOnLogin;
	public static event FacebookEmptyCallback fbOnDidNotLogin;
	public static event FacebookEmptyCallback fbOnLogout;
	public static event FacebookEmptyCallback fbOnWallPostSucceed;
	public static event FacebookEmptyCallback fbOnSessionStillValid;
	public static event FacebookEmptyCallback fbOnDialogDidComplete;
	public static event FacebookEmptyCallback fbOnDialogDidNotComplete;
	public static event FacebookEmptyCallback fbOnDialogDidFail;
	public static event FacebookEmptyCallback fbOnRequestDidLoad;
	public static event FacebookEmptyCallback fbOnRequestDidFailWithError;
	
	/// <summary>
	/// The string parameter only gives the method the single-string shape that a message sender can
	/// call, and its value is never read.
	/// </summary>
	public void callTestCallback(string empty)
	{
		// Raising an event with no subscribers would throw a NullReferenceException, so each
		// handler checks for null first and otherwise does nothing.
		if(TestCallback != null)
			TestCallback();
	}
	
    public void onSessionStillValid(string empty)
    {
		if(fbOnSessionStillValid != null)
			fbOnSessionStillValid();
    }
    
    public void onFacebookInitialized(string empty)
    {
        if(fbOnInitialized != null)
			fbOnInitialized();
    }
    public void onFacebookLogin(string empty)
    {
		if(fbOnLogin != null)
			fbOnLogin();
    }
    public void onFacebookLogout(string empty)
    {
		if(fbOnLogout != null)
			fbOnLogout();
    }
    public void onWallPostSucceed(string empty)
    {
		if(fbOnWallPostSucceed != null)
			fbOnWallPostSucceed();
    }
    public void onFacebookDidNotLogin(string empty)
    {
		if(fbOnDidNotLogin != null)
			fbOnDidNotLogin();
    }
    public void onFacebookDialogDidComplete(string empty)
    {
		if(fbOnDialogDidComplete != null)
			fbOnDialogDidComplete();
    }
    public void onFacebookDialogDidNotComplete(string empty)
    {
		if(fbOnDialogDidNotComplete != null)
			fbOnDialogDidNotComplete();
    }
    public void onFacebookDialogDidFail(string empty)
    {
		if(fbOnDialogDidFail != null)
			fbOnDialogDidFail();
    }
    public void onFacebookRequestDidLoad(string empty)
    {
		if(fbOnRequestDidLoad != null)
			fbOnRequestDidLoad();
    }
    public void onFacebookRequestDidFailWithError(string empty)
    {
		if(fbOnRequestDidFailWithError != null)
			fbOnRequestDidFailWithError();
    }
}
#endregion

#region FacebookEmptyCallbacks
/// <summary>
/// A listener for debugging that logs one line per event it hears, which confirms that messages
/// reach the events without any other game code.
/// </summary>
[AddComponentMenu("Studio Custom/Facebook/FacebookEmptyCallbacks")]
public class FacebookEmptyCallbacks : MonoBehaviour
{
	/// <summary>
	/// Subscribing here means logging resumes whenever the component is re-enabled. TestCallback,
	/// fbOnRequestDidLoad and fbOnRequestDidFailWithError are not subscribed, so those three never
	/// log here.
	/// </summary>
	void OnEnable()
	{
		FacebookCallbacks.fbOnInitialized += emptyOnFacebookInitialize;
		FacebookCallbacks.fbOnLogin += emptyOnFacebookLogin;
		FacebookCallbacks.fbOnLogout += emptyOnFacebookLogout;
		FacebookCallbacks.fbOnWallPostSucceed += emptyOnWallPostSucceed;
		FacebookCallbacks.fbOnSessionStillValid += emptyOnSessionStillValid;
		FacebookCallbacks.fbOnDidNotLogin  += emptyOnDidNotLogin;
		FacebookCallbacks.fbOnDialogDidComplete += emptyOnDialogDidComplete;
		FacebookCallbacks.fbOnDialogDidNotComplete += emptyOnDialogDidNotComplete;
		FacebookCallbacks.fbOnDialogDidFail += emptyOnDialogDidFail;
	}
	
	/// <summary>
	/// Removes exactly the handlers that OnEnable added. Without this, the static events would keep
	/// calling into this component after it is disabled or destroyed, and re-enabling it would add
	/// a second copy of each handler, so every event would log twice.
	/// </summary>
	void OnDisable()
	{
		FacebookCallbacks.fbOnInitialized -= emptyOnFacebookInitialize;
		FacebookCallbacks.fbOnLogin -= emptyOnFacebookLogin;
		FacebookCallbacks.fbOnLogout -= emptyOnFacebookLogout;
		FacebookCallbacks.fbOnWallPostSucceed -= emptyOnWallPostSucceed;
		FacebookCallbacks.fbOnSessionStillValid -= emptyOnSessionStillValid;
		FacebookCallbacks.fbOnDidNotLogin  -= emptyOnDidNotLogin;
		FacebookCallbacks.fbOnDialogDidComplete -= emptyOnDialogDidComplete;
		FacebookCallbacks.fbOnDialogDidNotComplete -= emptyOnDialogDidNotComplete;
		FacebookCallbacks.fbOnDialogDidFail -= emptyOnDialogDidFail;
	}
	
	/// <summary>
	/// Each handler only logs a fixed name, and that name can differ from the event field's name;
	/// for example, fbOnDidNotLogin logs OnFacebookDidNotLogin.
	/// </summary>
	public void emptyOnFacebookInitialize()
	{
		Debug.Log("OnFacebookInitialize");
	}	
	
	public void emptyOnSessionStillValid()
	{
		Debug.Log("OnSessionStillValid");
	}
	
	public void emptyOnFacebookLogin()
	{
		Debug.Log("OnFacebookLogin");
	}
	
	public void emptyOnFacebookLogout()
	{
		Debug.Log("OnFacebookLogout");
	}
	
	public void emptyOnWallPostSucceed()
	{
		Debug.Log ("OnWallPostSucceed");
	}
	
	public void emptyOnDidNotLogin()
	{
		Debug.Log ("OnFacebookDidNotLogin");
	}
	
	public void emptyOnDialogDidComplete()
	{
		Debug.Log("OnFacebookDialogDidComplete");
	}
	
	public void emptyOnDialogDidNotComplete()
	{
		Debug.Log("OnFacebookDialogDidNotComplete");
	}
	
	public void emptyOnDialogDidFail()
	{
		Debug.Log("OnFacebookDialogDidFail");	
	}
}
#endregion
