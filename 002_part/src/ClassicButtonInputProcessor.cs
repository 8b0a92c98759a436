/*
 * When a touch ends on this object, switches the primary game screen to whichever level select
 * screen Globals returns.
 */
using UnityEngine;

public class ClassicButtonInputProcessor : MonoBehaviour
{
    public void OnReceivedInput(FirebrandTouch touch)
    {
        if (touch.phase == FirebrandTouchPhase.Ended)
        {
            GameManager.SetPrimaryGameScreen(Globals.GetProperLevelSelectScreen());
        }
    }
}
