/*
 * Ties a dialog button to its owning dialog: ZoomOut runs the attached ITweenBuddy, and
 * DestroyOwningDialog removes the dialog. Without an owner, the component disables itself in
 * Start.
 */
using UnityEngine;
public class DialogButtonScaler : MonoBehaviour
{
	public GameObject OwningDialog;
	
	void Start()
	{
		if (OwningDialog == null)
		{
			Debug.Log("WTF were you thinking?  " + gameObject.name + " doesn't have an owner!");
			enabled = false;
		}
	}
	
	public void ZoomOut()
	{
		ITweenBuddy tweener = GetComponent<ITweenBuddy>();
		if (tweener != null)
		{
			tweener.CallITweenFunction();
		}
	}
	
	public void DestroyOwningDialog()
	{
		Destroy(OwningDialog);
	} 
}
