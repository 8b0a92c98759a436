/*
 * Plays an appear tween on this object when SetIsAppeared(true) is called, unless ShouldAppear has
 * already marked it as appeared.
 */
using UnityEngine;

public class ButtonAppearer : MonoBehaviour 
{
    private bool isAppeared = false;

	void Start () 
    {
	}

    public void SetIsAppeared(bool _shouldAppear)
    {
        if (_shouldAppear && !isAppeared)
        {
            // Scale is set to (0,0,1) just before the ITweenBuddy tween starts.
            gameObject.transform.localScale = Vector3.forward;
            gameObject.GetComponent<ITweenBuddy>().CallITweenFunction();
        }
    }

    public void ShouldAppear(bool _hasAppeared)
    {
        isAppeared = _hasAppeared;
    }

    public void Appear()
    {

    }
}
