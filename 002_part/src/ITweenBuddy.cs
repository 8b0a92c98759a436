#region Includes
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

/// <summary>
/// Description: Script which allows designers to shelter iTween functions from requiring
/// a programmer.
/// </summary>
[AddComponentMenu("Peltaria Custom/iTweenBuddy")]
public class ITweenBuddy : MonoBehaviour
{
	#region Types
	/// <summary>
	/// iTween functions that will at some point be supported by this script.
	/// </summary>
	public enum ITweenType
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		ScaleBy,
		None
	};
	
	/// <summary>
	/// iTween offers Speed and Time.  Time, if maintained, will
	/// maintain the length of the tween.
	/// </summary>
	public enum ITweenUpdateMethod
	{
		UseSpeed,
		UseTime
	};
	
	/// <summary>
	/// Proxy class to set up Callback functions as objects which can have parameters.
	/// </summary>
	[System.Serializable]
	public class ITweenCallbackParam
	{
		/// <summary>
		/// All parameters are parseable from a string.
		/// </summary>
		public string paramStringValue;
		
		/// <summary>
		/// List of available parameter types that this class supports.
		/// To be expanded as desired or needed.
		/// </summary>
		public enum ParamType
		{
			Type_Int,
			Type_Float,
			Type_String,
			Type_Bool,
			Type_GameObject,
			Max,
			None
		};
		
		/// <summary>
		/// The type of parameter for the Callback function to be called by iTween.
		/// </summary>
		public ParamType paramType = ParamType.None;
	};
	
	/// <summary>
	/// Types of iTween Callbacks that can be used.
	/// </summary>
	enum ITweenCallbackType
	{
		OnStart, /// Function called by iTween when the function is started.
		OnComplete /// Function called by iTween when the function is completed (i.e. when the object reaches its destination.
	}
	
	/// <summary>
	/// Points in the code this code chooses to call the function.
	/// </summary>
	public enum ITweenFuncCallLocation
	{
		OnStart, /// Call the iTween function at Unity's Start() function.
		User_Defined, /// Indicates the user chooses to fire the event using a custom command (i.e. Observer, another iTween function callback, etc.).
		Max,
		None /// Indicates the user doesn't call this at all (i.e. fires based on an iTween function call elsewhere).
	};
	#endregion
	
	/// <summary>
	/// Unique name for this iTween task.  This can be used as an observer hook.
	/// </summary>
	public string uniqueName;
	
	/// <summary>
	/// iTween tasks that don't need to specially add additional components, e.g. splines, should not be required
	/// to change the target of their tween to function.
	/// </summary>
	public GameObject userDesiredITweenTarget;
	
	/// <summary>
	/// The target defined by the person running iTweenBuddy.
	/// </summary>
	GameObject actualITweenTarget;
	
	/// <summary>
	/// The currently supported function type to invoke and use.
	/// </summary>
	public ITweenType userDesiredFunction = ITweenType.None;
	
	/// <summary>
	/// The way to find and update speed/time for the tween.
	/// </summary>
	public ITweenUpdateMethod userDesiredUpdateStyle;
	
 	/// <summary>
	/// The ease type to use for this iTween function.
	/// </summary>
	public iTween.EaseType userDesiredEaseType;
	
	/// <summary>
	/// All iTween functions supported by this script expect a Vector3[] array.  However, if they only expect one
	/// value, we'll only use the first in the array.
	/// </summary>
	public Vector3[] userDesiredTweenValues;
	
	/// <summary>
	/// Indicates whether the user wants the object to match its rotation to the path. Only active for MoveTo.
	/// </summary>
	public bool userDesiredMoveToPath;
	
	/// <summary>
	/// Depending on the updateTimeOrSpeed value, this indicates that user's desired time or speed from iTween.
	/// </summary>
	public float userDesiredSpeedOrTime;
	
	/// <summary>
	/// Optional.  The amount of time, in seconds, the user may desire a delay before the iTween task executes.
	/// </summary>
	public float userDesiredDelay;
	
	/// <summary>
	/// Optional.  The iTween OnStart function and setup for this iTween task can be supplied. Accepts string values of other callback functions.
	/// </summary>
	public string userDesiredOnStartCallback;
	
	/// <summary>
	/// Optional.  Indicates if there are parameters the user desires for the OnStart callback function.
	/// </summary>
	public ITweenCallbackParam userDesiredOnStartParam;
	
 	/// <summary>
	/// Optional.  If the userDesiredOnStartCallback doesn't exist on the gameObject (i.e. if it exists on an external object), the user needs to supply this iTween callback target, along with
	/// the style and name of the callback function, to allow iTowen to call it.
	/// </summary>
	public string userDesiredOnStartTarget;
	
	/// <summary>
	/// Optional.  The iTween OnComplete function and setup for this iTween task can be supplied. Accepts string values of other callback functions.
	/// </summary>
	public string userDesiredOnCompleteCallback;
	
	/// <summary>
	/// Optional.  Indicates if there are parameters the user desires for the OnComplete callback function.
	/// </summary>
	public ITweenCallbackParam userDesiredOnCompleteParam;
	
	/// <summary>
	/// Optional.  If the userDesiredOnCompleteCallback doesn't exist on the gameObject (i.e. if it exists on an external object), the user needs to supply this iTween callback target, along with
	/// the style and name of the callback function, to allow iTowen to call it.
	/// </summary>
	public string userDesiredOnCompleteTarget;
	
	/// <summary>
	/// Describes how the user desires to call the iTween function.
	/// </summary>
	public ITweenFuncCallLocation userDesiredITweenStart;
	
	/// <summary>
	/// Delegate matching the x function to be called.
	/// </summary>
	public delegate void ITweenFunc(GameObject _object, Hashtable _hashTable);
	
	#region LoopType
	public iTween.LoopType userDesiredLoopType;
	#endregion
	
	private ITweenFunc iTweenFuncInst;
	
	/// <summary>
	/// This hashtable will be passed to iTween
	/// </summary>
	private Hashtable iTweenHash;
	
	#region Lifecycle functions
	/// <summary>
	/// Unity-implemented life cycle function.
	/// </summary>
	void Awake()
	{
		// 1) If the user has specified a special iTween gameobject, try to find it.
		if (userDesiredITweenTarget != null)
		{
			actualITweenTarget = userDesiredITweenTarget;
		}
		else
		{
			// 2) nope.  Just use this one, friend.
			actualITweenTarget = this.gameObject;
		}
		
		// The hashtable is built once here, so later edits to the public fields take effect only
		// after calling SetupITweenInfo again.
		SetupITweenInfo();
	}
	
	/// <summary>
	/// Unity-implemented life cycle function.
	/// </summary>
	void Start()
	{
		// Automatically start the iTween if the user has desired it so.
		if (userDesiredITweenStart == ITweenFuncCallLocation.OnStart)
		{
			CallITweenFunction();
		}
	}
	#endregion
	
	#region Custom functions
	
	/// <summary>
	/// Creates the ITween hashtalbe value pairs with all the ITween-supported function parameter information,
	/// based on the user's desires.
	/// </summary>
	public void SetupITweenInfo()
	{
		// Whatever is defined in the Editor is sacred.  We need to not break
		// (Right now, yes, but we can't break in the future.  We need to feel safe.)
		if (userDesiredTweenValues.Length == 0)
		{
			Debug.Log(this.gameObject + " must supply at least one value for \"User Desired Tween Values\"");
			
			// Replaces an empty array with a single zero vector so the [0] reads below cannot go
			// out of range.
			userDesiredTweenValues = new Vector3[1];
			userDesiredTweenValues[0] = Vector3.zero;
		}
		
		string speedTimeValueString;
		
		// iTween reads either "speed" or "time" from the hash, so only one of the two keys is ever
		// added.
		speedTimeValueString = (userDesiredUpdateStyle == ITweenUpdateMethod.UseSpeed) ? "speed" : "time";
		
		iTweenHash = new Hashtable();
		
		switch (userDesiredFunction)
		{
		case ITweenType.MoveBy:
			if (userDesiredTweenValues.Length != 1)
			{
				Debug.Log("iTween.MoveBy only supports one value in userDesiredTweenValues.");
			}
			// Extra values beyond the first are ignored after the warning.
			iTweenHash.Add("amount", userDesiredTweenValues[0]);
			iTweenFuncInst = iTween.MoveBy;
			break;
		case ITweenType.MoveTo:
			// One value moves to a single position; two or more are passed as a path, and only
			// then is orienttopath used.
			if (userDesiredTweenValues.Length == 1)
			{
				iTweenHash.Add("position", userDesiredTweenValues[0]);
			}
			else
			{
				iTweenHash.Add("path", userDesiredTweenValues);
				iTweenHash.Add("orienttopath", userDesiredMoveToPath);
			}
			iTweenFuncInst = iTween.MoveTo;
			break;
		case ITweenType.ScaleBy:
			if (userDesiredTweenValues.Length != 1)
			{
				Debug.Log("iTween.ScaleBy only supports one value in userDesiredTweenValues.");
			}
			iTweenHash.Add("amount", userDesiredTweenValues[0]);
			iTweenFuncInst = iTween.ScaleBy;
			break;
		case ITweenType.ScaleTo:
			if (userDesiredTweenValues.Length != 1)
			{
				Debug.Log("iTween.ScaleTo only supports one value in userDesiredTweenValues.");
			}
			iTweenHash.Add("scale", userDesiredTweenValues[0]);
			iTweenFuncInst = iTween.ScaleTo;
			break;
		// With None or an unhandled type, iTweenFuncInst stays null, so CallITweenFunction calls
		// nothing.
		default:
			Debug.Log("ITweenBuddy has not implemented function for " + userDesiredFunction);
			break;
		}
		
		// Hashtable.Add throws on a duplicate key, so none of these keys may already be set by the
		// switch above.
		iTweenHash.Add(speedTimeValueString, userDesiredSpeedOrTime);
		iTweenHash.Add("delay", userDesiredDelay);
		iTweenHash.Add("easetype", userDesiredEaseType);
		iTweenHash.Add("looptype", userDesiredLoopType);
		
		// This is where it gets fun and complicated.
		if (string.IsNullOrEmpty(userDesiredOnStartCallback) == false)
		{
			// The callback name is added before its params and target, which
			// SetupITweenCallbackInfo appends under the matching "onstart"/"oncomplete" prefixed
			// keys.
			iTweenHash.Add("onstart", userDesiredOnStartCallback);
			SetupITweenCallbackInfo(ITweenCallbackType.OnStart);
		}
		if (string.IsNullOrEmpty(userDesiredOnCompleteCallback) == false)
		{
			iTweenHash.Add("oncomplete", userDesiredOnCompleteCallback);
			SetupITweenCallbackInfo(ITweenCallbackType.OnComplete);
		}
	}
	
	/// <summary>
	/// Depending on the type of callback, set up the iTween callback function.
	/// </summary>
	/// <param name='_type'>
	/// _type.  OnStart or OnComplete (all supported by ITweenCallbackType).
	/// </param>
	private void SetupITweenCallbackInfo(ITweenCallbackType _type)
	{
		string paramPostfix = string.Empty;
		string targetPostfix = string.Empty;
		string desiredTarget = string.Empty;
		ITweenCallbackParam desiredParam = null;
		
		switch (_type)
		{
		case ITweenCallbackType.OnComplete:
			paramPostfix = "oncompleteparams";
			targetPostfix = "oncompletetarget";
			desiredTarget = userDesiredOnCompleteTarget;
			desiredParam = userDesiredOnCompleteParam;
			break;
		case ITweenCallbackType.OnStart:
			paramPostfix = "onstartparams";
			targetPostfix = "onstarttarget";
			desiredTarget = userDesiredOnStartTarget;
			desiredParam = userDesiredOnStartParam;
			break;
		}
		
		// A param object is expected here; a null desiredParam would throw on this access.
		if (desiredParam.paramType != ITweenCallbackParam.ParamType.None)
		{
			switch (desiredParam.paramType)
			{
			case ITweenCallbackParam.ParamType.Type_Float:
				float tempFloatValue;
				// Unparseable numeric text adds no param key, so the callback runs without its
				// argument.
				if (float.TryParse(desiredParam.paramStringValue, out tempFloatValue))
				{
					iTweenHash.Add(paramPostfix, tempFloatValue);
				}
				break;
			case ITweenCallbackParam.ParamType.Type_Int:
				int tempIntValue;
				if (int.TryParse(desiredParam.paramStringValue, out tempIntValue))
				{
					iTweenHash.Add(paramPostfix, tempIntValue);
				}
				break;
			case ITweenCallbackParam.ParamType.Type_String:
				iTweenHash.Add(paramPostfix, desiredParam.paramStringValue);
				break;
			case ITweenCallbackParam.ParamType.Type_Bool:
				bool tempBoolValue;
				if (bool.TryParse(desiredParam.paramStringValue, out tempBoolValue))
				{
					iTweenHash.Add(paramPostfix, tempBoolValue);
				}
				else
				{
					Debug.Log("NOPE!!!");
				}
				break;
			case ITweenCallbackParam.ParamType.Type_GameObject:
				// GameObject.Find searches by name among active objects, so the named object must
				// exist and be active when setup runs.
				GameObject tempGO = GameObject.Find(desiredParam.paramStringValue);
				if (tempGO != null)
				{
					iTweenHash.Add(paramPostfix, tempGO);
				}
				else
				{
					Debug.LogError("ITweenBuddy could not find GameObject " + desiredParam.paramStringValue);
				}
				break;
			default:
				Debug.Log("ITweenBuddy does not currently support ParamType " + desiredParam.paramType + " from " + this.gameObject.name);
				break;
			}
		}
		
		// Only check for the target if the user desires it.
		if (string.IsNullOrEmpty(desiredTarget) == false)
		{
			GameObject callbackTarget = GameObject.Find(desiredTarget);
			if (callbackTarget != null)
			{
				iTweenHash.Add(targetPostfix, callbackTarget);
			}
			else
			{
				Debug.Log("ITweenBuddy on " + this.gameObject.name + " could not find Callback Target " + desiredTarget);	
			}
		}
	}
	
	/// <summary>
	/// Calls the iTween function.
	/// </summary>
	public void CallITweenFunction()
	{
		// With None or an unhandled type SetupITweenInfo leaves iTweenFuncInst unset, and nothing
		// is called.
		if (iTweenFuncInst != null)
		{
			iTweenFuncInst(this.actualITweenTarget, iTweenHash);
		}
	}
	
	/// <summary>
	/// Changes an ITween parameter, if possible.
	/// </summary>
	/// <returns>
	/// True if successful
	/// </returns>
	/// <param name='_paramName'>
	/// _param name. Name of the iTween parameter.
	/// </param>
	/// <param name='_newValue'>
	/// _new value. The new value we want to assign to the parameter.
	/// </param>
	/// <param name='_forceAdd'>
	/// _force add.  If set to <c>true</c>, adds the property to the ITween Hashtable even if it currently doesn't exist in the tweening information.
	/// </param>
	public bool ChangeITweenParameter(string _paramName, object _newValue, bool _forceAdd)
	{
		bool success = false;
		
		// Forced adds remove any existing key first because Hashtable.Add throws on duplicates.
		if (_forceAdd)
		{
			if (iTweenHash.ContainsKey(_paramName))
			{
				iTweenHash.Remove(_paramName);
			}
			iTweenHash.Add(_paramName, _newValue);
			success = true;
		}
		else if (iTweenHash.ContainsKey(_paramName))
		{
			// Without forcing, only keys already present are replaced; unknown keys return false
			// and change nothing.
			iTweenHash[_paramName] = _newValue;
			success = true;
		}
		
		return success;
	}
	
	/// <summary>
	/// Overload of this functions, type for this property will not be added to the hashtable if it currently doesn't exist.
	/// </summary>
	/// <see cref='ITweenBuddy.ChangeITweenParameter(string,object,bool)'/>
	public bool ChangeITweenParameter(string _paramName, object _newValue)
	{
		return this.ChangeITweenParameter(_paramName, _newValue, false);
	}
	
	/// <summary>
	/// Stops all iTween functions running on the target object.
	/// </summary>
	public void StopITweenFunctionOnObject()
	{
		// Stops every iTween on the target, not just the one started by this component.
		iTween.Stop(actualITweenTarget);
	}
	
	/// <summary>
	/// Debugging purposes only.
	/// </summary>
	public void DebugHash()
	{
		IDictionaryEnumerator hashEnumerator = iTweenHash.GetEnumerator();
		
		while (hashEnumerator.MoveNext())
		{
			Debug.Log(hashEnumerator.Key + " " + hashEnumerator.Value);
		}
	}
	
	#endregion
}
