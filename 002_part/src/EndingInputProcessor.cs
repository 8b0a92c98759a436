/*
 * Shows the ending button only after the ending has been seen. Start hides the object, or shrinks
 * it to Vector3.forward (zero width and height) until its first appearance. OnLoadEffectComplete
 * then reveals it with a tween or by restoring its scale, and records the appearance. A finished
 * touch opens the end story presentation.
 */
using UnityEngine;

public class EndingInputProcessor : MonoBehaviour {

    Vector3 oldScale;
    void Start () 
    {
        // Captured before any shrinking, so the fallback in OnLoadEffectComplete can restore the
        // true size.
        oldScale = transform.localScale;
        
        if(!GameSaveManager.HasEndingBeenSeen())
        {
            gameObject.SetActiveRecursively(false);
        }
        else if(!GameSaveManager.HasEndingButtonAppeared())
        {
            transform.localScale = Vector3.forward;
        }
    }

    void OnLoadEffectComplete()
    {
        if(!GameSaveManager.HasEndingButtonAppeared() && GameSaveManager.HasEndingBeenSeen())
        {
            ITweenBuddy buddy = GetComponent<ITweenBuddy>();
            gameObject.SetActiveRecursively(true);
            
            if(buddy != null)
            {
                buddy.CallITweenFunction();
            }
            else
            {
                transform.localScale = oldScale;
            }
            
            GameSaveManager.EndingButtonAppeared();
        }
    }
    
    public void OnReceivedInput(FirebrandTouch touch)
    {
        if (touch.phase == FirebrandTouchPhase.Ended)
        {
            GameManager.SetPrimaryGameScreen(GameScreenEnum.EndStoryPresentation);
        }
    }
}
