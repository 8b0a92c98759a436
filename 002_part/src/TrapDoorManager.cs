/*
 * Places the level's trap door sprites around the playfield and cycles them open and shut in a
 * configured order, keeping an open flag per door so tile moves can ask whether a border position
 * is an open trap door. All state is static and is reset by each construction from the current
 * level's config entries. After that, the static methods run from sprite animation-complete
 * callbacks. PlayTrapDoorAnimation picks a door's next clip from its CurAnimIndex and registers
 * itself as the completion delegate again until the inactive case 4, which calls FindNextTrapDoor
 * to start the next batch of doors.
 */
using UnityEngine;

public class TrapDoorManager{
	/// <summary>
	/// The anchor position and the level arrays below are read by each construction, for the
	/// level being played.
	/// </summary>
	static Vector3 trapDoorPosition;
	
	/// <summary>
	/// In each entry, x picks the grid side (0 left, 1 right, 2 bottom, 3 top, as the switch in
	/// InitTrapDoorSprites uses it) and y the place along that side; IsBorderAnOpenTrapDoor
	/// compares border positions against these same values.
	/// </summary>
	static Vector2[] trapDoors;
	/// <summary>
	/// This array and _trapDoorSprites are parallel to trapDoors and share its indexes.
	/// </summary>
	static private bool[] _doorOpen;
	static private GameObject[] _trapDoorSprites;
	static private Vector2 gridSize;
	
	/// <summary>
	/// Holds indexes into trapDoors; openDoorIndex is the position in this order of the door
	/// started most recently.
	/// </summary>
	static int[] trapDoorOpenOrder;
	static int openDoorIndex;
	
	const int PLAY_MODE = 0;
		
	/// <summary>
	/// This static initializer runs once when the class is first used, not on each construction.
	/// </summary>
	static int numberOfRandomAnimatingClouds = DesignConfigValues.numberOfRandomCloudsAnimating;
	
	/// <summary>
	/// Divided by a phase's configured time in PlayTrapDoorAnimation to get that clip's framerate.
	/// </summary>
	static float animationFPS = 5.0f;
	
	
	
	public TrapDoorManager(){
		trapDoorPosition = GameObject.Find("TrapdoorLocation").transform.localPosition;
		trapDoors = (Vector2[])DesignConfigValues.levelConfigValuesDictionary[ "TrapdoorLocations" + Puzzle.CurrentLevelAsString ];
		trapDoorOpenOrder = (int[])DesignConfigValues.levelConfigValuesDictionary[ "TrapDoorOpenOrder" + Puzzle.CurrentLevelAsString ];

		_doorOpen = new bool[trapDoors.Length];
		// Must be read before InitTrapDoorSprites, which positions the sprites from gridSize.
		gridSize = Puzzle.PlayField.GridSize;
		
		openDoorIndex = -1;//when equals -1 the next trap door search starts from the beginning of the open order
		
		
		
		_trapDoorSprites = new GameObject[_doorOpen.Length];
		// The sprites must be found and set to the inactive index before FindNextTrapDoor reads
		// them.
		InitTrapDoorSprites();
		
		FindNextTrapDoor();
		
		for(int i = 0; i<numberOfRandomAnimatingClouds; i++){
			AnimateRandomCloud();
		}
		
	}
	
	//ALL INIT
	private void InitTrapDoorSprites(){
		for(int counter = 0; counter < _trapDoorSprites.Length; counter++){
			// Each configured door needs a scene object named TrapDoor_ followed by its index.
			_trapDoorSprites[counter] = GameObject.Find("TrapDoor_" + counter);
			
			//middle = this is the offset of the first grid tile beacuse the sprites are anchored in the middle of the grid and the grid is anchored in the top left
			Vector2 middle = gridSize;
			// Example: a grid 3 tiles wide with side length 10 gives middle.x = (4 - 3) * 10 = 10.
			middle.x = (4 - gridSize.x) * Puzzle.PuzzleGridTileSideLength;
			middle.y = (4 - gridSize.y) * Puzzle.PuzzleGridTileSideLength;
			
			float trapDoorOffset = 17;
			
	 		// An x value outside 0 to 3 leaves the sprite at the position and rotation it had in
	 		// the scene.
	 		switch((int)trapDoors[counter].x){
	 			case 0://left
					_trapDoorSprites[counter].transform.localPosition = new Vector3( trapDoorPosition.x + trapDoors[counter].y * Puzzle.PuzzleGridTileSideLength + middle.x - 14.7f, trapDoorPosition.y + Puzzle.PuzzleGridTileSideLength * (gridSize.y-1) - trapDoorOffset + 3.2f, trapDoorPosition.z );
					_trapDoorSprites[counter].transform.Rotate( Vector3.forward, 270 );
					break;
	 			case 1://right
					_trapDoorSprites[counter].transform.localPosition = new Vector3( trapDoorPosition.x + trapDoors[counter].y * Puzzle.PuzzleGridTileSideLength + middle.x - 12.7f, trapDoorPosition.y - Puzzle.PuzzleGridTileSideLength + middle.y + trapDoorOffset - 5.3f, trapDoorPosition.z );
					_trapDoorSprites[counter].transform.Rotate( Vector3.forward, 90 );
					break;
					
	 			case 2://bottom
					_trapDoorSprites[counter].transform.localPosition = new Vector3( trapDoorPosition.x - Puzzle.PuzzleGridTileSideLength + middle.x - 0.3f, trapDoorPosition.y + Puzzle.PuzzleGridTileSideLength * trapDoors[counter].y + middle.y - 1.5f, trapDoorPosition.z );
					break;
	 			case 3://top
					_trapDoorSprites[counter].transform.localPosition = new Vector3( trapDoorPosition.x + Puzzle.PuzzleGridTileSideLength * (gridSize.x-1) + middle.x + 9.1f, trapDoorPosition.y + Puzzle.PuzzleGridTileSideLength * trapDoors[counter].y + middle.y - 0.2f, trapDoorPosition.z );
					_trapDoorSprites[counter].transform.Rotate( Vector3.forward, 180 );
					break;
	 		}
			
			//Set door and cloud starting animations
			PackedSprite currentSprite = ((PackedSprite)_trapDoorSprites[counter].GetComponent(typeof(PackedSprite)));
			// FindNextTrapDoor treats a value of 4 on the door at openDoorIndex as the sign that
			// the next batch may start.
			currentSprite.CurAnimIndex = 4; //inactie animation
			SetTrapdoorCloudsAnimation(counter);

		}
	}
	//ALL INIT
	
	// --- TRAP DOOR ANIMATION ---
	static bool IsDoorOpen(int trapDoorArrayIndex){
		bool isOpen = false;
		if(!_doorOpen[trapDoorArrayIndex]){
			isOpen = false;
		}else{
			isOpen = true;
		}
		return isOpen;
	}
	
	
	//called from game tile base
	public static bool IsBorderAnOpenTrapDoor(Vector2 borderPos){
		bool toReturn = false;
		
		// Outside play mode, no border ever counts as an open trap door.
		if((int)Puzzle.PuzzleMode == PLAY_MODE){
			for(int counter=0; counter<_trapDoorSprites.Length; counter++){	
			
				// Stops at the first matching open door, so only that door's clouds are pushed
				// aside.
				if(	trapDoors[counter] == borderPos && IsDoorOpen(counter)
				){//is door open
					MoveCloudsOutOfTheWay(counter);
					toReturn = true;
					break;
				}
			}
		}
		return toReturn;
	}
	
	
	static void PlayTrapDoorAnimation(SpriteBase _currentSprite){
		bool findNextDoor = false;


		//calc animation time
		float animationTime = 1.0f;
		// The case is chosen from the sprite's animation index at the time of the callback.
		switch(_currentSprite.CurAnimIndex){
			case 0: //door open
				OpenDoors(_currentSprite);
				_currentSprite.PlayAnim("DoorIsOpen");
				animationTime = (float)DesignConfigValues.levelConfigValuesDictionary[ "TrapDoorStayOpenTime" + Puzzle.CurrentLevelAsString ];
			break;
			
			case 1://door closing
				CloseDoors();
				_currentSprite.PlayAnim("DoorClose");
				animationTime = (float)DesignConfigValues.levelConfigValuesDictionary[ "TrapDoorCloseTime" + Puzzle.CurrentLevelAsString ];
			break;
			
			case 2://door closed
				_currentSprite.PlayAnim("DoorIsClose");
				animationTime = (float)DesignConfigValues.levelConfigValuesDictionary[ "TrapDoorCloseTime" + Puzzle.CurrentLevelAsString ];
			break;
			
			case 3://door closing idle
				_currentSprite.PlayAnim("DoorIdle");
				animationTime = (float)DesignConfigValues.levelConfigValuesDictionary[ "TrapDoorStayCloseTime" + Puzzle.CurrentLevelAsString ];
			break;
			
			case 4://door inactive start and end animation
				_currentSprite.PlayAnim("DoorIdle");
				findNextDoor = true;
			break;
			
			// FindNextTrapDoor sets the index to -1, so a newly started door begins here with its
			// opening clip.
			default://door open
				_currentSprite.PlayAnim("DoorOpen");
				animationTime = (float)DesignConfigValues.levelConfigValuesDictionary[ "TrapDoorOpenTime" + Puzzle.CurrentLevelAsString ];
			break;	
		}
		
		if(!findNextDoor){
			_currentSprite.SetAnimCompleteDelegate(PlayTrapDoorAnimation);
			// Example: a config time of 2.0 gives 5 / 2.0 = 2.5 frames per second, so a five-frame
			// clip lasts 2 seconds.
			_currentSprite.SetFramerate( animationFPS / animationTime);
		}else{
			// A door reaching the inactive case ends its own chain and asks for the next batch
			// instead.
			FindNextTrapDoor();
		}
	}
	
	
	static void FindNextTrapDoor(){
		bool runOnce = true;
		int trapDoorArrayIndex;
		
		// Only the door at the current place in the order is checked, so a new batch waits for
		// that door to go inactive.
		if(openDoorIndex == -1 || ((PackedSprite)_trapDoorSprites[trapDoorOpenOrder[openDoorIndex]].GetComponent(typeof(PackedSprite))).CurAnimIndex == 4){
			
			while(runOnce){
				runOnce = false;
				
				// Starts as many doors as the level's NumberOfDoorsThatCanOpenAtTheSameTime entry
				// allows, each with its own animation chain.
				for(int counter = 0; counter < (int)DesignConfigValues.levelConfigValuesDictionary[ "NumberOfDoorsThatCanOpenAtTheSameTime" + Puzzle.CurrentLevelAsString ]; counter++){
					// Wraps around the order; with three entries and openDoorIndex at 2, the next
					// door is at position 0.
					if(openDoorIndex < trapDoorOpenOrder.Length-1){
						openDoorIndex++;
					}else{//if out of the trapdoor array index then start from the start
						openDoorIndex = 0;
					}
					
					
					trapDoorArrayIndex = trapDoorOpenOrder[openDoorIndex];
					
					//Trigger trap door animation
					PackedSprite packedSprite = ((PackedSprite)_trapDoorSprites[trapDoorArrayIndex].GetComponent(typeof(PackedSprite)));
					packedSprite.CurAnimIndex = -1;
					
					PlayTrapDoorAnimation(packedSprite);
				}
			}	
			
		}
	}
	
	static void OpenDoors(SpriteBase _currentSprite){
		for(int counter = 0; counter<_trapDoorSprites.Length; counter++){	
			// The door is identified by comparing transforms, since the callback passes only the
			// sprite.
			if(_trapDoorSprites[counter].transform == _currentSprite.transform){
				_doorOpen[counter] = true;
			}
		}
	}
	static void CloseDoors(){
		// Clears every door's flag, not only the closing one, so when any door starts closing, all
		// doors stop catching tiles.
		for(int counter = 0; counter<_trapDoorSprites.Length; counter++){	
			if(_doorOpen[counter]){
				_doorOpen[counter] = false;
			}
		}
	}
	static void SetTrapdoorCloudsAnimation(int _trapDoorIndex){
	}
	
	static void AnimateRandomCloud(){
	}
	static void CloudFinishedAnimating(SpriteBase _cloud){
		AnimateRandomCloud();
	}
	
	
	//called to move definied trap door clouds out of the way
	static void MoveCloudsOutOfTheWay(int _trapDoorIndex){
		
		
		// Only direct children of the BorderCloudsPrefab object are checked.
		GameObject CloudsPrefabs = GameObject.Find("BorderCloudsPrefab");
		
		
		foreach(Transform G in CloudsPrefabs.transform){
		
			
		// A cloud is moved only if it lies within a third of a side length of the door
		// horizontally and five sixths vertically.
		if(	G.position.x < _trapDoorSprites[_trapDoorIndex].transform.position.x + Puzzle.PuzzleGridTileSideLength/3){
			if(	G.position.x > _trapDoorSprites[_trapDoorIndex].transform.position.x - Puzzle.PuzzleGridTileSideLength/3){
				if(	G.position.y > _trapDoorSprites[_trapDoorIndex].transform.position.y - Puzzle.PuzzleGridTileSideLength*5.0/6){
					if(	G.position.y < _trapDoorSprites[_trapDoorIndex].transform.position.y + Puzzle.PuzzleGridTileSideLength*5.0/6){
	
						
						Vector3 pushedPos;
						Vector3 oldPos = pushedPos = G.position;
						// Clouds move one side length away from the door, along y for every side
						// except the right one (x == 1), where they move along x.
						if(trapDoors[_trapDoorIndex].x != 1){
							if(G.position.y > _trapDoorSprites[_trapDoorIndex].transform.position.y){
								pushedPos.y += Puzzle.PuzzleGridTileSideLength;
							}else{
								pushedPos.y += -Puzzle.PuzzleGridTileSideLength;
							}
						}else{
							if(G.position.x > _trapDoorSprites[_trapDoorIndex].transform.position.x){
								pushedPos.x += Puzzle.PuzzleGridTileSideLength;
							}else{
								pushedPos.x += -Puzzle.PuzzleGridTileSideLength;
							}
								
						}				
						iTween.MoveTo(G.gameObject, iTween.Hash("position", pushedPos, "time", 0.5f));
						// The 0.5 second delay starts the return tween when the push ends, so the
						// cloud goes back to where it was.
						iTween.MoveTo(G.gameObject, iTween.Hash("position", oldPos, "time", 0.5f, "delay", 0.5f));
						
						
					}
				}
			}
		}

		}
	}
	
	
	
	
}
