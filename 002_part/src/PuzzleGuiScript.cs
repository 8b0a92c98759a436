/*
 * Handles puzzle overlay events. On a loss it fades the music out. Match help pauses animations
 * and the game timer while its overlay is open, and closing it undoes both only when a puzzle is
 * current. PlayPuzzleMusic starts each level's track.
 */
using UnityEngine;

/// PuzzleGuiScript should help with the stand alone game objects that make up the PuzzleOverlayGui prefab
/// 
public class PuzzleGuiScript : MonoBehaviour {
	public void OnLoss() {
		StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_Out, .7f));
	}
	
	public void OnMatchHelpRequested(GameTileSpecial _tile) {
		PauseManager.PauseAnimations(true);
	    Puzzle.GameTimer.PauseTimer();
		GameManager.SetOverlayGameScreen(GameScreenEnum.MatchHelp);
		MatchHelpGUI.showThisTile = _tile;
	}
	
	public void OnMatchHelpClose() {
		if(GameManager.CurPuzzle != null) {
			PauseManager.PauseAnimations(false);
			Puzzle.GameTimer.ResumeTimer();
			GameManager.RemoveOverlayGameScreens();
		}
	}
	
	public static void PlayPuzzleMusic(int level) {
		// Becomes the music's start delay. It equals the length in samples of the long
		// door-opening effect, so the track waits for that sound.
		int delayLength = AudioManager.GetAudioClipLengthInSamples(AudioClipEnum.SFX_bikini_door_open_long);
		AudioClipEnum musicToPlay = AudioClipEnum.None;
		
		switch(level) {
			case 1: {
				musicToPlay = AudioClipEnum.MUSIC_Peldelin_lvl_1;
				break;
			}
			case 2: {
				musicToPlay = AudioClipEnum.MUSIC_Peldelin_lvl_2;
				break;
			}
			case 3: {
				musicToPlay = AudioClipEnum.MUSIC_Peldelin_lvl_3;
				break;
			}
			case 4: {
				musicToPlay = AudioClipEnum.MUSIC_Peldelin_lvl_4;
				break;
			}
			case 5: {
				musicToPlay = AudioClipEnum.MUSIC_Peldelin_lvl_5;
				break;
			}
			case 6: {
				musicToPlay = AudioClipEnum.MUSIC_Peldelin_lvl_6;
				break;
			}
		}
		
		// Levels outside 1 to 6 leave musicToPlay at None, so nothing plays and the current
		// playback settings stay unchanged.
		if(musicToPlay != AudioClipEnum.None) {
			AudioManager.RestoreMusicPlaybackSettingsToDefault();
			AudioManager.PlayMusic(musicToPlay, (ulong)delayLength, false);
		}
	}
}
