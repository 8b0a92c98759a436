using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools text objects per prefab name, loaded from a Resources folder.
/// </summary>
public class IncidentalTextManager
{
    //This is the GameObject that the IncidentalText objects should be parented by.
    private GameObject objectParent;

    //This is a dictionary that uses names to reference copies of the original IncidentalText objects
    private Dictionary<string,GameObject> objectBaseDictionary;

    //This is a dictionary that contains IndicentalText objects keyed by their string name.
    //The stacks of objects should always contain unused objects.  Objects should be removed before being used,
    //and should probably be returned when they are finished being used (which is mostly handled within this class).
    private Dictionary<string, Stack<GameObject>> unusedTextDictionary;

    //The z position isn't necessarily the 'depth' of the text, but reducing and increasing the z position changes which text
    //appears above or below the other text. If this value is properly set, this text should appear below the other text.
    private float zPositionModifier;
	
	//Defines the easing algorithm of the moveBy animation
	private iTween.EaseType textEaseType = iTween.Defaults.easeType;
    
    public IncidentalTextManager(GameObject _parent, string _managedPrefabsDirectory)
    {
        objectParent = _parent;

        if (objectParent == null)
        {
            Debug.LogError("IncidentalObjectManager could not find a parent for its objects in its constructor!");
        }

        //Initalize the rest of the parameters now that we know this worked out.
        Initialize(_managedPrefabsDirectory);
    }
	
	public IncidentalTextManager(GameObject _parent, string _managedPrefabsDirectory, float _positionMod)
	{
        // Added to every start z, so this manager's text layers in front of or behind other text.
        zPositionModifier = _positionMod;
        objectParent = _parent;

        if (objectParent == null)
        {
            Debug.LogError("IncidentalObjectManager could not find a parent for its objects in its constructor!");
        }

        //Initalize the rest of the parameters now that we know this worked out.
        Initialize(_managedPrefabsDirectory);	
	}
	
	public iTween.EaseType TextEaseType
	{
		set { textEaseType = value; }	
	}
	
	//This function is the basic setup function for a floating piece of text.
	public void AddIncidentalFloatingText(string _text,Vector3 _startPos,Vector3 _moveBy,float _duration,float _scale,float _delay)
	{
		// Uses the "CreditsCategoryText" prefab by default, so that prefab must exist in the
		// loaded directory.
		AddIncidentalFloatingText("CreditsCategoryText",_text,_startPos,_moveBy,_duration,_scale,_delay);
	}
	
    //This function is the basic setup function for a floating piece of text, with a variable font type.
	public void AddIncidentalFloatingText(string _fontStyle,string _text,Vector3 _startPos,Vector3 _moveBy,float _duration,float _scale,float _delay)
	{
        GameObject foundText = null;

		if (objectParent != null)
        {
            IsThereUnusedTextOfType(_fontStyle, out foundText);

            //If we didn't find any unused text of the proper type, create some.
            if (foundText == null)
            {
                // The return values are ignored. Success is judged by whether foundText is null.
                CreateTextOfType(_fontStyle, out foundText);
            }

            //Make sure that we actually got a text object before anything else.
            if (foundText)
            {
                foundText.GetComponent<TextMesh>().text = _text;

                // Transform.GetChild throws rather than returning null when there is no child, so
                // these prefabs need at least one child carrying a TextMesh.
                if (foundText.transform.GetChild(0) != null)
                {
                    foundText.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = _text;
                }

                // Multiplies the current scale. This relies on ResetText having restored the
                // default scale before reuse.
                foundText.transform.localScale *= _scale;

                _startPos.z += zPositionModifier;
                foundText.transform.localPosition = _startPos;

                foundText.renderer.enabled = true;

                if (foundText.transform.GetChild(0) != null)
                {
                    foundText.transform.GetChild(0).gameObject.GetComponent<TextMesh>().renderer.enabled = true;
                }

                // When the move finishes, the text returns itself to the pool through
                // IncidentalText.
                iTween.MoveBy(foundText,iTween.Hash("amount",_moveBy,
                                                        "delay",_delay,
                                                        "oncompletetarget",foundText,
                                                        "easetype",textEaseType,
                                                        "oncomplete","ReturnTextToManager",
                                                        "time",_duration));
            }
            else
            {
                Debug.LogError("Text of name " + _fontStyle + " was not found!");
            }
        }
	}
	
    //This function should be used whenever a level change takes place, so resources all rely on their automatic release methods when resources are no longer used.
	public void CleanUnusedObjects()
	{
		//Theoretically, unreferenced unused IncidentalText objects should be removed from memory sooner or later, so this is the only thing we'll call for now.
		unusedTextDictionary.Clear();
	}
	
    //Initalizes the dictionaries which contain the references to prefab objects and IncidentalText objects.
	private void Initialize(string _managedPrefabsDirectory)
	{
		objectBaseDictionary = new Dictionary<string, GameObject>();	
		unusedTextDictionary = new Dictionary<string, Stack<GameObject>>();	
		
		// Each prefab name becomes a key. Duplicate names throw on Add.
		UnityEngine.Object[] objectBases = Resources.LoadAll(_managedPrefabsDirectory, typeof(GameObject));
		
		foreach (UnityEngine.Object foundText in objectBases)
		{
			objectBaseDictionary.Add(foundText.name, (foundText as GameObject));
			unusedTextDictionary.Add(foundText.name, new Stack<GameObject>());				
		}
	}
	
    //Resets the IncidentalText object so that it is ready for the next use.
	private void ResetText(GameObject _textObject)
	{
		float defaultScale = _textObject.GetComponent<IncidentalText>().DefaultScale;
		
		_textObject.renderer.enabled = false;

        if (_textObject.transform.GetChild(0) != null)
        {
            _textObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().renderer.enabled = false;
        }
		
        // Restores the scale that AddIncidentalFloatingText multiplied.
        _textObject.transform.localScale = new Vector3(defaultScale, defaultScale, defaultScale);

        _textObject.renderer.material.color = _textObject.GetComponent<IncidentalText>().DefaultColor;
	}

	//This function checks to see if there are any IncidentalText objects in the dictionary's stack which are unused of this particular type.
	//Only call this when you want to use the existing text!
	private bool IsThereUnusedTextOfType(string _fontType,out GameObject _fontObj)
	{
		bool fontTypeFound = false;
		_fontObj = null;

        Stack<GameObject> unusedStack = null;

		//If it returned a key, there are unused objects in the associated stack.  Remove the top one and pass it back through the method signature.
        if (unusedTextDictionary.TryGetValue(_fontType, out unusedStack))
        {
            if (unusedStack.Count > 0)
            {
                _fontObj = unusedStack.Pop();
                fontTypeFound = true;
            }
        }

		return fontTypeFound;
	}

	//This function instantiates a copy of one of the original text objects of the passed font type.
	//Call this whenever it is time to create a new IncidentalText object.
	private bool CreateTextOfType(string _fontType, out GameObject _fontObj)
	{
		bool createSuccess = false;
		_fontObj = null;

		GameObject fontFound = null;

        if (objectBaseDictionary.TryGetValue(_fontType, out fontFound))
        {
            _fontObj = (GameObject)GameObject.Instantiate(fontFound, objectParent.transform.position, Quaternion.identity);
            // Naming the object after its type is what lets ReturnTextToUnusedStack find the right
            // stack.
            _fontObj.name = _fontType;
            _fontObj.GetComponent<IncidentalText>().OwningManager = this;
            _fontObj.GetComponent<IncidentalText>().DefaultColor = _fontObj.renderer.material.color;
            _fontObj.transform.parent = objectParent.transform;
        }

        return createSuccess;
	}

	//Takes an existing text object, resets it, and returns it to the appropriate unused stack.
	public void ReturnTextToUnusedStack(GameObject _textObject)
	{
        // reset the text object and load it back into its stack.
		ResetText(_textObject);

		Stack<GameObject> unusedStack = null;

		// Objects whose name has no stack are dropped silently and are not pooled.
		if (unusedTextDictionary.TryGetValue(_textObject.name, out unusedStack))
		{
			unusedStack.Push(_textObject);
		}
	}
}
