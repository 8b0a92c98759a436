using UnityEngine;

//WARNING: This should really only be used by the credits scene unless it is completely overhauled.
public class IncidentalText : MonoBehaviour
{
    //This is the manager that the IncidentalText belongs to.
    private IncidentalTextManager owningManager;

    //This is the scale of this IncidentalText by default.
    private float defaultScale;

    //This is the color of this IncidentalText by default.
    private Color defaultColor;

    //This is a bool that is used to determine if this text will be destroyed when removed.
    private bool destroyWhenDone;

	public float DefaultScale 
	{
		get { return defaultScale; }
	}
	 
	public Color DefaultColor 
	{
		get { return defaultColor; }
		set{ defaultColor = value; }
	}
	
	public bool DestroyWhenDone
	{
		get { return destroyWhenDone; }
		set{ destroyWhenDone = value; }
	}
	
	public IncidentalTextManager OwningManager
	{
		set { owningManager = value; }	
	}
	
    /// <summary>
    /// These defaults apply before the manager overwrites DefaultColor after instantiation.
    /// </summary>
    private void Awake()
    {
        defaultScale = 1.0f;
        defaultColor = Color.white;
        destroyWhenDone = false;
    }
	
	public void ReturnTextToManager()
	{	
		// Called by iTween's oncomplete. OwningManager must be set first, which CreateTextOfType
		// does.
		owningManager.ReturnTextToUnusedStack(this.gameObject);	
	}
}
