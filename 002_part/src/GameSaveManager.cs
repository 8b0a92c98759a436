/*
 * Keeps the player's progress and settings in one static GameData object for the whole run, loads
 * it in Awake and writes it back on demand. Most public static methods read or change one field of
 * that object, and each change calls RequestSave on the scene instance. RequestSave starts a
 * single coroutine that waits for the end of the frame and then writes once, so several changes in
 * one frame cause only one write. Web players go through PlayerPrefsSerializer and a key/value
 * dictionary built by GameData, while other platforms save GameData and PuzzleData as whole
 * objects through DataSerializer. When the application pauses or quits with a puzzle in play, the
 * puzzle is saved first and then the game data with its puzzle flag set, so the next Awake also
 * loads the puzzle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;
using UnityEngine;

/// <summary>
/// Game save manager.
/// 
/// Responsibilities:	 
/// - Saving and loading game.
/// </summary>
/// 
public class GameSaveManager : MonoBehaviour
{
//  Private Data Members

    [Serializable]
    private class GameData : ISerializable
    {   
        /// <summary>
        /// Deserialization constructor used by ISerializable. Each name read here must match a name
        /// written in GetObjectData. SerializationInfo reads by name, so the two methods may list
        /// values in different orders, but a stream that lacks any of these names makes the
        /// matching Get call throw SerializationException. The field initializers for the lists run
        /// before this body, and the values read here then replace those lists.
        /// </summary>
        public GameData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("GameData constructor:  SerializationInfo is null!");
            }

            highestClassicLevel = (int)info.GetValue("highestClassicLevel", typeof(int));
            highestStoryLevel = (int)info.GetValue("highestStoryLevel", typeof(int));
            savedClassicLevel = (int)info.GetValue("savedClassicLevel", typeof(int));
            savedStoryLevel = (int)info.GetValue("savedStoryLevel", typeof(int));
            allLevelsUnlocked = info.GetBoolean("allLevelsUnlocked");
            isAudioPaused = info.GetBoolean("isAudioPaused");
            hasFirstStickerBeenGained = info.GetBoolean("hasFirstStickerBeenGained");
            shouldPlayStoryUnlockAnimation = info.GetBoolean("shouldPlayStoryUnlockAnimation");
            // The stored name uses a lower-case "play" and differs from the field name. It must
            // stay spelled exactly as in GetObjectData, or loading fails.
            shouldPlayClassicUnlockAnimation = info.GetBoolean("shouldplayClassicUnlockAnimation");
            hasStickerbookAppeared = info.GetBoolean("hasStickerbookAppeared");
            playUnlockAllLevelsAnimation = info.GetBoolean("playUnlockAllLevelsAnimation");
            doesSavePuzzleDataExist = info.GetBoolean("doesSavePuzzleDataExist");
            hasEndingBeenSeen = info.GetBoolean("hasEndingBeenSeen");
            hasEndingButtonAppeared = info.GetBoolean("hasEndingButtonAppeared");
            isSavedWithFullScreen = info.GetBoolean("isSavedWithFullScreen");
            isGameLocked = info.GetBoolean("isGameLocked");
            stickersWaitingOnLevel = info.GetInt32("stickersWaitingOnLevel");
            isFirstTimeRunning = info.GetBoolean("isFirstTimeRunning");
            
            // Arrays come back with whatever length was saved. The indexers elsewhere assume the
            // default lengths set in the parameterless constructor (10 per mode, 8 badges).
            playClassicUnlockLevelAnimation = (bool[]) info.GetValue("playClassicUnlockLevelAnimation", typeof(bool[]));
            playStoryUnlockLevelAnimation = (bool[]) info.GetValue("playStoryUnlockLevelAnimation", typeof(bool[]));
            badgesUnlocked = (bool[]) info.GetValue("badgesUnlocked", typeof(bool[]));

            highestClassicScore = (int[]) info.GetValue("highestClassicScore", typeof(int[]));
            highestStoryScore = (int[]) info.GetValue("highestStoryScore", typeof(int[]));
            classicTimes = (float[]) info.GetValue("classicTimes", typeof(float[]));
            storyTimes = (float[]) info.GetValue("storyTimes", typeof(float[]));

            // Enum lists and the lists of float arrays come back as the same generic list types
            // that GetObjectData wrote.
            collectedStickers = (List<StickerEnum>) info.GetValue("collectedStickers", typeof(List<StickerEnum>));
            stickersOnField = (List<StickerEnum>) info.GetValue("stickersOnField", typeof(List<StickerEnum>));
            matchesSeen = (List<SpecialTileDeckManager.TileFamilyEnum>) info.GetValue("matchesSeen", typeof(List<SpecialTileDeckManager.TileFamilyEnum>));

            stickersOnFieldPosition = (List<float[]>) info.GetValue("stickersOnFieldPosition", typeof(List<float []>));
            stickersOnFieldRotation = (List<float []>) info.GetValue("stickersOnFieldRotation", typeof(List<float[]>));
            stickersOnFieldScale = (List<float []>) info.GetValue("stickersOnFieldScale", typeof(List<float []>));

            emailsSent = (int) info.GetValue("emailsSent", typeof(int));
            everPostedPicFacebook = (bool) info.GetValue("everPostedPicFacebook", typeof(bool));
            gameLoseCount = (int) info.GetValue("gameLoseCount", typeof(int));
            tilesOutTrapCount = (int) info.GetValue("tilesOutTrapCount", typeof(int));
            tileMatchCount = (int) info.GetValue("tileMatchCount", typeof(int));
        }

        /// <summary>
        /// Defaults for a brand-new profile, also used by CleanGameSaveData to wipe progress.
        /// Stored levels and scores start at zero, full screen and first-run start true, and
        /// everything else starts false or empty.
        /// </summary>
        public GameData()
        {
            highestStoryLevel = 0;
            highestClassicLevel = 0;
            savedClassicLevel = 0;
            savedStoryLevel = 0;

            allLevelsUnlocked = false;
            isAudioPaused = false;
            hasFirstStickerBeenGained = false;
            hasStickerbookAppeared = false;
            shouldPlayStoryUnlockAnimation = false;
            shouldPlayClassicUnlockAnimation = false;
            doesSavePuzzleDataExist = false;
            hasEndingBeenSeen = false;
            isSavedWithFullScreen = true;
            isFirstTimeRunning = true;
            isGameLocked = false;

            stickersWaitingOnLevel = 0;

            // Badges hold 8 entries and the per-level arrays hold 10. Callers index them with a
            // 1-based level minus one, so levels 1 to 10 (badges 1 to 8) are the valid range.
            badgesUnlocked = new bool[8];
            playStoryUnlockLevelAnimation = new bool[10];
            playClassicUnlockLevelAnimation = new bool[10];
            highestClassicScore = new int[10];
            highestStoryScore = new int[10];
            // 99999 marks a level with no recorded time. NewBestTime stores a time only when it is
            // lower than the current value, so any real first finish replaces this entry.
            classicTimes = new float[]{99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f};
            storyTimes = new float[]{99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f, 99999.0f};
            
            // Field initializers have already created these lists before the constructor body
            // runs, so these calls act on empty lists.
            collectedStickers.Clear();
            stickersOnField.Clear();
            stickersOnFieldPosition.Clear();
            stickersOnFieldRotation.Clear();
            stickersOnFieldScale.Clear();
            matchesSeen.Clear();

            emailsSent = 0;
            everPostedPicFacebook = false;
            gameLoseCount = 0;
            tilesOutTrapCount = 0;
            tileMatchCount = 0;
        }
            
        /// <summary>
        /// Highest unlocked level per mode, stored 0-based. NewLevelUnlocked stores the level minus
        /// one, and WhatIsHighestLevel adds one back.
        /// </summary>
        public int highestClassicLevel;
        public int highestStoryLevel;
        public int savedClassicLevel;
        public int savedStoryLevel;

        public bool isFirstTimeRunning;
        public bool allLevelsUnlocked;
        public bool isAudioPaused;
        public bool hasFirstStickerBeenGained;
        public bool shouldPlayStoryUnlockAnimation;
        public bool shouldPlayClassicUnlockAnimation;
        public bool hasStickerbookAppeared;
        public bool playUnlockAllLevelsAnimation;
        public bool doesSavePuzzleDataExist;
        public bool hasEndingBeenSeen;
        public bool hasEndingButtonAppeared;
        public bool isSavedWithFullScreen;
        public bool isGameLocked;

        /// <summary>
        /// Holds a 1-based level number whose stickers are still to be handed out, or 0 when none
        /// are waiting.
        /// </summary>
        public int stickersWaitingOnLevel;

        /// <summary>
        /// Per-level flags for the unlock animation, indexed by level minus one.
        /// </summary>
        public bool[] playClassicUnlockLevelAnimation;
        public bool[] playStoryUnlockLevelAnimation;
        public bool[] badgesUnlocked;

        public int[] highestClassicScore;
        public int[] highestStoryScore;
        public float[] classicTimes;
        public float[] storyTimes;

        public int emailsSent;
        public bool everPostedPicFacebook;
        public int gameLoseCount;
        public int tilesOutTrapCount;
        public int tileMatchCount;

        public List<StickerEnum> collectedStickers = new List<StickerEnum>();
        public List<StickerEnum> stickersOnField = new List<StickerEnum>();
        public List<SpecialTileDeckManager.TileFamilyEnum> matchesSeen = new List<SpecialTileDeckManager.TileFamilyEnum>();

        /// <summary>
        /// Transform data for stickers placed in the editor field. Each sticker's position,
        /// rotation and scale is kept as a float array.
        /// </summary>
        public List<float []> stickersOnFieldPosition = new List<float []>();
        public List<float []> stickersOnFieldRotation = new List<float []>();
        public List<float []> stickersOnFieldScale = new List<float []>();
        
        /// <summary>
        /// Writes every field under a fixed name for binary serialization. Names, not order, tie
        /// this method to the deserialization constructor, so a renamed key must change in both
        /// places.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("No SerializationInfo found in GameData.GetObjectData!");
            }

            info.AddValue("highestClassicLevel", highestClassicLevel, typeof(int));
            info.AddValue("highestStoryLevel", highestStoryLevel, typeof(int));
            info.AddValue("savedClassicLevel", savedClassicLevel, typeof(int));
            info.AddValue("savedStoryLevel", savedStoryLevel, typeof(int));

            info.AddValue("allLevelsUnlocked", allLevelsUnlocked);
            info.AddValue("isAudioPaused", isAudioPaused);
            info.AddValue("hasFirstStickerBeenGained", hasFirstStickerBeenGained);
            info.AddValue("shouldPlayStoryUnlockAnimation", shouldPlayStoryUnlockAnimation);
            info.AddValue("shouldplayClassicUnlockAnimation", shouldPlayClassicUnlockAnimation);
            info.AddValue("hasStickerbookAppeared", hasStickerbookAppeared);
            info.AddValue("playUnlockAllLevelsAnimation", playUnlockAllLevelsAnimation);
            info.AddValue("doesSavePuzzleDataExist", doesSavePuzzleDataExist);
            info.AddValue("hasEndingBeenSeen", hasEndingBeenSeen);
            info.AddValue("hasEndingButtonAppeared", hasEndingButtonAppeared);
            info.AddValue("isSavedWithFullScreen", isSavedWithFullScreen);
            info.AddValue("isGameLocked", isGameLocked);
            info.AddValue("isFirstTimeRunning", isFirstTimeRunning);
            
            info.AddValue("playClassicUnlockLevelAnimation", playClassicUnlockLevelAnimation);
            info.AddValue("playStoryUnlockLevelAnimation", playStoryUnlockLevelAnimation);
            info.AddValue("badgesUnlocked", badgesUnlocked);

            info.AddValue("highestClassicScore", highestClassicScore);
            info.AddValue("highestStoryScore", highestStoryScore);
            info.AddValue("classicTimes", classicTimes);
            info.AddValue("storyTimes", storyTimes);

            info.AddValue("collectedStickers", collectedStickers);
            info.AddValue("stickersOnField", stickersOnField);
            info.AddValue("matchesSeen", matchesSeen);

            info.AddValue("stickersOnFieldPosition", stickersOnFieldPosition);
            info.AddValue("stickersOnFieldRotation", stickersOnFieldRotation);
            info.AddValue("stickersOnFieldScale", stickersOnFieldScale);

            info.AddValue("stickersWaitingOnLevel", stickersWaitingOnLevel);
            info.AddValue("emailsSent", emailsSent);
            info.AddValue("everPostedPicFacebook", everPostedPicFacebook);
            info.AddValue("gameLoseCount", gameLoseCount);
            info.AddValue("tilesOutTrapCount", tilesOutTrapCount);
            info.AddValue("tileMatchCount", tileMatchCount);
        }
        
		/// <summary>
		/// Builds the flat name -&gt; (type, value) map used for the web-player PlayerPrefs store.
		/// Only the keys added here go to that store. Badges, per-level unlock animations,
		/// all-levels-unlocked, ending flags, full screen, matches seen and editor stickers are not
		/// included, so after a web load they keep GameData defaults.
		/// </summary>
		public IDictionary<string, System.Collections.Generic.KeyValuePair<Type, object>> CreateGameSaveDictionary()
		{
			IDictionary<string, System.Collections.Generic.KeyValuePair<Type, object>> gameSaveDict = new Dictionary<string, System.Collections.Generic.KeyValuePair<Type, object>>();
            int collectedStickerCount = 0;
            
            gameSaveDict.Add("highestStoryLevel", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), highestStoryLevel));
            gameSaveDict.Add("highestClassicLevel", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), highestClassicLevel));
            gameSaveDict.Add("savedClassicLevel", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), savedClassicLevel));
            gameSaveDict.Add("savedStoryLevel", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), savedStoryLevel));

			gameSaveDict.Add("isAudioPaused", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), isAudioPaused));
			gameSaveDict.Add("hasFirstStickerBeenGained", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), hasFirstStickerBeenGained));
			gameSaveDict.Add("hasStickerbookAppeared", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), hasStickerbookAppeared));
			gameSaveDict.Add("shouldPlayStoryUnlockAnimation", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), shouldPlayStoryUnlockAnimation));
			gameSaveDict.Add("shouldPlayClassicUnlockAnimation", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), shouldPlayClassicUnlockAnimation));
			
			// The score and time arrays are put into the map by reference rather than copied.
			gameSaveDict.Add("highestClassicScore", new System.Collections.Generic.KeyValuePair<Type, object>(highestClassicScore.GetType(), highestClassicScore));
			gameSaveDict.Add("highestStoryScore", new System.Collections.Generic.KeyValuePair<Type, object>(highestStoryScore.GetType(), highestStoryScore));
			gameSaveDict.Add("classicTimes", new System.Collections.Generic.KeyValuePair<Type, object>(classicTimes.GetType(), classicTimes));
			gameSaveDict.Add("storyTimes", new System.Collections.Generic.KeyValuePair<Type, object>(storyTimes.GetType(), storyTimes));
			
			gameSaveDict.Add("isGameLocked", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), isGameLocked));
			gameSaveDict.Add("isFirstTimeRunning", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), isFirstTimeRunning));

            // Stickers are stored as their int enum values. For example, three collected stickers
            // give a 3-element int array and collectedStickerCount 3.
            if (collectedStickers.Count > 0)
            {
                collectedStickerCount = collectedStickers.Count;
                int[] stickerData = new int[collectedStickerCount];
                for (int index = 0; index < stickerData.Length; index++)
                {
                    stickerData[index] = (int)collectedStickers[index];
                }

                gameSaveDict.Add("collectedStickers", new System.Collections.Generic.KeyValuePair<Type, object>(stickerData.GetType(), stickerData));          
            }
            else if (PlayerPrefs.HasKey("collectedStickerCount"))
            {
                // With no stickers in memory but a count already in PlayerPrefs, an array of that
                // many -1 entries is written so the stored count and array length stay the same.
                // For example, a stored count of 4 gives {-1,-1,-1,-1}. If neither branch runs, no
                // "collectedStickers" key is added and the count written is 0.
                collectedStickerCount = PlayerPrefs.GetInt("collectedStickerCount");
                int[] stickerData = new int[collectedStickerCount];
                for (int index = 0; index < stickerData.Length; index++)
                {
                    stickerData[index] = -1;
                }

                gameSaveDict.Add("collectedStickers", new System.Collections.Generic.KeyValuePair<Type, object>(stickerData.GetType(), stickerData));          
            }				
			
			gameSaveDict.Add("collectedStickerCount", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), collectedStickerCount));
			gameSaveDict.Add("emailsSent", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), emailsSent));
			gameSaveDict.Add("everPostedPicFacebook", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(bool), everPostedPicFacebook));
			gameSaveDict.Add("gameLoseCount", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), gameLoseCount));
			gameSaveDict.Add("tilesOutTrapCount", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), tilesOutTrapCount));
			gameSaveDict.Add("tileMatchCount", new System.Collections.Generic.KeyValuePair<Type, object>(typeof(int), tileMatchCount));
			
			return gameSaveDict;
		}
		
		/// <summary>
		/// Copies values from a loaded map into this object. A missing key leaves the current field
		/// untouched, so calling this on a fresh GameData fills the gaps with defaults. A value of
		/// the wrong type makes its cast throw InvalidCastException.
		/// </summary>
		public bool CreateGameDataFromDictionary(IDictionary<string, System.Collections.Generic.KeyValuePair<Type, object>> _gameSaveDict)
		{
			bool initialized = true;
			System.Collections.Generic.KeyValuePair<Type, object> data;			
            			
			// Stickers are appended to the current list rather than replacing it, so this expects
			// an empty list as on a new GameData.
			if (_gameSaveDict.TryGetValue("collectedStickers", out data))
			{
                int[] stickerData = (int[]) data.Value;
                for (int index = 0; index < stickerData.Length; index++)
                {
                    // Entries stored as -1 by CreateGameSaveDictionary hold no sticker and are
                    // skipped.
                    if (stickerData[index] != -1)
                    {
                        collectedStickers.Add((StickerEnum)stickerData[index]);
                    }
                }
			}
            			
			if (_gameSaveDict.TryGetValue("highestStoryLevel", out data))
			{
                highestStoryLevel = (int) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("highestClassicLevel", out data))
			{
                highestClassicLevel = (int) data.Value;
			}			
			
			if (_gameSaveDict.TryGetValue("savedClassicLevel", out data))
			{
                savedClassicLevel = (int) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("savedStoryLevel", out data))
			{
                savedStoryLevel = (int) data.Value;
			}
									
			if (_gameSaveDict.TryGetValue("isAudioPaused", out data))
			{
                isAudioPaused = (bool) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("hasFirstStickerBeenGained", out data))
			{
                hasFirstStickerBeenGained = (bool) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("hasStickerbookAppeared", out data))
			{
                hasStickerbookAppeared = (bool) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("shouldPlayStoryUnlockAnimation", out data))
			{
                shouldPlayStoryUnlockAnimation = (bool) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("shouldPlayClassicUnlockAnimation", out data))
			{
                shouldPlayClassicUnlockAnimation = (bool) data.Value;
			}
									
			if (_gameSaveDict.TryGetValue("isGameLocked", out data))
			{
                isGameLocked = (bool) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("isFirstTimeRunning", out data))
			{
                isFirstTimeRunning = (bool) data.Value;
			}
			
			// Scores and times are copied element by element into the existing arrays. A stored
			// array longer than the current one (10) throws IndexOutOfRangeException, and a
			// shorter one leaves the remaining entries unchanged.
			if (_gameSaveDict.TryGetValue("highestClassicScore", out data))
			{
                int[] classicHighScores = (int[]) data.Value;
                for (int index = 0; index < classicHighScores.Length; index++)
                {
                    highestClassicScore[index] = classicHighScores[index];
                }
			}
			
			if (_gameSaveDict.TryGetValue("highestStoryScore", out data))
			{
                int[] storyHighScores = (int[]) data.Value;
                for (int index = 0; index < storyHighScores.Length; index++)
                {
                    highestStoryScore[index] = storyHighScores[index];
                }
			}
			
			if (_gameSaveDict.TryGetValue("classicTimes", out data))
			{
                float[] classicTimesTaken = (float[]) data.Value;
                for (int index = 0; index < classicTimesTaken.Length; index++)
                {
                    classicTimes[index] = classicTimesTaken[index];
                }
			}
			
			if (_gameSaveDict.TryGetValue("storyTimes", out data))
			{
                float[] storyTimesTaken = (float[]) data.Value;
                for (int index = 0; index < storyTimesTaken.Length; index++)
                {
                    storyTimes[index] = storyTimesTaken[index];
                }
			}
			
			if (_gameSaveDict.TryGetValue("emailsSent", out data))
			{
                emailsSent = (int) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("everPostedPicFacebook", out data))
			{
                everPostedPicFacebook = (bool) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("gameLoseCount", out data))
			{
                gameLoseCount = (int) data.Value;
			}

			if (_gameSaveDict.TryGetValue("tilesOutTrapCount", out data))
			{
                tilesOutTrapCount = (int) data.Value;
			}
			
			if (_gameSaveDict.TryGetValue("tileMatchCount", out data))
			{
                tileMatchCount = (int) data.Value;
			}
			
			// Nothing above sets this to false, so the method returns true on every path that does
			// not throw.
			return initialized;
        }
    }
    
    /// <summary>
    /// Snapshot of the puzzle in progress, written to its own "PuzzleData" file by SavePuzzleData
    /// and read back in Awake. It holds the level, mode, score, elapsed time and the save state of
    /// each tile.
    /// </summary>
    [Serializable]
    public class PuzzleData
    {
		private int 					levelNumber;
		private GamePuzzleModeEnum		puzzleMode;
		private int						puzzleScore;
		private float					timeElapsed;
        List<GameTileBase.GameTileSaveData> tilesOnBoard;
        
        /// <summary>
        /// Reads the level, mode, score and time from static members of Puzzle, and
        /// Puzzle.SavePuzzleTiles fills the tile list through its out parameter. The passed-in
        /// argument is not read.
        /// </summary>
        public PuzzleData(Puzzle _puzzleToSave)
        {
			levelNumber = Puzzle.CurrentLevel;
			puzzleMode = Puzzle.PuzzleMode;
			puzzleScore = Puzzle.GameScore;
			timeElapsed = Puzzle.GetPuzzleTime();
            Puzzle.SavePuzzleTiles(out tilesOnBoard);
        }
        
		// Getters
		public int				LevelNumber			{ get {return levelNumber;} }
		public GamePuzzleModeEnum	PuzzleMode			{ get {return puzzleMode;} }
		public int				Score				{ get {return puzzleScore;} }
		public float			TimeElapsed			{ get {return timeElapsed;} }	
		public List<GameTileBase.GameTileSaveData>	TilesOnBoard		{ get {return tilesOnBoard;} }
		
		
		/// <summary>
		/// Returns one grid index for each picture tile, in board order, by parsing each tile's
		/// saved name. It returns an empty list when no picture tiles exist, and throws if
		/// TilesOnBoard is null.
		/// </summary>
		public List<Vector2> GetAnyPictureTileIndices()
		{
			List<Vector2> indices = new List<Vector2>();
			
			foreach (GameTileBase.GameTileSaveData saveData in TilesOnBoard)
			{
				// If this tile is a picture tile, get its index from its name.
				if (saveData.Type == TileTypeEnum.Picture)
				{
					Vector2 index = GameTileStandard.GetProperIndexFromNameString(saveData.Name);
					indices.Add(index);
				}
			}
			
			return indices;
		}
		
		/// <summary>
		/// Logs the header values and then asks each saved tile to log itself.
		/// </summary>
		public void WriteDebug()
		{
			Debug.Log("Level: " + levelNumber);
			Debug.Log("Mode : " + puzzleMode);
			Debug.Log("Score: " + puzzleScore);
			Debug.Log("Time:  " + timeElapsed);
			foreach (GameTileBase.GameTileSaveData tileSaveData in tilesOnBoard)
			{
				tileSaveData.WriteDebug();
			}
		}
    }
    

//  Data
    // We cache Game data here, then dump it on exit.
    private static GameData savedGameData = null;
    /// <summary>
    /// Puzzle snapshot loaded in Awake or taken on pause/quit. It is null when no puzzle is saved
    /// or after ClearPuzzleData.
    /// </summary>
    private static PuzzleData savedPuzzleData = null;
    
    /// <summary>
    /// Set by every RequestSave and cleared by DoSave once the write is done. DoSave writes only
    /// while this is true.
    /// </summary>
    private static bool isSaveRequested = false;
    /// <summary>
    /// Counts requests since the last write. Only the first request starts the DoSave coroutine,
    /// and later ones in the same frame just bump the count.
    /// </summary>
    private static int savesRequested = 0;
    
    /// <summary>
    /// Cached scene component, found by name on first use.
    /// </summary>
    private static GameSaveManager instance = null;
    /// <summary>
    /// Looks up the GameObject named "GameSaveManager" on the first call and caches its component.
    /// If no object has that name, Find returns null and the GetComponent call throws.
    /// </summary>
    public static GameSaveManager GetInstance()
    {
        if (instance == null)
        {
            container = GameObject.Find("GameSaveManager");
            instance = container.GetComponent<GameSaveManager>();
        }
        return instance;
    }
    
    private static GameObject container = null;

//  Accessors
    public static bool 	DoesSavedPuzzleExist	{	get {return savedGameData.doesSavePuzzleDataExist;}	}
    
    /// <summary>
    /// Returns the cached puzzle snapshot, or null when no puzzle is saved.
    /// </summary>
    public static PuzzleData SavedPuzzleData
	{
		get
		{
			return savedPuzzleData;
		}
	}

//  Messages
    public void Awake()
    {
        // Static state outlives a single component instance, so the counter is reset here. That
        // way the first RequestSave after this Awake starts a new coroutine.
        savesRequested = 0;
        
		// Web players should use PlayerPrefs serialization.
		if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			// This is to prevent any calls to Load data before it has been loaded in the beginning.
			if (PlayerPrefs.HasKey("Game Save Data"))
			{
				// The serializer is built from the map of a fresh GameData, and the map its Load
				// call returns is copied onto that same object. Keys missing from the loaded map
				// keep their defaults.
				savedGameData = new GameData();
				PlayerPrefsSerializer serializer = new PlayerPrefsSerializer(savedGameData.CreateGameSaveDictionary());
				savedGameData.CreateGameDataFromDictionary(serializer.Load());
			}
		}
		else
		{
			// Load saved data or initialize.
        	savedGameData = (GameData) DataSerializer.Load("GameData");
			// The puzzle file is read only when the game data says one was written, so a missing
			// or stale puzzle file is not loaded.
			if (savedGameData != null && savedGameData.doesSavePuzzleDataExist)
			{
				savedPuzzleData = (PuzzleData) DataSerializer.Load("PuzzleData");
			}
		}
	
        // Covers a first run, a failed load or a web player without saved data, so every later
        // accessor can dereference savedGameData.
        if (savedGameData == null)
        {
            savedGameData = new GameData();
        }
        
        isSaveRequested = false;
    }
    
//  Public Methods
    
    // Returns 0 if not set yet.
    public static int		WhatIsHighestScore(int _level, GamePuzzleModeEnum _gameMode)
    {
        // _level is 1-based, and 0 returns 0 without touching the arrays. For example, level 3 in
        // Classic reads highestClassicScore[2]. Levels above 10 throw IndexOutOfRangeException.
        int highestScore = 0;
        
        if(_level != 0)     // Level is 1 based
        {
            _level = _level - 1;   // To get it into 0 based for array
            if(_gameMode == GamePuzzleModeEnum.Classic)
            {
                highestScore = savedGameData.highestClassicScore[_level];
            }
            else 
            {
                highestScore = savedGameData.highestStoryScore[_level];
            }
        }
        return highestScore;
    }    

    // Returns level 1 if none are beat
    public static int		WhatIsHighestLevel(GamePuzzleModeEnum _gameMode)
    {
        // The stored value is 0-based, so adding one turns it back into a level number. A fresh
        // profile stores 0 and yields level 1, and a stored 3 yields level 4.
        int bestLevel = 0;
        
        if(_gameMode == GamePuzzleModeEnum.Classic)
        {
            bestLevel = savedGameData.highestClassicLevel;
        }
        else 
        {
            bestLevel = savedGameData.highestStoryLevel;
        }
        
        bestLevel = bestLevel + 1;
        
        return bestLevel;
    }
    
    public static bool		IsFirstTimeRunningApp()
    {
        return savedGameData.isFirstTimeRunning;
    }
    
    public static List<StickerEnum> 	WhatStickersAreUnlocked()
    {
        // Returns a new list, so callers can change it without altering the saved stickers.
        List<StickerEnum> stickersUnlocked = new List<StickerEnum>();
        foreach(StickerEnum sticker in savedGameData.collectedStickers)
        {
            stickersUnlocked.Add(sticker);
        }
        return stickersUnlocked;
    }
    
    public static bool		HasFirstStickerBeenUnlocked()
    {
        return savedGameData.hasFirstStickerBeenGained;
    }
    
    public static bool		HasStickerbookButtonAppeared()
    {
        return savedGameData.hasStickerbookAppeared;
    }
    
    public static float		WhatIsTheBestTime(int _level, GamePuzzleModeEnum _gameMode)
    {
        // Returns 0 for level 0. An untouched level returns the 99999 sentinel, so callers must
        // treat that value as "no time yet". For example, level 1 in Story reads storyTimes[0].
        float bestTime = 0.0f;
        
		if(_level != 0)      // This method expects 1 based level so shift to 0 based array index
		{
	        _level = _level - 1;   // To get it into 0 based for array
	        if(_gameMode == GamePuzzleModeEnum.Classic)
	        {
	            bestTime = savedGameData.classicTimes[_level];
	        }
	        else
	        {
	            bestTime = savedGameData.storyTimes[_level];
	        }
	    }
        return bestTime;
    }
    
    public static bool		IsAudioMuted()
    {
        return savedGameData.isAudioPaused;
    }
    
    // Pass in level
    public static bool 	PlayLevelUnlockAnimation(int _level, GamePuzzleModeEnum _gameMode)
    {
        // There is no zero check here, so level 0 gives index -1 and throws. Callers must pass 1
        // to 10.
        _level = _level - 1;	// Get this from level, which starts at 1, into an array index which starts at 0
        
        bool playAnimation;
        if(_gameMode == GamePuzzleModeEnum.Classic)
        {
            playAnimation = savedGameData.playClassicUnlockLevelAnimation[_level];
        }
        else
        {
            playAnimation = savedGameData.playStoryUnlockLevelAnimation[_level];
        }
        
        return playAnimation;
    }
    
    public static int		WhatIsSavedPuzzlesLevel(GamePuzzleModeEnum _gameMode)
    {
		int	savedLevel = 0;
		
        if(_gameMode == GamePuzzleModeEnum.Classic)
        {
            savedLevel = savedGameData.savedClassicLevel;
        }
        else
        {
            savedLevel = savedGameData.savedStoryLevel;
        }
        
        return savedLevel;
    }
    
    public static bool		AreAllLevelsUnlocked(GamePuzzleModeEnum _gameMode)
    {
        // Only Story mode reads the flag, so Classic always returns false.
        bool areUnlocked = false;
        
        if(_gameMode == GamePuzzleModeEnum.Story)
        {
            areUnlocked = savedGameData.allLevelsUnlocked;
        }
       
        return areUnlocked;
    }
    
    public static bool	PlayUnlockAllLevelAnimation(GamePuzzleModeEnum _gameMode)
    {
        // Like AreAllLevelsUnlocked, only Story mode reads the flag, and Classic always returns
        // false.
        bool playUnlockAllAnimation = false;
        
        if(_gameMode == GamePuzzleModeEnum.Story)
        {
            playUnlockAllAnimation = savedGameData.playUnlockAllLevelsAnimation;
        }
        
        return playUnlockAllAnimation;
    }
    
    public static bool	IsTherePuzzleDataSaved(GamePuzzleModeEnum _gameMode)
    {
        // True only when a snapshot exists and it belongs to the asked mode. A saved Classic
        // puzzle does not count for Story.
        return (savedPuzzleData != null && savedPuzzleData.PuzzleMode == _gameMode);
    }
    
    public static bool 		IsBadgeUnlocked(int _level)
    {
        // _level is 1-based over 8 badges, so valid values are 1 to 8.
        return savedGameData.badgesUnlocked[_level - 1];
    }
    
    public static bool		HasEndingBeenSeen()
    {
        return savedGameData.hasEndingBeenSeen;
    }
    
    public static List<StickerEnum>	WhatStickersAreCurrentlyOnEditorField()
    {
        // These editor-field getters return the stored lists themselves, not copies. Changes made
        // through them alter the saved data without requesting a save.
        return savedGameData.stickersOnField;
    }
    
    public static List<float[]>	WhatAreEditorStickersPositions()
    {
        return savedGameData.stickersOnFieldPosition;
    }
    
    public static List<float []>	WhatAreEditorStickersScales()
    {
        return savedGameData.stickersOnFieldScale;
    }
        public static List<float []>	WhatAreEditorStickersRotations()
    {
        return savedGameData.stickersOnFieldRotation;
    }
    
    public static bool IsSavedWithFullScreen()
    {
        return savedGameData.isSavedWithFullScreen;
    }
    
    public static bool IsGameLocked()
    {
        return savedGameData.isGameLocked;
    }
    
    public static int	GetEmailsSentCount()
    {
        return savedGameData.emailsSent;
    }
    
    public static bool	HasUserEverPostedPicToFacebook()
    {
        return savedGameData.everPostedPicFacebook;
    }

    public static int	GetGameLoseCount()
    {
        return savedGameData.gameLoseCount;
    }
    
    public static int	GetTileOutTrapCount()
    {
        return savedGameData.tilesOutTrapCount;
    }
    
    public static int	GetTileMatchCount()
    {
        return savedGameData.tileMatchCount;
    }
    
//  Public Static Interface
    public static void NewStickerUnlocked(StickerEnum _sticker, GamePuzzleModeEnum _gameMode)
    {
        // Adds the sticker even if it is already in the list, so duplicates are kept. The mode
        // argument is not used.
        savedGameData.collectedStickers.Add(_sticker);
        savedGameData.hasFirstStickerBeenGained = true;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetFirstTimeRunning(bool _ran)
    {
        if(_ran)
        {
            // Both branches store the argument as given, and a save is then requested either way.
            savedGameData.isFirstTimeRunning = _ran;
        }
        else
        {
            savedGameData.isFirstTimeRunning = _ran;
        }
            
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void StickerbookEnabled()
    {
        savedGameData.hasStickerbookAppeared = true;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void CleanGameSaveData()
    {
        // Make sure we store what the current state of Locked is, 
        // we don't want to erase that now.
        bool isGameLocked = savedGameData.isGameLocked;
        // The lock state and full-screen choice are kept across the wipe, while every other field
        // returns to the GameData defaults.
        bool isSavedWithFullScreen = savedGameData.isSavedWithFullScreen;
        
        savedGameData = new GameData();
        
        // Tell UI to update
        GameObject gui = GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiParentObject);
        // The broadcast runs before the two kept values are restored. Receivers that query
        // IsGameLocked or IsSavedWithFullScreen during it see the fresh defaults (false and true).
        gui.BroadcastMessage("OnGameDataCleared", SendMessageOptions.DontRequireReceiver);
        // Matches the fresh isAudioPaused value of false, so the audio system and saved data agree
        // after the wipe.
        AudioManager.Muted = false;
        
        savedGameData.isGameLocked = isGameLocked;
        savedGameData.isSavedWithFullScreen = isSavedWithFullScreen;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void EndingSeen()
    {
        savedGameData.hasEndingBeenSeen = true;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void NewLevelUnlocked(int _level, GamePuzzleModeEnum _gameMode)
    {
        // For example, unlocking level 4 stores 3. The stored value only grows, and the unlock
        // animation flag is raised only when it does. On a fresh profile, unlocking level 1 stores
        // 0, which is not greater than 0, so no animation flag is set.
        _level = _level - 1;  // Incoming level is 1 based, we want to store 0 based, cause array.
        if(_gameMode == GamePuzzleModeEnum.Classic)
        {
            if(savedGameData.highestClassicLevel < _level)
            {
                savedGameData.highestClassicLevel = _level;
                savedGameData.shouldPlayClassicUnlockAnimation = true;
            }
        }
        else if(_gameMode == GamePuzzleModeEnum.Story)
        {
            if(savedGameData.highestStoryLevel < _level)
            {
                savedGameData.highestStoryLevel = _level;
                savedGameData.shouldPlayStoryUnlockAnimation = true;
            }
        }
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetAllLevelsUnlocked(GamePuzzleModeEnum _gameMode)
    {
        // The mode argument is ignored. This method also marks the ending as seen and queues the
        // all-levels animation that SetPlayedAllLevelsUnlockedAnimation later clears.
        savedGameData.allLevelsUnlocked = true;
        savedGameData.playUnlockAllLevelsAnimation = true;
        savedGameData.hasEndingBeenSeen = true;
        
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void NewHighScore(int _level, int _highScore, GamePuzzleModeEnum _gameMode)
    {
        // Level 0 is ignored and no save is requested. Otherwise the score replaces the stored one
        // only when strictly higher, and a save is requested whether or not it changed.
        if(_level != 0)
        {
            _level = _level - 1;
            if(_gameMode == GamePuzzleModeEnum.Story)
            {
                if(savedGameData.highestStoryScore[_level] < _highScore)
                {
                    savedGameData.highestStoryScore[_level] = _highScore;
                }
            }
            else if(_gameMode == GamePuzzleModeEnum.Classic)
            {
                if(savedGameData.highestClassicScore[_level] < _highScore)
                {
                    savedGameData.highestClassicScore[_level] = _highScore;
                }
            }
            GameSaveManager.GetInstance().RequestSave();
        }
        
    }
    
    public static bool ShouldPlayUnlockAnimation(GamePuzzleModeEnum _gameMode)
    {
        if(_gameMode == GamePuzzleModeEnum.Story)
        {
            return savedGameData.shouldPlayStoryUnlockAnimation;
        }
        else
        {
            return savedGameData.shouldPlayClassicUnlockAnimation;
        }
    }
    
    public static void HasPlayedUnlockAnimation(GamePuzzleModeEnum _gameMode)
    {
        // Clears the flag set by NewLevelUnlocked for the given mode. Any mode other than Story
        // clears the Classic flag.
        if(_gameMode == GamePuzzleModeEnum.Story)
        {
            savedGameData.shouldPlayStoryUnlockAnimation = false;
        }
        else
        {
            savedGameData.shouldPlayClassicUnlockAnimation = false;
        }
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static bool HasEndingButtonAppeared()
    {
        return savedGameData.hasEndingButtonAppeared;
    }
    
    public static void EndingButtonAppeared()
    {
        savedGameData.hasEndingButtonAppeared = true;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static bool HasMatchBeenSeen(SpecialTileDeckManager.TileFamilyEnum _family)
    {
        return savedGameData.matchesSeen.Contains(_family);
    }
    
    public static void MatchSeen(SpecialTileDeckManager.TileFamilyEnum _family)
    {
        // Adds the family even if it is already present. HasMatchBeenSeen only tests membership,
        // so duplicates do not change its answer.
        savedGameData.matchesSeen.Add(_family);
        GameSaveManager.GetInstance().RequestSave();
    }
 
    public static void NewBestTime(int _level, float _time, GamePuzzleModeEnum _gameMode)
    {
        // Level 0 is ignored. A time replaces the stored one only when strictly lower. For
        // example, 42.5 against the default 99999 is stored, while a later 50.0 is not.
        if(_level != 0)
        {
            _level = _level - 1;	// Shift 1 based level into 0 based array index
            
            if(_gameMode == GamePuzzleModeEnum.Story)
            {
                if(savedGameData.storyTimes[_level] > _time)
                {
                    savedGameData.storyTimes[_level] = _time;
                }
            }
            else if(_gameMode == GamePuzzleModeEnum.Classic)
            {
                if(savedGameData.classicTimes[_level] > _time)
                {
                    savedGameData.classicTimes[_level] = _time;
                }
            }
            GameSaveManager.GetInstance().RequestSave();
        }
    }
    
    public static void ChangeAudioSetting()
    {
        // Copies the current mute state from AudioManager rather than toggling the stored value.
        savedGameData.isAudioPaused = AudioManager.Muted;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetPlayedAllLevelsUnlockedAnimation(GamePuzzleModeEnum _gameMode)
    {
        // The mode argument is not used, and the single flag is cleared for every mode.
        savedGameData.playUnlockAllLevelsAnimation = false;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void NewBadgeUnlocked(int _level)
    {
        // _level is 1-based, so valid values are 1 to 8.
        savedGameData.badgesUnlocked[_level - 1] = true;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetFullScreen(bool _isFullScreen)
    {
        savedGameData.isSavedWithFullScreen = _isFullScreen;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void UnlockFullGame()
    {
        savedGameData.isGameLocked = false;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetStickersWaitingOnLevel(int _level)
    {
        // Records the level only if its badge is not yet unlocked. For example, level 5 with
        // badgesUnlocked[4] false stores 5, and with it true stores 0.
        savedGameData.stickersWaitingOnLevel = (savedGameData.badgesUnlocked[_level - 1]) ? 0 : _level;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetStickersWaitingOnLevel()
    {
        // The parameterless overload clears the waiting level.
        savedGameData.stickersWaitingOnLevel = 0;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static int DoWeHaveStickersWaiting()
    {
        // Returns the 1-based level whose stickers are waiting, or 0 when none are waiting.
        return savedGameData.stickersWaitingOnLevel;
    }
    
    public static void SaveStickersCurrentlyOnEditorField(List<float[]> _stickerPositions, List<float []> _stickerScales, List<float []> _stickerRotations, List<StickerEnum> _stickerEnums)
    {
        // The caller's lists are stored by reference, so later changes the caller makes to them
        // appear in the saved data.
        savedGameData.stickersOnField = _stickerEnums;
        savedGameData.stickersOnFieldPosition = _stickerPositions;
        savedGameData.stickersOnFieldScale = _stickerScales;
        savedGameData.stickersOnFieldRotation = _stickerRotations;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void IncrementEmailsSent()
    {
        savedGameData.emailsSent++;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void SetUserHasPostedPicToFacebook()
    {
        savedGameData.everPostedPicFacebook = true;
        GameSaveManager.GetInstance().RequestSave();
    }

    public static void IncrementGameLoseCount()
    {
        savedGameData.gameLoseCount++;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void IncrementTilesOutTrapCount()
    {
        savedGameData.tilesOutTrapCount++;
        GameSaveManager.GetInstance().RequestSave();
    }
    
    public static void IncrementTileMatchCount()
    {
        savedGameData.tileMatchCount++;
        GameSaveManager.GetInstance().RequestSave();
    }

    /// <summary>
    /// Pause and quit both go through the same save path. The current game mode is passed along but
    /// not used.
    /// </summary>
    void OnApplicationPause()
    {
		OnApplicationLoseFocus( GameManager.CurrentGameMode );
    }

    void OnApplicationQuit()
    {
		OnApplicationLoseFocus( GameManager.CurrentGameMode );
    }

    private void OnApplicationLoseFocus(GamePuzzleModeEnum _gameMode)
    {
        // Nothing is written unless a puzzle is in play. The puzzle is saved first because
        // SavePuzzleData updates the saved level fields that SaveGameData then writes.
        if (GameManager.CurPuzzle != null)
        {
            SavePuzzleData();
            SaveGameData(true);
        }
    }
    
//  Private Methods
    private static void SaveGameData()
    {
		// Web players should use PlayerPrefs serialization.
     	if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			// Web players rebuild the whole key/value map and hand it to PlayerPrefsSerializer.
			// The puzzle flag is not part of that map.
			PlayerPrefsSerializer serializer = new PlayerPrefsSerializer(savedGameData.CreateGameSaveDictionary());
			if (serializer != null)
			{
				serializer.Save();
			}
		}
		// Use binary serializer with file IO.
		else
		{
			// Routine saves clear the puzzle flag, so after the next start only a save from pause
			// or quit leaves a puzzle to reload.
			savedGameData.doesSavePuzzleDataExist = false;
			DataSerializer.Save(savedGameData, "GameData");
		}
    }
     
    private static void SaveGameData(bool _savePuzzleData)
    {
		// Web players should use PlayerPrefs serialization.
     	if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			PlayerPrefsSerializer serializer = new PlayerPrefsSerializer(savedGameData.CreateGameSaveDictionary());
			if (serializer != null)
			{
				serializer.Save();
			}
		}
		// Use binary serializer with file IO.
		else
		{
			// Same as the parameterless overload except that the puzzle flag is set from the
			// argument. Pause and quit pass true.
			savedGameData.doesSavePuzzleDataExist = _savePuzzleData;
			DataSerializer.Save(savedGameData, "GameData");
		}
    }
    
    /// <summary>
    /// Coalesces saves. Only the request that brings the counter to 1 starts DoSave, and the rest
    /// are covered by the write that coroutine makes.
    /// </summary>
    private void RequestSave()
    {
        isSaveRequested = true;
        savesRequested++;
        
        if(savesRequested == 1)
        {
            StartCoroutine(DoSave());
        }        
    }
    
    public IEnumerator DoSave()
    {    
        // Waiting for the end of the frame lets every change made during this frame land in one
        // write.
        yield return new WaitForEndOfFrame();
        
        if(isSaveRequested)
        {    
            SaveGameData();
            isSaveRequested = false;
            // Resetting the counter lets the next RequestSave start a new coroutine.
            savesRequested = 0;
        }    
    }
	
    private static void SavePuzzleData()
    {
        // Web players keep their progress in PlayerPrefs and have no puzzle file.
        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            // Web players keep their progress in PlayerPrefs and have no puzzle file.
            return;
        }
        // The snapshot's level is copied into the game data for its mode before the puzzle file is
        // written.
        savedPuzzleData = new PuzzleData(GameManager.CurPuzzle);
        if (savedPuzzleData.PuzzleMode == GamePuzzleModeEnum.Classic)
        {
            savedGameData.savedClassicLevel = savedPuzzleData.LevelNumber;
        }
        else
        {
            savedGameData.savedStoryLevel = savedPuzzleData.LevelNumber;
        }
        DataSerializer.Save(savedPuzzleData, "PuzzleData");
    }
    
    public static void ClearPuzzleData()
    {
        // Raises the save flag without starting a coroutine, so the write happens only when a
        // DoSave that is pending or started later runs.
        savedPuzzleData = null;
        isSaveRequested = true;        
    }
    
    public void OnUpdateFullscreen()
    {
        // Stores Unity's current full-screen state and requests a save.
        SetFullScreen(Screen.fullScreen);
    }
    
}	// GameSaveManager
