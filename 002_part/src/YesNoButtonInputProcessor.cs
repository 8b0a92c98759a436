/*
 * Yes clears save data through GameSaveManager and then, like No, zooms out through the attached
 * ITweenBuddy. DestroyOwningDialog removes the owning dialog, and without an owner the component
 * disables itself in Start.
 */
using UnityEngine;
public class YesNoButtonInputProcessor : MonoBehaviour
{
	public bool isYesButton;
	public GameObject OwningDialog;
	
	void Start()
	{
		if (OwningDialog == null)
		{
			Debug.Log("WTF were you thinking?  " + gameObject.name + " doesn't have an owner!");
			enabled = false;
		}
	}
	
	public void ExecuteButtonAction()
	{
		if (isYesButton)
		{
			GameSaveManager.CleanGameSaveData();
			OnCleanGameSaveData();
		}
		ZoomOut();
	}
	
	void ZoomOut()
	{
		ITweenBuddy tweener = GetComponent<ITweenBuddy>();
		if (tweener != null)
		{
			tweener.CallITweenFunction();
		}
	}
	
	void OnCleanGameSaveData()
	{
	}
	
	public void DestroyOwningDialog()
	{
		Destroy(OwningDialog);
	} 
}
