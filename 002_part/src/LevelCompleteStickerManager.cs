using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out six reward stickers for a level and lets the player choose two of them. Stickers the
/// player already owns are placed in the award slots automatically.
/// </summary>
public class LevelCompleteStickerManager {
	/// <summary>
	/// These lists are static, so every instance shares them, and CreateStickers clears them each
	/// time.
	/// </summary>
	private static List<GameObject> selectedStickers = new List<GameObject>();
	private static List<StickerEnum> collectedStickers = new List<StickerEnum>();
	
	private static Vector3 offset = new Vector3(-14, 15, -2);
	
	private int totalNumberOfStickersPresented = 6;
	private int numberOfStickersAllowed = 2;
	private int stickersSelected;
	private int alreadyCollected;
	
	private GameObject[] presentedStickers;
	private GameObject levelSelectBtn;
	private GameObject stickerBookBtn;
	private GameObject[] awardedLocations;
	
	private TextMesh pickTwoText;
	
	private StickerEnum[] stickersToCreate;
	
	public static List<StickerEnum> CollectedStickers {
		get {return collectedStickers;}
	}
	
	///<summary>
	///retrieves the stickers which will be presented to on stage to the player.
	///at puzzle, the player chooses which to collect from these
	///</summary>
	public void CreateStickers(int _level) {
		
		// awardedLocations holds the award slot contents, indexed by scene slot number minus one.
		presentedStickers = new GameObject[totalNumberOfStickersPresented];
		awardedLocations = new GameObject[totalNumberOfStickersPresented];
		
		selectedStickers.Clear();
		collectedStickers.Clear();
		
		//retrieve the previously collected stickers...used to determine which 
		//stickers are awarded here i.e. if a sticker has been collected before
		//it will not be awarded and thus a substitute will be given.
		collectedStickers.AddRange(GameSaveManager.WhatStickersAreUnlocked());
		
		//keeps track of the number of stickers chosen...just easier to keep 
		//track of this way and not worry about the length of the list
		stickersSelected = 0;
		alreadyCollected = 0;
		
		//collection of stickers which could possibly be presented
		stickersToCreate = (StickerEnum[])DesignConfigValues.levelConfigValuesDictionary["StickerAwarded_Level"+_level];

		// The config array needs at least six entries. Scene objects Sticker_0 through Sticker_5
		// give the starting positions.
		for(int i=0; i <totalNumberOfStickersPresented; i++) {
			//create the 6 stickers which will be presented to the player for this level
			presentedStickers[i] = GameObject.Instantiate(PrefabLibrary.GetStickerPrefabs((int)stickersToCreate[i])) as GameObject;
			presentedStickers[i].transform.parent = GameObject.Find("BadgeField").transform;
			presentedStickers[i].transform.localPosition = GameObject.Find("Sticker_"+i).transform.localPosition;
			presentedStickers[i].transform.localScale *= 0.75f;
		}

		//keep a reference to off stage items cause we're going 
		//to manipulate them for flash/dazzle when awarding stickers
		pickTwoText = GameObject.Find("PickTwo_Text").GetComponent<TextMesh>();
		levelSelectBtn = GameObject.Find("LevelSelect");
		stickerBookBtn = GameObject.Find("Stickerbook");
		// Both buttons start disabled and appear only after two stickers are picked or every
		// sticker is already owned.
		levelSelectBtn.SendMessage("EnableButton", false, SendMessageOptions.RequireReceiver);
		stickerBookBtn.SendMessage("EnableButton", false, SendMessageOptions.RequireReceiver);
		
		if(Globals.GetCurrentScreenRatio() == AspectRatioEnum.Aspect4by3){
			GameObject badgeField = GameObject.Find("BadgeField");
			badgeField.transform.localScale *= 0.85f;
			badgeField.transform.localPosition = new Vector3(20f,8f,badgeField.transform.localPosition.z);
			GameObject text = GameObject.Find("PickTwo_Text");
			text.transform.localScale = new Vector3(1.78f,1.78f,1.0f);
			
			offset = new Vector3(-14, 15, -2);
		}
		
		// Must run after the stickers exist and the offset is set, because it moves owned stickers
		// into slots.
		CheckForCollectedStickers();
	}
	
	///<summary>
	///if the player has already collected a sticker thats going to be awarded
	///automatically award it and make it unavailable to pick
	///</summary>
	private void CheckForCollectedStickers() {
		//cycle through the stickers awarded
		for(int i=0; i < totalNumberOfStickersPresented; i++) {
			
			// An owned sticker goes into the next free slot at reduced size and loses its input
			// script, so it cannot be picked.
			if(collectedStickers.Contains(stickersToCreate[i])) {
				presentedStickers[i].transform.localPosition = GameObject.Find("SelectedBadges_"+NextEmptySlot()).transform.localPosition + offset;
				presentedStickers[i].transform.localScale = presentedStickers[i].transform.localScale/2.5f;
				
				StickerInputManager inputScript = presentedStickers[i].GetComponent<StickerInputManager>();
				//deactivate the sticker so the user can no longer interact with it
				GameObject.Destroy(inputScript);
				
				//keep track of this sticker in an array and make sure thats its not null
				awardedLocations[alreadyCollected] = presentedStickers[i];
				alreadyCollected++;
			}
		}
		
		// Only the stickers not owned yet can be picked, at most two.
		numberOfStickersAllowed = Mathf.Min(2, totalNumberOfStickersPresented - alreadyCollected);
		// If all six are already owned there is nothing to pick, so the buttons appear at once.
		if(alreadyCollected == totalNumberOfStickersPresented) {
			ShowLevelSelectButton();
		}
	}
	
	public void ProcessSticker(GameObject _sticker) {
		//if its not already in the collection assign it, if it is remove it
		if(!selectedStickers.Contains(_sticker)) {
			AddToSelectedStickers(_sticker);
		}
		else {
			RemoveSelectedStickers(_sticker);
		}
	}
	
	/// <summary>
	///  for the selected sticker badge, this method adds it to the list 
	///  of selected collectedStickers to reward as well as does a check
	/// to see if the user has selected enough collectedStickers. 
	///  on complete selection it activates the menu for accepting the
	///  changes.
	/// </summary>
	/// <param name="_sticker">Selected sticker game object from the scene using unity select</param>
	private void AddToSelectedStickers(GameObject _sticker) {
		
		//makes sure that the user hasn't selected too many collectedStickers yet
		if(GameManager.CurrentGameScreen == GameScreenEnum.PuzzleComplete) {
			// Extra taps past the allowed two are ignored.
			if(selectedStickers.Count < numberOfStickersAllowed) {
				selectedStickers.Add(_sticker);
				
				//do the flash/dazzle to sticker on selection
				GameObject tempEffect = (GameObject)GameObject.Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide));
				Vector3 tempVect;
				tempVect = _sticker.transform.position;
				tempVect.z = tempVect.z - 30f;
				tempEffect.transform.position = tempVect;
				
				//find the next available slot for the sticker to go
				int next = NextEmptySlot();
				// NextEmptySlot numbers from 1, so subtracting 1 gives the array index.
				awardedLocations[next-1] = _sticker;
				
				Vector3 newStickerPos = GameObject.Find("SelectedBadges_"+next).transform.localPosition + offset;
				_sticker.transform.localPosition = newStickerPos;
				// Shrinks the sticker by 2.5; deselecting multiplies by 2.5 to undo it.
				_sticker.transform.localScale = _sticker.transform.localScale/2.5f;
				
				stickersSelected++;
				
				//if 2 stickers have been selected activate the buttons
				//for accepting the stickers
				if(stickersSelected == numberOfStickersAllowed) {
					GameObject tempEffect1 = (GameObject)GameObject.Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide));
					GameObject tempEffect2 = (GameObject)GameObject.Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide));
					tempVect = levelSelectBtn.transform.position;
					tempVect.z = tempVect.z - 30f;
					tempEffect1.transform.position = tempVect;
					tempVect = stickerBookBtn.transform.position;
					tempVect.z = tempVect.z - 30f;
					tempEffect2.transform.position = tempVect;
					
					ShowLevelSelectButton();
				}
			}
		}
	}
	
	private void RemoveSelectedStickers(GameObject _sticker) {
		selectedStickers.Remove(_sticker);
		
		//remove the sticker from the spot its occupying
		for(int i=0;i < awardedLocations.Length;i++) {
			if(awardedLocations[i] == _sticker) {
				awardedLocations[i] = null;
				break;
			}
		}
		
		// Dropping from two selections to one hides both buttons again and brings the pick-two
		// text back.
		if(selectedStickers.Count == (numberOfStickersAllowed - 1)) {
			iTween.ScaleTo(levelSelectBtn, iTween.Hash("scale", Vector3.zero, "time", .4, "easetype", iTween.EaseType.easeInBack,
							"oncompletetarget", GameObject.Find("PuzzleCompleteGUI(Clone)"), "oncomplete", "AddPickTwoText",
							"onstart", "EnableButton", "onstarttarget", levelSelectBtn, "onstartparams", false));
			
			iTween.ScaleTo(stickerBookBtn, iTween.Hash("scale", Vector3.zero, "time", .4, "easetype", iTween.EaseType.easeInBack,
							"onstart", "EnableButton", "onstartparams", false, "onstarttarget", stickerBookBtn));	
		}
		
		for(int i=0; i < totalNumberOfStickersPresented; i++) {
			
			// The sticker goes back to its original spot and size, and the selection count drops.
			if(presentedStickers[i].gameObject == _sticker.gameObject) {
				GameObject tempEffect = (GameObject)GameObject.Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide));
				Vector3 tempVect;
				tempVect = _sticker.transform.position;
				tempVect.z = tempVect.z - 30f;
				tempEffect.transform.position = tempVect;
				
				_sticker.transform.localPosition = GameObject.Find("Sticker_"+i).transform.localPosition;
				//here's the magic number again...
				//badge/2.5 = new sticker position, badge*2.5 old sticker position
				//always out of the way
				_sticker.transform.localScale = _sticker.transform.localScale*2.5f;
				
				stickersSelected--;
			}
		}
	}
	
	/// <summary>
	/// For the user confirmed collection of collectedStickers add them to what has already been collected.
	/// Akin to removing the badges from the Sticker Book and putting them in their slots.
	/// </summary>
	public bool AddStickersToCollection() {
		bool rewardIt = false;
		int temp = 0;
		
		// Only stickers the player does not own yet are saved as unlocked.
		if(stickersSelected == numberOfStickersAllowed) {
			for(int i=0; i < numberOfStickersAllowed; i++) {
				temp = StickersEnumIndex(selectedStickers[i]);
				
				if(!collectedStickers.Contains(stickersToCreate[temp])) {
					GameSaveManager.NewStickerUnlocked(stickersToCreate[temp], GamePuzzleModeEnum.Story);
				}
			}
			
			rewardIt = true;
		}
		//always allows for progression if all of the collectedStickers have already been collected
		else if(alreadyCollected == totalNumberOfStickersPresented) {
			rewardIt = true;
		}
		
		//shows the message to collect 2 collectedStickers if the user is pressing on the Level Select
		//button too soon
		if(rewardIt == false) {
			pickTwoText.gameObject.SetActiveRecursively(true);
		}
		
		// The achievement unlocks once 36 or more stickers are saved, and this is checked on every
		// call.
		if(GameSaveManager.WhatStickersAreUnlocked().Count >= (int)StickerEnum.NumStickerEnums)
		{
			OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.GotAllStickers);
		}
		
		return rewardIt;
	}
	
	private void ShowLevelSelectButton() {
		levelSelectBtn.GetComponent<ITweenBuddy>().CallITweenFunction();
		stickerBookBtn.GetComponent<ITweenBuddy>().CallITweenFunction();
	}
	
	/// <summary>
	/// If no slot is empty, the answer is 1.
	/// </summary>
	private int NextEmptySlot() {
		int slot = 0;
		
		for(int i=0; i < awardedLocations.Length; i++) {
			if(awardedLocations[i] == null) {
				slot = i;
				break;
			}
		}
		
		//slot numbers in the scene start at 1
		slot++;
		
		return slot;
	}
	
	/// <summary>
	/// Matches by object name and keeps the last match; if nothing matches, it returns 0.
	/// </summary>
	private int StickersEnumIndex(GameObject _sticker) {
		int index=0;
		
		for(int i=0; i < totalNumberOfStickersPresented; i++) {
			if(presentedStickers[i].transform.name == _sticker.transform.name) {
				index = i;
			}
		}
		
		return index;
	}
}
