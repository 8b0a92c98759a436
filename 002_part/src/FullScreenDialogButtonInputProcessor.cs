using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class FullScreenDialogButtonInputProcessor : MonoBehaviour
{
	public bool isYesButton;
	DialogButtonScaler btnScaler;
	public GameObject callingButton;
	
	void Start()
	{
		btnScaler = GetComponent<DialogButtonScaler>();
	}
	
	void ExecuteButtonAction()
	{
		if (btnScaler != null)
		{
			btnScaler.ZoomOut();
		}
		else if (!isYesButton)
		{
			// With no scaler the dialog, assumed to be the parent, is destroyed at once, or after
			// the switch for Yes.
			Destroy(transform.parent.gameObject);
		}
		if (isYesButton)
		{
			//make end of frame change.  See below.
			bool willChangeToFullscreen = !GameSaveManager.IsSavedWithFullScreen();
			StartCoroutine(HandleFullscreenSwitch(willChangeToFullscreen));
		}
	}
	
	IEnumerator HandleFullscreenSwitch(bool isFullscreen)
	{
		// The resolution change waits for the end of the frame, after the dialog's close has been
		// started.
		yield return new WaitForEndOfFrame();
		Screen.SetResolution(Screen.width,Screen.height, isFullscreen);
		if (btnScaler == null)
		{
			Destroy(transform.parent.gameObject);
		}
	}
}
