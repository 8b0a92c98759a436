/*
 * When a touch ends, spawns the ExitGameDialog prefab under GuiOverlayParent.
 */
using UnityEngine;
public class QuitButtonInputProcessor : MonoBehaviour
{
	public void OnReceivedInput(FirebrandTouch touch)
	{
		if (touch.phase == FirebrandTouchPhase.Ended)
		{
			Vector3 dialogLoc = Vector3.zero;
			// The dialog goes to the parent's origin, shifted 20 units toward negative z.
			dialogLoc.z -= 20;
			
			GameObject dialogPrefab = Resources.Load("GUI Prefabs/ExitGameDialog") as GameObject;
			GameObject instanceDialogPrefab = Instantiate(dialogPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			instanceDialogPrefab.transform.parent = GameObject.Find("GuiOverlayParent").transform;
			instanceDialogPrefab.transform.localPosition = dialogLoc;
		}
	}
}
