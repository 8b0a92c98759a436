/*
 * Routes each touch on a sticker: after a puzzle it passes the ended touch to the sticker manager,
 * and in the sticker book it turns touches into StickerEditor calls according to the editor's
 * current mode. A drag is started here and then followed in Update, which moves the selected
 * sticker every frame while the static isManipulatingSticker flag is set.
 */
using System;
using UnityEngine;

public class StickerInputManager : MonoBehaviour {
	
	public Vector3 	originalPosition	= Vector3.zero;
	/// <summary>
	/// Static, so one flag is shared by every sticker; Update clears it once the selection is
	/// empty.
	/// </summary>
	public static bool isManipulatingSticker = false;
	/// <summary>
	/// Only horizontal distance is compared with this value.
	/// </summary>
	private float	inputTolerance		= 25;
	
	public void OnReceivedInput(FirebrandTouch touch) {
		
		if(GameManager.CurrentGameScreen == GameScreenEnum.PuzzleComplete)
		{
			if(touch.phase == FirebrandTouchPhase.Ended)
			{
				GameManager.StickerManager.ProcessSticker(gameObject);
			}
		}
		
		else if(GameManager.CurrentGameScreen == GameScreenEnum.StickerBook)
		{
			switch(StickerEditor.CurrentMode)
			{
				case StickerEditorModeEnum.Move:
					// A drag starts only when nothing is selected yet.
					if(touch.phase == FirebrandTouchPhase.Began && StickerEditor.selectedStickers.Count == 0)
					{
						isManipulatingSticker = true;
						originalPosition = gameObject.transform.localPosition;				
						StickerEditor.HandleTouchProcess(gameObject);
					}	
				    else if(touch.phase == FirebrandTouchPhase.Ended && StickerEditor.selectedStickers.Contains(gameObject))
					{
						isManipulatingSticker = false;
						
						// A release at least 25 units sideways from the start, with the sticker
						// still in the panel, counts as a drop: mode None makes HandleTouchProcess
						// place it on the field. Either way the selection is then cleared, which
						// saves the field.
						if(Mathf.Abs(originalPosition.x - gameObject.transform.localPosition.x) < inputTolerance &&gameObject.transform.parent != GameObject.Find("StickersOnField").transform)	
							gameObject.transform.localPosition = originalPosition;
						else if(gameObject.transform.parent != GameObject.Find("StickersOnField").transform) 
						{
							StickerEditor.SetCurrentMode(StickerEditorModeEnum.None);
							StickerEditor.HandleTouchProcess(StickerEditor.selectedStickers[0]);
							GameObject.Find("OptionsMenu").GetComponent<OptionsButtonInputProcessor>().MoveIntoScene();
						}
						
						StickerEditor.RemoveFromSelection(StickerEditor.selectedStickers[0]);
						GameObject.Find("OptionsMenu").GetComponent<OptionsButtonInputProcessor>().MoveIntoScene();
					} 
					else if(StickerEditor.selectedStickers.Count > 0 && touch.phase == FirebrandTouchPhase.Moved && !StickerEditor.selectedStickers.Contains(gameObject) && gameObject.transform.parent != GameObject.Find("EditorPanel").transform)
					{
						// Dragging over a field sticker at or in front of the dragged one's depth
						// pulls the dragged sticker in front.
						if(gameObject.transform.localPosition.z <= StickerEditor.selectedStickers[0].transform.localPosition.z) {
							StickerEditor.UpdateLayer(gameObject);
						}
					}
					break;
				
				case StickerEditorModeEnum.Erase:
					// Erasing takes two steps: a touch begins on a field sticker to select it and
					// ends to return it to the panel and save; a touch beginning on a panel
					// sticker switches back to Move instead.
					if(touch.phase == FirebrandTouchPhase.Began && gameObject.transform.parent == GameObject.Find("StickersOnField").transform) {
						StickerEditor.HandleTouchProcess(gameObject);
					} 
					else if(touch.phase == FirebrandTouchPhase.Ended && gameObject.transform.parent == GameObject.Find("StickersOnField").transform && StickerEditor.selectedStickers.Count > 0) {
						StickerEditor.AddBackToList(StickerEditor.selectedStickers[0]);
						StickerEditor.SaveStickersCurrentlyOnField();
					} else if (gameObject.transform.parent == GameObject.Find("EditorPanel").transform && touch.phase == FirebrandTouchPhase.Began) {
						GameObject.Find("MoveButton").GetComponent<MoveButtonInputProcessor>().SetCurrentIcon();
						StickerEditor.SetCurrentMode(StickerEditorModeEnum.Move);
					}
					break;
					
				default:// includes rotation & scaling
					// Rotate and scale modes act once per Moved or Stationary event, on field
					// stickers only.
					if((touch.phase == FirebrandTouchPhase.Stationary || touch.phase == FirebrandTouchPhase.Moved) && 
						gameObject.transform.parent != GameObject.Find("EditorPanel").transform) { // exclude any sticker in the panel
							StickerEditor.HandleTouchProcess(gameObject);	
					}
					else if(gameObject.transform.parent == GameObject.Find("EditorPanel").transform && touch.phase == FirebrandTouchPhase.Began) {
						GameObject.Find("MoveButton").GetComponent<MoveButtonInputProcessor>().SetCurrentIcon();
						StickerEditor.SetCurrentMode(StickerEditorModeEnum.Move);
					}
					break;
			}
			
			// Ending or cancelling a touch on the selected sticker deselects it in every mode.
			if(touch.phase == FirebrandTouchPhase.Ended || touch.phase == FirebrandTouchPhase.Canceled)
			{
				if(StickerEditor.selectedStickers.Contains(gameObject))
				{
					StickerEditor.RemoveFromSelection(StickerEditor.selectedStickers[0]);	
					GameObject.Find("OptionsMenu").GetComponent<OptionsButtonInputProcessor>().MoveIntoScene();
				}
			}
		}
	}
	
	private void Update()
	{		
		if(isManipulatingSticker && StickerEditor.selectedStickers.Count != 0)
		{
			// mobile input 
			StickerEditor.UpdateStickerPosition();			
		} else if(isManipulatingSticker && StickerEditor.selectedStickers.Count == 0)
			isManipulatingSticker = false;
	}
}
