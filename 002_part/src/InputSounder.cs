using UnityEngine;

public class InputSounder : MonoBehaviour 
{
	public AudioClipEnum clipToPlay;
	public TouchPhase phaseToPlayClip;

    public void OnReceivedInput(FirebrandTouch touch)
	{
        //Play the associated sound in the correct language, and don't play two sounds at the same time even if the user pushes two buttons at the same time.
		if ((int)touch.phase == (int)phaseToPlayClip)
		{
			AudioManager.PlaySFX(clipToPlay);	
		}
	}
}
