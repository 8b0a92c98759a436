/*
 * Runs startup in two phases. Awake starts a coroutine that does phase 1 setup, waits 0.1 s and
 * shows the splash screens. When the splash screens finish, their callback starts phase 2, which
 * loads the Naive audio and prefab families, applies the saved mute state, fades in the opening
 * music and picks the first screen. Start separately registers the localized prompt strings and,
 * if the game is locked, asks the store to verify the unlock product.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// GameLaunchManager launches the game!
/// </summary>
public class GameLaunchManager : MonoBehaviour
{
	#region Unity API
	
	void Awake()
	{
		StartCoroutine( ExecuteApplicationStartup() );
	}
	
	void Start()
	{
		// Register etcetera prompts with any prefixed strings
		string[] keysToTranslate 		= null;
		string[] stringsTranslated 	= null;
		// The two out arrays are filled with the keys starting with "Etcetera_" and their
		// translations, which are registered only when at least one key was found.
		LocalizationManager.GetStringsWithKeyPrefix( "Etcetera_", out keysToTranslate, out stringsTranslated, true );
		
		// Set Etcetera's prompt replacement strings from the phone
		if (keysToTranslate.Length>0)
			EtceteraBinding.SetPromptReplacementStrings( keysToTranslate.Length, keysToTranslate, stringsTranslated );
		
		if (GameSaveManager.IsGameLocked())
		{
			PeldelinGameUnlockPurchaseManager.AttemptGameUnlockIdVerification();	
		}
	}
	
	private IEnumerator ExecuteApplicationStartup()
	{
		ExecuteApplicationStartupPhase1();
		
		yield return new WaitForSeconds( 0.1f );
		
		SplashScreenManager.ShowSplashScreens( SplashScreenCompleteCallback );
	}
	
	private void ExecuteApplicationStartupPhase1()
	{
		// Phase 1 contains things of the highest priority.
		Application.targetFrameRate	= 60;
		
		LocalizationManager.Init();
		
		PrefabLibrary.Init();
		// Init has an empty body, but calling it runs AudioManager's static constructor now, so
		// the audio GameObject and sources exist before phase 2 loads a family.
		AudioManager.Init();
		
		DesignConfigValues.Init();
		
		iTween.Init( gameObject );
	}
	
	private IEnumerator ExecuteApplicationStartupPhase2()
	{
		AudioManager.LoadAudioFamily( AudioFamilyEnum.Naive, false );
		PrefabLibrary.LoadPrefabFamily( PrefabFamilyEnum.Naive, false );
		
		AudioManager.Muted = GameSaveManager.IsAudioMuted();
		
		yield return new WaitForSeconds( 0.1f );
		
        // Volume 0 here lets the following Fade_In raise it from 0 to 1 over 5 seconds without a
        // jump; the plain FadeMusic overload leaves the volume at 1 afterwards.
        AudioManager.PlayMusic(AudioClipEnum.MUSIC_Peldelin_opening, 5000UL, false, 0f, 1f, 128, 0f, 0f);
		StartCoroutine( AudioManager.FadeMusic( AudioManager.FadeEnum.Fade_In, 5.0f ) ); // for 'MUSIC_Peldelin'
		
        int stickersWaitingOn = GameSaveManager.DoWeHaveStickersWaiting();
        
        // A waiting sticker count from 1 up to LastLevelGrantingStickers opens PuzzleComplete; 0
        // or a count above that range opens the main menu.
        if ( stickersWaitingOn > 0 && stickersWaitingOn <= Puzzle.LastLevelGrantingStickers )
        {
            MainMenuStartup.hasOpenedBefore = true;
            GameManager.SetPrimaryGameScreen( GameScreenEnum.PuzzleComplete, false, null );
        }
        else
        {
            GameManager.SetPrimaryGameScreen( GameScreenEnum.MainMenu, true, null );
        }
	}

	#endregion
	
	private void SplashScreenCompleteCallback()
	{		
		StartCoroutine( ExecuteApplicationStartupPhase2() );
	}
}
