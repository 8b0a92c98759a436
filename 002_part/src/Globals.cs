/*
 * Holds static helpers used across the game: an operating-system classification read once from
 * Unity's SystemInfo and then cached, conversions between DirectionEnum values and unit vectors, a
 * screen aspect-ratio classifier, and a choice of level-select screen based on the save state.
 * Only the operating-system value keeps state between calls; the other members work from their
 * inputs or from the screen and save state at the moment of the call.
 */
using System;
using UnityEngine;


public static class Globals 
{
    /// <summary>
    /// None marks "not yet computed" for the getter below; once classified the value never goes
    /// back to None, so detection runs only once per process.
    /// </summary>
    private static OperatingSystemEnum currentOperatingSystem = OperatingSystemEnum.None;
    
    public static bool ExcludeExternalLinks
    {
        get
        {
            return true;
        }
    }


    public static OperatingSystemEnum CurrentOperatingSystem
    {
        get
        {
            if (currentOperatingSystem == OperatingSystemEnum.None)
            {
                // Unknown is stored before any matching, so a string that fits no family is still
                // cached and is not read again on later calls.
                currentOperatingSystem = OperatingSystemEnum.Unknown;
                string os = SystemInfo.operatingSystem;
                
                // Matching is case-sensitive substring search, first for the family and then for
                // the version; within a family the first listed version that appears wins, and an
                // unmatched version falls to that family's Unknown value.
                if (os.Contains("Windows"))
                {
                    if (os.Contains("Windows XP"))
                        currentOperatingSystem = OperatingSystemEnum.WindowsXP;
                    else if (os.Contains("Windows Vista"))
                        currentOperatingSystem = OperatingSystemEnum.WindowsVista;
                    else if (os.Contains("Windows 7"))
                        currentOperatingSystem = OperatingSystemEnum.Windows7;
                    else
                        currentOperatingSystem = OperatingSystemEnum.WindowsUnknown;
                }
                else if (os.Contains("Mac OS X"))
                {
                    if (os.Contains("10.4"))
                        currentOperatingSystem = OperatingSystemEnum.OsxTiger;
                    else if (os.Contains("10.5"))
                        currentOperatingSystem = OperatingSystemEnum.OsxLeopard;
                    else if (os.Contains("10.6"))
                        currentOperatingSystem = OperatingSystemEnum.OsxSnowLeopard;
                    else if (os.Contains("10.7"))
                        currentOperatingSystem = OperatingSystemEnum.OsxLion;
                    else
                        currentOperatingSystem = OperatingSystemEnum.OsxUnknown;
                }
                else if (os.Contains("iPhone OS"))
                {
                    if (os.Contains("OS 3"))
                        currentOperatingSystem = OperatingSystemEnum.ios3;
                    else if (os.Contains("OS 4"))
                        currentOperatingSystem = OperatingSystemEnum.ios4;
                    else if (os.Contains("OS 5"))
                        currentOperatingSystem = OperatingSystemEnum.ios5;
                    else
                        currentOperatingSystem = OperatingSystemEnum.iosUnknown;
                }
                else if (os.Contains("Android"))
                    currentOperatingSystem = OperatingSystemEnum.AndroidUnknown;
            }
            
            return currentOperatingSystem;
        }
    }    
    
    
    public static Vector2 Vec2FromDirectionEnum(DirectionEnum _inDir)
    {
        // Any value other than the four cardinal directions, None included, leaves the zero
        // vector.
        Vector2 returnVector = Vector2.zero;
        switch (_inDir)
        {
            case DirectionEnum.Up:
                returnVector = Vector2.up;
                break;
            case DirectionEnum.Down:
                returnVector = -1 * Vector2.up;
                break;
            case DirectionEnum.Left:
                returnVector = -1 * Vector2.right;
                break;
            case DirectionEnum.Right:
                returnVector = Vector2.right;
                break;
        }
        return returnVector;
    }


    public static Vector3 Vec3FromDirectionEnum(DirectionEnum _inDir)
    {
        // Same mapping as the Vector2 version, built from the Vector3 constants; values that are
        // not listed give zero.
        Vector3 returnVector = Vector3.zero;
        switch (_inDir)
        {
            case DirectionEnum.Up:
                returnVector = Vector3.up;
                break;
            case DirectionEnum.Down:
                returnVector = Vector3.down;
                break;
            case DirectionEnum.Left:
                returnVector = Vector3.left;
                break;
            case DirectionEnum.Right:
                returnVector = Vector3.right;
                break;
        }
        return returnVector;
    }


    public static DirectionEnum DirectionEnumFromVec2(Vector2 _inVec)
    {
        // This initial None is always overwritten: even (0, 0) returns Down, because neither >
        // test passes.
        DirectionEnum directionReturn = DirectionEnum.None;

        // We want to return Left or Right if the x components of the vector are bigger than Y.
        bool isLeftRight = false;
        // The strict > sends ties to the vertical branch, so (3, -3) returns Down.
        if (Mathf.Abs(_inVec.x) > Mathf.Abs(_inVec.y))
        {
            isLeftRight = true;
        }

        // Return in a left right direction if we should
        if (isLeftRight)
        {
            // It's left right.
            directionReturn = _inVec.x > 0 ? DirectionEnum.Right : DirectionEnum.Left;
        }
        else
        {
            // It's up down.
            directionReturn = _inVec.y > 0 ? DirectionEnum.Up : DirectionEnum.Down;
        }

        return directionReturn;
    }


    public static AspectRatioEnum GetCurrentScreenRatio()
    {
        AspectRatioEnum r = AspectRatioEnum.Unknown;
        // Decimal division keeps the band edges exact; a Screen.height of zero throws
        // DivideByZeroException here.
        decimal ratio = (decimal)Screen.width / (decimal)Screen.height;

        // The bands overlap and are tested in order with no else, so the last band containing the
        // ratio wins. Example: 1.6 passes both the 3:2 band [1.4, 1.6] and the 16:10 band (1.55,
        // 1.7], so the result is 16by10; 1.7778 lands only in 16:9 [1.678, 1.878]; 2.0 matches
        // nothing and stays Unknown.
        if (0.9m <= ratio && ratio <= 1.1m) { r = AspectRatioEnum.Aspect1by1; }

        if (4m / 3m - 0.1m <= ratio && ratio <= 4m / 3m + 0.1m) { r = AspectRatioEnum.Aspect4by3; }

        if (1.4m <= ratio && ratio <= 1.6m) { r = AspectRatioEnum.Aspect3by2; }

        if (1.55m < ratio && ratio <= 1.7m) { r = AspectRatioEnum.Aspect16by10; }

        if (16m / 9m - 0.1m <= ratio && ratio <= 16m / 9m + 0.1m) { r = AspectRatioEnum.Aspect16by9; }

        return r;
    }


    public static GameScreenEnum GetProperLevelSelectScreen()
    {
        // The locked state is asked of the save manager on every call and is not cached.
        return GameSaveManager.IsGameLocked() ? GameScreenEnum.LockedLevelSelect : GameScreenEnum.LevelSelect;
    }
}
