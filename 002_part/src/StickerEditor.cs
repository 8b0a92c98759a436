/*
 * Runs the sticker-book editor: a panel that shows up to five unplaced stickers in slot objects
 * named Sticker_0 to Sticker_4, and a field where placed stickers are moved, layered, rotated,
 * scaled or erased. All state is static: stickerPool holds the unplaced stickers, listedStickers
 * those shown in slots, lastStickerIndex the pool position used to scroll or refill, and
 * selectedStickers the sticker being worked on. StickerInputManager drives editing through
 * HandleTouchProcess, UpdateLayer and RemoveFromSelection, and each deselection writes the field
 * back through GameSaveManager. Start must run before any other member is used, because it sets
 * instance and builds the lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StickerEditor : MonoBehaviour {
	
	
	/// <summary>
	/// Only index 0 is acted on; later touched stickers are added but ignored.
	/// </summary>
	public static List<GameObject>		selectedStickers = new List<GameObject>();
	public static List<GameObject>		stickerPool;
	public static List<GameObject>		listedStickers;
	
	public static StickerEditor			instance;
	private static GameObject			stickerPlacement;
	private static StickerEditorModeEnum currentMode;
	
	private static int		numberOfSaves = 0;	
	private static int		lastStickerIndex = 0;
	/// <summary>
	/// Depth used by UpdateLayer when the passed sticker sits at z &gt;= 0: the selected sticker
	/// then goes to z = -numberOfLayers. Start resets it to 0, and it grows by one for each sticker
	/// taken out of the panel.
	/// </summary>
	private static float	numberOfLayers = 1;
	private static float	zOrderResolver = 1;
	/// <summary>
	/// Cap on children under StickersOnField; a drop onto a full field snaps back.
	/// </summary>
	private static int		maxAmountOfStickers = 20;	
	
	private static List<StickerEnum> stickersInField = new List<StickerEnum>();

    public static StickerEditorModeEnum CurrentMode
    {
        get {return currentMode; }
    }
	
	public void Start()
	{
		instance = this;	
		currentMode = StickerEditorModeEnum.Move;
		numberOfLayers = 0;
		
		SetupCollectedStickers();
        OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.VisitSticker);
	}
	
	private static void SetupCollectedStickers()
	{		
		List<StickerEnum> unlockedStickers = GameSaveManager.WhatStickersAreUnlocked();
		listedStickers = new List<GameObject>();
		stickerPool = new List<GameObject>();				
		stickersInField = GameSaveManager.WhatStickersAreCurrentlyOnEditorField();
		currentMode = StickerEditorModeEnum.Move;	
		
		// Removes one copy per placed sticker so that a sticker already on the field is not also
		// offered in the panel; List.Remove takes only the first match.
		for(int i = 0; i < stickersInField.Count; i++) {
			unlockedStickers.Remove(stickersInField[i]);	
		}		
		
		for(int i = 0; i < unlockedStickers.Count; i++) 
		{
			stickerPool.Add(Instantiate(PrefabLibrary.GetStickerPrefabs((int)unlockedStickers[i])) as GameObject);
			stickerPool[i].transform.parent = GameObject.Find ("EditorPanel").transform;
			stickerPool[i].transform.localScale = GetStickerOriginalSize(stickerPool[i])/2.2f;
			stickerPool[i].active = false;
			
			// Only the first five pooled stickers get a slot and are activated; the rest stay
			// hidden until scrolling or refilling brings them in.
			if(i < 5) {
				stickerPlacement = GameObject.Find("Sticker_" + i);
				listedStickers.Add(stickerPool[i]);	
				listedStickers[i].transform.localPosition = stickerPlacement.transform.localPosition;
				listedStickers[i].active = true;
			}	
		}
		SetupStickersInField();
	}
	
	private static void SetupStickersInField()
	{
		for(int i = 0; i < stickersInField.Count; i++) 
		{		
			GameObject stickerInField 					 = Instantiate(PrefabLibrary.GetStickerPrefabs((int)stickersInField[i])) as GameObject;		
			stickerInField.transform.parent 			 = GameObject.Find ("StickersOnField").transform;
			// Entry i of the saved scale, position and rotation lists belongs to
			// stickersInField[i], in the order SaveStickersCurrentlyOnField writes them.
			stickerInField.transform.localScale 		 = new Vector3(GameSaveManager.WhatAreEditorStickersScales()[i][0], 
																	GameSaveManager.WhatAreEditorStickersScales()[i][1],
																	GameSaveManager.WhatAreEditorStickersScales()[i][2]);
			stickerInField.transform.localPosition 		 = new Vector3(GameSaveManager.WhatAreEditorStickersPositions()[i][0], 
																	GameSaveManager.WhatAreEditorStickersPositions()[i][1],
																	GameSaveManager.WhatAreEditorStickersPositions()[i][2]);
			// The four floats are raw x, y, z, w quaternion components as they were saved, not
			// Euler angles.
			stickerInField.transform.localRotation		 = new Quaternion(GameSaveManager.WhatAreEditorStickersRotations()[i][0], 
																	GameSaveManager.WhatAreEditorStickersRotations()[i][1],
																	GameSaveManager.WhatAreEditorStickersRotations()[i][2],
																	GameSaveManager.WhatAreEditorStickersRotations()[i][3]);
			stickerInField.active = true;
		}
	}
	
	public void SortStickerIndex()
	{
		// In Sorting mode only the visible slots are rebuilt; otherwise any listed sticker that
		// has left the panel is dropped from the pool and the panel closes the gap.
		if(currentMode == StickerEditorModeEnum.Sorting)
			RepopulateList();
		else
		{
			for(int i = 0; i < listedStickers.Count; i++)
			{
				if(listedStickers[i].transform.parent != this.gameObject.transform)		// if the sticker is not in the field
				{
					// Each later sticker tweens up one slot: the one at j + 1 moves to slot j's
					// position at 950 units per second.
					for(int j = i; j < listedStickers.Count; j++) // shift the list to match the transform
					{
						if(j != listedStickers.Count - 1)
						{ 
							stickerPlacement = GameObject.Find("Sticker_" + j);
							iTween.MoveTo(listedStickers[j+1], iTween.Hash("position", stickerPlacement.transform.localPosition, "speed", 950f, "easetype", iTween.EaseType.linear, "islocal", true));
						}
					}
					
					// The index of the last visible sticker is read before removal; when the
					// removed sticker sat earlier in the pool, the shift-down makes that same
					// index point at the sticker after it. Example: with the last visible sticker
					// at index 5, after removal index 5 holds what was at index 6.
					lastStickerIndex = FindStickerInList(listedStickers[listedStickers.Count-1], stickerPool);				
					stickerPool.Remove(listedStickers[i]);
					listedStickers.Remove(listedStickers[i]);
					
					// If the last visible sticker was also last in the pool, refilling wraps to
					// index 0.
					if (lastStickerIndex == stickerPool.Count) {
						lastStickerIndex = 0;	
					}
					
					// Steps past a sticker that is already on show, unless every pooled sticker is
					// listed.
					if(stickerPool.Count != listedStickers.Count && listedStickers.Contains(stickerPool[lastStickerIndex])) {
						lastStickerIndex++;	
					}
					numberOfLayers++;
				}
			}	
			
			
			// Refills only while hidden stickers remain: the newcomer appears in the freed last
			// slot at a quarter of its prefab scale and grows to panel size over 0.25 seconds.
			if(stickerPool.Count != listedStickers.Count && stickerPool.Count > listedStickers.Count)
			{
				stickerPlacement = GameObject.Find("Sticker_" + listedStickers.Count);
				listedStickers.Add(stickerPool[lastStickerIndex]);
				listedStickers[listedStickers.Count - 1].transform.parent = GameObject.Find ("EditorPanel").transform;
				listedStickers[listedStickers.Count - 1].transform.localPosition = stickerPlacement.transform.localPosition;
				listedStickers[listedStickers.Count - 1].transform.localScale = GetStickerOriginalSize(stickerPool[lastStickerIndex]) * .25f;
				listedStickers[listedStickers.Count - 1].active = true;
				iTween.ScaleTo(listedStickers[listedStickers.Count - 1], iTween.Hash("scale", GetStickerOriginalSize(stickerPool[lastStickerIndex])/2.2f, "time", .25f, "easetype", iTween.EaseType.linear));
			}
		}
		currentMode = StickerEditorModeEnum.Move;
		GameObject.Find("MoveButton").GetComponent<MoveButtonInputProcessor>().SetCurrentIcon();
	}
	
	public static int FindStickerInList(GameObject _sticker, List<GameObject> _list)
	{
		// 999 is the not-found result. Matching is by name, and clones of one prefab share a name,
		// so the first such clone wins.
		int returnValue = 999;
		
		for(int i = 0; i < _list.Count; i++)
		{
			if(_list[i].gameObject.name == _sticker.gameObject.name) 
			{
				returnValue = i;
				break;
			}
		}
		return returnValue;
	}
	
	public static void RepopulateList() // this is called to re-populate the list of items
	{
		// Keeps the current slot count and refills the slots from pool index lastStickerIndex on,
		// wrapping once to the front. Example: 7 pooled, lastStickerIndex 5, five slots gives
		// indices 5, 6, 0, 1, 2. lastStickerIndex must be below the pool count.
		int size = listedStickers.Count;	
		
		for(int i = 0; i < listedStickers.Count;i++ )
			listedStickers[i].active = false;
		
		listedStickers.Clear();	// empty list		
		
		for(int i = 0; i < size; i++) 
		{
			stickerPlacement = GameObject.Find("Sticker_" + i);	
			if(i + lastStickerIndex < stickerPool.Count) {
				listedStickers.Add(stickerPool[i + lastStickerIndex]);
			} else {
				listedStickers.Add(stickerPool[i + lastStickerIndex - stickerPool.Count]);
			}
			
			listedStickers[i].transform.localPosition = stickerPlacement.transform.localPosition; 
			listedStickers[i].active = true;
		}
	}	
	
	public static void UpdateStickerList(DirectionEnum _direction)
	{
		selectedStickers.Clear();		
		
		if(listedStickers.Count != 0f && stickerPool.Count != 0f) 
		{
			// Scrolls one step from the pool position of the first visible sticker, wrapping both
			// ways; with 6 pooled and the first visible at 0, Down gives 5. Only Sorting mode
			// redraws the panel here.
			lastStickerIndex = FindStickerInList(listedStickers[0], stickerPool);
			
			if(_direction == DirectionEnum.Down) {
				lastStickerIndex--;
				if(lastStickerIndex < 0) {
					lastStickerIndex = stickerPool.Count - 1;	
				}
			} else {
				lastStickerIndex++;
				if(lastStickerIndex > (stickerPool.Count -1)) {
					lastStickerIndex = 0;	
				}
			}
			
			if(currentMode == StickerEditorModeEnum.Sorting) {
				instance.SortStickerIndex();
			}
		}
	}
	
	/// <summary>
	/// Brings the selected sticker in front of _sticker by swapping depth: it takes zOrderResolver
	/// nearer than a negative z, otherwise the top layer, and _sticker is pushed back.
	/// </summary>
	public static void UpdateLayer(GameObject _sticker)
	{
		Vector3 newPosition = _sticker.transform.localPosition;
		
		// Example: with _sticker at z -3 and zOrderResolver 1, the selected sticker goes to -4 and
		// _sticker to -2. selectedStickers must not be empty.
		if(newPosition.z < 0)
			newPosition.z -= zOrderResolver;	
		else
			newPosition.z = -numberOfLayers;
		
		selectedStickers[0].transform.localPosition = newPosition;
		
		_sticker.transform.localPosition = new Vector3(_sticker.transform.localPosition.x, _sticker.transform.localPosition.y, _sticker.transform.localPosition.z + zOrderResolver);
	}
	
	public static void HandleTouchProcess(GameObject _sticker)
	{		
		if(!selectedStickers.Contains(_sticker))
			selectedStickers.Add(_sticker);
		
			if(selectedStickers[0].gameObject.name == _sticker.gameObject.name)
			{
				switch(currentMode) 
				{
					// The drop step: a panel sticker joins the field at z 0, doubles in size over
					// 0.5 seconds and the panel refills; on a full field it snaps back to where
					// the drag began, with a sound.
					case StickerEditorModeEnum.None:
						if(selectedStickers[0].transform.parent != GameObject.Find("StickersOnField").transform && GameObject.Find("StickersOnField").transform.childCount != maxAmountOfStickers) 
						{
							selectedStickers[0].transform.parent = GameObject.Find("StickersOnField").transform;
							selectedStickers[0].transform.localPosition = new Vector3(selectedStickers[0].transform.localPosition.x, selectedStickers[0].transform.localPosition.y, 0);
							iTween.ScaleTo(selectedStickers[0].gameObject, selectedStickers[0].transform.localScale*2f, .5f);
							instance.SortStickerIndex();
						} else if (selectedStickers[0].transform.parent != GameObject.Find("StickersOnField").transform) {
							selectedStickers[0].transform.localPosition = selectedStickers[0].GetComponent<StickerInputManager>().originalPosition;
							AudioManager.PlaySFX(AudioClipEnum.SFX_tile_donk);
						}
						currentMode = StickerEditorModeEnum.Move;
						break;
						
					case StickerEditorModeEnum.Rotate: 
					// Turns one degree about z per call, one call per touch event, so the speed
					// follows the event rate.
					selectedStickers[0].transform.Rotate(0, 0, 1);
						break;
						
					case StickerEditorModeEnum.ScaleUniform:
					// Grows one unit per call; past 200 on x or y it resets to a third of the
					// prefab scale and is deselected, which saves.
					selectedStickers[0].transform.localScale += new Vector3(1, 1, 0);
							
						if(selectedStickers[0].transform.localScale.x > 200f || selectedStickers[0].transform.localScale.y > 200f)
						{
							selectedStickers[0].transform.localScale = GetStickerOriginalSize(selectedStickers[0])/3;
							RemoveFromSelection(selectedStickers[0]);
						}
						break;
						
					case StickerEditorModeEnum.ScaleHorizontal:
					selectedStickers[0].transform.localScale += new Vector3(1, 0, 0);
						if(selectedStickers[0].transform.localScale.x > 200f)
						{
							selectedStickers[0].transform.localScale = new Vector3(20, selectedStickers[0].transform.localScale.y, 0);
							RemoveFromSelection(selectedStickers[0]);
						}
						break;
						
					case StickerEditorModeEnum.ScaleVertical:
					selectedStickers[0].transform.localScale += new Vector3(0, 1, 0);
						if(selectedStickers[0].transform.localScale.y > 200f)
						{
							selectedStickers[0].transform.localScale = new Vector3(selectedStickers[0].transform.localScale.x, 20, 0);
							RemoveFromSelection(selectedStickers[0]);
						}
						break;
				}	
			}	
	}	
	
	public static void RemoveFromSelection(GameObject _sticker)
	{
		SaveStickersCurrentlyOnField();
		selectedStickers.Clear();
	}	
	
	public static void AddBackToList(GameObject _sticker)
	{
		// The erased sticker goes to the end of the pool, upright and at panel scale under
		// EditorPanel; the panel is then rebuilt and the scroll index stepped back by one.
		stickerPool.Add(_sticker);
		
		if(listedStickers.Count < 5)
			listedStickers.Add(_sticker);
		
		_sticker.transform.localScale 		= GetStickerOriginalSize(_sticker)/2.2f;        
		_sticker.transform.localRotation 	= Quaternion.identity;
		_sticker.transform.parent 			= GameObject.Find ("EditorPanel").transform;
		_sticker.active 					= false;
		
		RepopulateList();
		UpdateStickerList(DirectionEnum.Down);
		if(numberOfLayers > 2)
			numberOfLayers--;
	}	
	
	public static Vector3 GetStickerOriginalSize(GameObject _sticker)
	{
		int stickerIndex = 0;
		Vector3 returnValue = Vector3.zero;
		
		// Instantiated objects carry the prefab name plus "(Clone)", and that is how a sticker is
		// traced to its prefab; an object that matches none gets prefab 0's scale.
		for(int i = 0; i < (int)StickerEnum.NumStickerEnums; i++)
		{
			if(_sticker.name == PrefabLibrary.GetStickerPrefabs(i).name + "(Clone)") {
				stickerIndex = i;
				break;
			}
		}
		
		returnValue = PrefabLibrary.GetStickerPrefabs(stickerIndex).transform.localScale;
		
		return returnValue;
	}
	
	public static void SetCurrentMode(StickerEditorModeEnum _mode) 
	{
		currentMode = _mode;
	}	
	
	public static void SaveStickersCurrentlyOnField()
	{
		numberOfSaves++;
		
		// Children are saved in their order under StickersOnField, which SetupStickersInField
		// reads back by index; a child whose name matches no prefab is skipped, and the four lists
		// stay aligned.
		GameObject[] objectsOnField 		= new GameObject[GameObject.Find("StickersOnField").transform.childCount];
		List<StickerEnum> value 			= new List<StickerEnum>();
		List<float[]> positionValues 		= new List<float[]>();
		List<float[]> scaleValues 			= new List<float[]>();
		List<float[]> rotationValues 		= new List<float[]>();
		
		for(int i = 0; i < objectsOnField.Length; i++)
		{
			objectsOnField[i] = GameObject.Find("StickersOnField").transform.GetChild(i).gameObject;
			
			for(int j = 0; j < (int)StickerEnum.NumStickerEnums; j++) 
			{
				if(objectsOnField[i].name == PrefabLibrary.GetStickerPrefabs(j).name + "(Clone)") 
				{
					value.Add((StickerEnum)j);	
					float[] positions = new float[] {0, 0, 0};
					float[] scales = new float[] {0, 0, 0};
					float[] rotations = new float[] {0, 0, 0, 0};
				
					positions[0] = objectsOnField[i].transform.localPosition.x;
					positions[1] = objectsOnField[i].transform.localPosition.y;
					positions[2] = objectsOnField[i].transform.localPosition.z;
					positionValues.Add(positions);
					
					scales[0] = objectsOnField[i].transform.localScale.x;
					scales[1] = objectsOnField[i].transform.localScale.y;
					scales[2] = objectsOnField[i].transform.localScale.z;
					scaleValues.Add(scales);		
					
					rotations[0] = objectsOnField[i].transform.localRotation.x;
					rotations[1] = objectsOnField[i].transform.localRotation.y;
					rotations[2] = objectsOnField[i].transform.localRotation.z;
					rotations[3] = objectsOnField[i].transform.localRotation.w;
					rotationValues.Add(rotations);	
				}
			}
		}
		
		GameSaveManager.SaveStickersCurrentlyOnEditorField(positionValues, scaleValues, rotationValues, value);
	}		
	
	public static void UpdateStickerPosition()
	{
		// The ray's origin gives the pointer's world x and y; z is kept so the layer is unchanged.
		// Pointers outside the camera's pixel rect are ignored.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Camera.main.pixelRect.Contains(Input.mousePosition)) 
		{
			selectedStickers[0].transform.position = new Vector3(ray.origin.x, ray.origin.y, selectedStickers[0].transform.position.z);
		}
	}
}
