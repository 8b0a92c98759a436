using UnityEngine;

//This script is used to test the end story presentation without reaching the final level.
public class EndStoryTestInputProcessor : MonoBehaviour
{
	public void OnReceivedInput(FirebrandTouch touch)
	{
        if (touch.phase == FirebrandTouchPhase.Ended)
        {
            // Jumps straight to the slideshow without any ending check.
            GameManager.SetPrimaryGameScreen(GameScreenEnum.EndStoryPresentation);
        }
	}
}
