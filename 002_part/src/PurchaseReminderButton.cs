/*
 * A dialog button that closes its dialog by running only its ITweenBuddy components named ZoomOut.
 */
using UnityEngine;

public class PurchaseReminderButton : MonoBehaviour
{
	public bool isYes;

	void Start () {
	
	}
	
	void ExecuteButtonAction()
	{
		CloseDialog();
	}
	
	void CloseDialog()
	{
		ITweenBuddy[] tweenBuddies = GetComponents<ITweenBuddy>();
		
		foreach (ITweenBuddy tween in tweenBuddies)
		{
			if (tween.uniqueName == "ZoomOut")
			{
				tween.CallITweenFunction();
			}
		}
	}
}
