/*
 * A button that spawns the DeleteSaveGameDialog prefab under GuiOverlayParent.
 */
using UnityEngine;
public class DeleteGameInputProcessor : MonoBehaviour
{
	void ExecuteButtonAction()
	{
		// The dialog goes to the parent's origin, shifted 100 units toward negative z.
		Vector3 dialogLoc = Vector3.zero;
		dialogLoc.z -= 100;
		
		GameObject dialogPrefab = Resources.Load("GUI Prefabs/DeleteSaveGameDialog") as GameObject;
		GameObject instanceDialogPrefab = Instantiate(dialogPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		instanceDialogPrefab.transform.parent = GameObject.Find("GuiOverlayParent").transform;
		instanceDialogPrefab.transform.localPosition = dialogLoc;
	}
}
