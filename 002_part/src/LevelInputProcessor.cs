/*
 * Drives one level icon on the level-select screen, and Start does nothing on any other screen.
 * From saved story progress, Start decides whether the icon gets a padlock, whether that padlock
 * still owes its unlock animation, and whether the level image is shown. OnLoadEffectComplete
 * plays the owed unlock after the load effect. A finished touch either resumes this level's saved
 * puzzle or toggles the information panel.
 */
using UnityEngine;

public class LevelInputProcessor : MonoBehaviour
{

    public delegate void DeferredAction();
    public event DeferredAction LockFallCompleted;
    
    public int LevelNumber;
    /// <summary>
    /// Set in Start only for the newest unlocked level whose unlock animation is still owed.
    /// </summary>
    bool unlockMe = false;
    
    GameObject lockObj = null;
    GameObject animLock = null;

    GameObject LevelSelectBackground;

    void Start()
    {
        if (GameManager.CurrentGameScreen == Globals.GetProperLevelSelectScreen())
        {
            LevelSelectBackground = GameObject.Find("LevelSelectBackground");
            
            int MaxStoryModeLevelUnlocked = GameSaveManager.WhatIsHighestLevel(GamePuzzleModeEnum.Story);
            
            unlockMe = false;
            
            // Levels 2 through 8 that are at or beyond the highest unlocked story level get a
            // padlock, unless the unlock-all animation is due. For example, if the highest level
            // is 4, levels 4 to 8 are locked, while level 1 and levels 9 and above never get one
            // here.
            if (MaxStoryModeLevelUnlocked <= LevelNumber && LevelNumber < 9 && LevelNumber != 1 && !GameSaveManager.PlayUnlockAllLevelAnimation(GamePuzzleModeEnum.Story))
            {
                lockObj = (GameObject)GameObject.Instantiate(GameObject.Find("LockPrefab"));
                lockObj.transform.parent = gameObject.transform;
                lockObj.transform.localScale = gameObject.transform.localScale;
                lockObj.transform.localPosition = new Vector3(0f, 0f, -5.0f);
                
                animLock = (GameObject)GameObject.Instantiate(GameObject.Find("AnimatedPadlockPrefab"));
                animLock.transform.parent = lockObj.transform;
                animLock.transform.localPosition = new Vector3(0f, -.2f, -5.0f);

                // Only the newest unlocked level can lose its lock here. If its unlock animation
                // is still owed, the first child is hidden at zero scale and the animation is
                // queued. Otherwise the lock and its child padlock are destroyed at once.
                if (MaxStoryModeLevelUnlocked == LevelNumber && GameSaveManager.ShouldPlayUnlockAnimation(GamePuzzleModeEnum.Story) && LevelNumber != 1 && LevelNumber < 9)
                {
                    unlockMe = true;
                    transform.GetChild(0).transform.localScale = Vector3.zero;
                }
                else if (MaxStoryModeLevelUnlocked == LevelNumber && !GameSaveManager.ShouldPlayUnlockAnimation(GamePuzzleModeEnum.Story) && LevelNumber != 1 && LevelNumber < 9)
                {
                    Destroy(lockObj);
                }
            }
            
            // When the unlock-all animation is due, levels 9 and above start with their first
            // child at zero scale.
            if (GameSaveManager.PlayUnlockAllLevelAnimation(GamePuzzleModeEnum.Story) && LevelNumber > 8)
            {
                transform.GetChild(0).transform.localScale = Vector3.zero;
            }

            // Levels up to the highest unlocked one load their image, and later levels have their
            // first child deactivated.
            if (MaxStoryModeLevelUnlocked >= LevelNumber)
            {
                gameObject.GetComponentInChildren<LevelIconLoader>().SetupIcon(LevelNumber);
            }
            else
            {
                transform.GetChild(0).gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void OnReceivedInput(FirebrandTouch touch)
    {
        if (touch.phase == FirebrandTouchPhase.Ended)
        {
            LevelSelectBackground.GetComponent<LevelSelectInformation>().SetSelectedLevel(LevelNumber);

            // A saved story puzzle for exactly this level is resumed straight on the Puzzle
            // screen, which is passed the level, the saved-data flag and the story mode.
            if (GameSaveManager.IsTherePuzzleDataSaved(GamePuzzleModeEnum.Story) && GameSaveManager.WhatIsSavedPuzzlesLevel(GamePuzzleModeEnum.Story) == LevelNumber)
            {
                GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false,
                                                new object[3] { LevelNumber, GameSaveManager.IsTherePuzzleDataSaved(GamePuzzleModeEnum.Story), GamePuzzleModeEnum.Story });
            }
            else
            {
                GameObject.Find("SolutionImage").GetComponent<GetSolutionImage>().UpdateSolutionMaterial(LevelNumber);

                if (LevelSelectBackground.GetComponent<LevelSelectInformation>().PanelIsOpen == false )
                {
                    LevelSelectBackground.GetComponent<LevelSelectInformation>().OpenPanel();

                    // Opening the panel for levels 1 to 6 unlocks the matching reach-level
                    // achievement, and other levels unlock nothing.
                    switch (LevelNumber)
                    {
                        case 1:
                            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.ReachLevel1);
                            break;
                        case 2:
                            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.ReachLevel2);
                            break;
                        case 3:
                            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.ReachLevel3);
                            break;
                        case 4:
                            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.ReachLevel4);
                            break;
                        case 5:
                            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.ReachLevel5);
                            break;
                        case 6:
                            OpenFeintGameLogicManager.UnlockAchievement(OpenFeintAchievementEnum.ReachLevel6);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    LevelSelectBackground.GetComponent<LevelSelectInformation>().ClosePanel();
                }
            }
        }
    }
    public void OnLoadEffectComplete()
    {
        if (unlockMe)
        {
            // Starts the padlock's unlock coroutine and tells the save manager that the story
            // unlock animation has played.
            StartCoroutine(animLock.GetComponent<PadlockRotator>().PlayUnlock());
            GameSaveManager.HasPlayedUnlockAnimation(GamePuzzleModeEnum.Story);
        }
    }
    
    void LockHasFallen()
    {
        if(LockFallCompleted != null)
        {
            LockFallCompleted();
        }
    }
}
