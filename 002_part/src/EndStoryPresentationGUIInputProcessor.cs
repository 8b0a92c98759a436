using UnityEngine;

//Handles the GUI input that leaves the end story presentation and returns to level select.
public class EndStoryPresentationGUIInputProcessor : MonoBehaviour
{
	/// <summary>
	/// Never assigned or read here.
	/// </summary>
	private AudioClip bob;

	public void OnReceivedInput (FirebrandTouch touch)
	{
		if (touch.phase == FirebrandTouchPhase.Ended)
		{
			// Stops all audio so the narration ends before the opening music restarts from
			// silence.
			AudioManager.StopAllAudio();

			StartupOldAudio();

			GameManager.SetPrimaryGameScreen(Globals.GetProperLevelSelectScreen());
		}
	}

	void StartupOldAudio()
	{
		// The opening music starts and is then faded in over one second.
		AudioManager.PlayMusic(AudioClipEnum.MUSIC_Peldelin_opening,0,false,0,1);

		StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_In, 1.0f));
	}
}
