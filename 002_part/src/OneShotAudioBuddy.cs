/*
 * When the component starts, it asks AudioManager to play its chosen sound effect.
 */
using UnityEngine;

public class OneShotAudioBuddy : MonoBehaviour {
	public AudioClipEnum SFXToOneShot;
	
	private void Start ()
	{
		AudioManager.PlaySFX(SFXToOneShot, 0ul, true);
	}
}
