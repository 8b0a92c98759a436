using System.Collections;
using UnityEngine;


/// <summary>
/// AudioManager contains all the high-level functionality regarding playing audio.
/// Use the audio enums defined in 'HelperEnums.cs' when calling the PlaySFX and PlayMusic methods.
/// </summary>
public static class AudioManager
{
	#region Constant fields
	
	/// <summary>
	/// Unity orders sources by priority from 0, the most important, to 256, the least, so the error
	/// buzz outranks music and music outranks SFX when voices run out.
	/// </summary>
	private const float default_pan			= 0f;
	private const float default_pitch		= 1f;
	private const float default_time		= 0f;
	private const float default_volume		= 1f;
	
	private const int defaultErrorBuzzPriority	= 0;
	private const int defaultMusicPriority		= 1;
	private const int defaultSfxPriority		= 128;
	
	#endregion
	
	#region Static fields
	
	private static AudioLibrary audioLibrary;
	private static GameObject audioGameObject;
	
	/// <summary>
	/// Indexed by (int)AudioClipEnum, one source per clip. An entry stays null unless its clip is
	/// in the loaded audio family.
	/// </summary>
	private static AudioSource[] audioSourcesSFX;
	private static AudioSource audioSourceMusic;
	private static AudioSource audioSourceErrorBuzz;
	
	/// <summary>
	/// Runs parallel to audioSourcesSFX with the same length and index.
	/// </summary>
	private static bool[] sfxPauseStates;
	
	private static bool muted;
	
	#endregion
	
	#region Properties
	
	/// <summary>
	/// Gets or sets a value indicating whether the audio is muted.
	/// </summary>
	/// <value><c>true</c> if muted; otherwise, <c>false</c>.</value>
	public static bool Muted
	{
		get
		{
			return muted;
		}
		set
		{
			muted = value;
			
			// The error buzz source is not muted here, so it still sounds while Muted is true.
			audioSourceMusic.mute = value;
			
			// Null entries are skipped because only the loaded family has sources. Sources created
			// later copy the current muted flag in CreateAudioSource.
			for ( int i = 0; i < audioSourcesSFX.Length; i++ )
			{
				if ( null != audioSourcesSFX[i] )
				{
					audioSourcesSFX[i].mute = value;
				}
			}
		}
	}
	
	#endregion
	
	#region Static constructor
	
	/// <summary>
	/// Initializes the <see cref="AudioManager"/> class.
	/// </summary>
	static AudioManager()
	{
		// Order matters: the library must exist before the music and buzz sources look up clips,
		// and the GameObject before any AddComponent.
		audioLibrary		= new AudioLibrary();
		audioGameObject		= new GameObject( "AudioManagerAudioSourceObject" );
		
		audioSourceMusic	= CreateAudioSourceMusic();
		
		audioSourcesSFX		= new AudioSource[ (int) AudioClipEnum.NumAudioClipEnums ];
		audioSourceErrorBuzz	= CreateAudioSourceErrorBuzz();
		
		sfxPauseStates		= new bool[ (int) AudioClipEnum.NumAudioClipEnums ];
		
		muted				= false;
	}
	
	#endregion
	
	#region Establish the singleton
	
	/// <summary>
	/// Empty on purpose; calling it runs the static constructor at a chosen point in startup
	/// instead of on the first audio call.
	/// </summary>
	public static void Init() { }
	
	#endregion
	
	#region Public 'AudioSource' manipulation methods: Music
	
	/// <summary>
	/// Play the background music audio clip with default parameters (no delay, override existing playback).
	/// </summary>
	public static void PlayMusic( AudioClipEnum audioEnum )
	{
		PlayMusic( audioEnum, 0, true );
	}
	
	/// <summary>
	/// Play the background music audio clip with optional parameters that allow for immediate playback setting updates.
	/// </summary>
	public static void PlayMusic( AudioClipEnum audioEnum, ulong delayTime, bool overrideExistingPlayback )
	{
		// The clip is swapped on every call, so music has one source that plays one track at a
		// time.
		audioSourceMusic.clip = audioLibrary.GetAudioClip( audioEnum );
		
		PlayAudioSource( audioSourceMusic, delayTime, overrideExistingPlayback );
	}
	
	/// <summary>
	/// Play the background music audio clip with the given pan and pitch, and the other settings at their defaults.
	/// </summary>
	public static void PlayMusic( AudioClipEnum audioEnum, ulong delayTime, bool overrideExistingPlayback, float pan, float pitch )
	{
		PlayMusic( audioEnum, delayTime, overrideExistingPlayback, pan, pitch, defaultMusicPriority, default_time, default_volume );
	}
	
	/// <summary>
	/// Play the background music audio clip with optional parameters that allow for immediate playback setting updates.
	/// </summary>
	public static void PlayMusic( AudioClipEnum audioEnum, ulong delayTime, bool overrideExistingPlayback, float pan, float pitch, int priority, float time, float volume )
	{
		// Settings are applied before play. A time of 0 here also moves the playback position to
		// the clip start.
		UpdateMusicPlaybackSettings( pan, pitch, priority, time, volume );
		
		PlayMusic( audioEnum, delayTime, overrideExistingPlayback );
	}
	
	/// <summary>
	/// Stops playback of the background music.
	/// </summary>
	public static void StopMusic()
	{
		StopAudioSource( audioSourceMusic );
	}
	
	/// <summary>
	/// Pauses the playback of the background music.
	/// </summary>
	public static void PauseMusic( bool paused )
	{
		PauseAudioSource( audioSourceMusic, paused );
	}
	
	/// <summary>
	/// Determines whether the background music is currently playing.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing; otherwise, <c>false</c>.</returns>
	public static bool IsMusicPlaying()
	{
		return IsAudioSourcePlaying( audioSourceMusic );
	}
	
	/// <summary>
	/// Updates the background music playback settings without restarting the audio clip.
	/// </summary>
	public static void UpdateMusicPlaybackSettings( float pan, float pitch, int priority, float time, float volume )
	{
		UpdateAudioSourceSettings( audioSourceMusic, true, pan, pitch, priority, time, volume );
	}
	
	/// <summary>
    /// Restores the music playback settings to default, saved to 'AudioManager.cs' as constants.
	/// </summary>
	public static void RestoreMusicPlaybackSettingsToDefault()
	{
		UpdateAudioSourceSettings( audioSourceMusic, true, default_pan, default_pitch, defaultMusicPriority, default_time, default_volume );
	}
	
	/// <summary>
	/// Fades the background music. Call RestoreMusicPlaybackSettingsToDefault() after this, if desired.
	/// </summary>
	public static IEnumerator FadeMusic( FadeEnum _fade, float _fadeTimeInSecs )
	{	
		return FadeMusic( _fade, _fadeTimeInSecs, false );
	}
	
	// Overloaded for convenience - use false for 3rd argument to maintain old FadeMusic behavior
	public static IEnumerator FadeMusic( FadeEnum _fade, float _fadeTimeInSecs, bool _restoreOld )
	{
		// Fade in goes from volume 0 to 1, fade out from 1 to 0, whatever volume was set before.
		float start 	= _fade == FadeEnum.Fade_In ? 0f : 1f;
		float end		= _fade == FadeEnum.Fade_In ? 1f : 0.0f;
		// Example: a 5 s fade at 60 fps adds about 0.2 * 0.0167 = 0.0033 per frame, roughly 300
		// frames. Time.deltaTime follows Time.timeScale, so the fade stalls while timeScale is 0.
		float stepVal	= 1f / _fadeTimeInSecs;	
		
		float fade		= 0f;
		
		
        while (fade < 1f)
		{
            float stepNTime = stepVal * Time.deltaTime;
			fade += stepNTime;
            // fade can pass 1 on the last frame. Mathf.Lerp clamps t, so the final volume is
            // exactly end.
            audioSourceMusic.volume = Mathf.Lerp( start, end, fade );
           

            // This is an iterator with no MonoBehaviour of its own, so it advances only under a
            // caller's StartCoroutine.
            yield return null;
		}
		
		
		if ( _restoreOld )
		{
			// This resets volume to 1, undoing a fade out, and also rewinds time to 0.
			RestoreMusicPlaybackSettingsToDefault();	
		}
	}
		
	
	#endregion
	
	#region Public 'AudioSource' manipulation methods: SFX
	
	/// <summary>
	/// Play the SFX audio clip with default parameters (no delay, don't override existing playback).
	/// </summary>
	public static void PlaySFX( AudioClipEnum audioEnum )
	{
		// Without override, a sound that is already playing continues and this call does nothing.
		PlaySFX( audioEnum, 0, false );
	}
	
	/// <summary>
	/// Play a specified SFX with optional parameters that allow for immediate playback setting updates.
	/// </summary>
	public static void PlaySFX( AudioClipEnum audioEnum, ulong delayTime, bool overrideExistingPlayback )
	{
		// Cleared before playing so PauseSFX's guard sees the source as unpaused. It is cleared
		// even when the play request is ignored.
		sfxPauseStates[ (int) audioEnum ] = false;
        PlayAudioSource( audioSourcesSFX[ (int) audioEnum ], delayTime, overrideExistingPlayback );
	}
	
	/// <summary>
	/// Play a specified SFX, looping or not.
	/// </summary>
	public static void PlaySFX( AudioClipEnum audioEnum, ulong delayTime, bool overrideExistingPlayback, bool isLooping )
	{
		// Unlike the other overloads this writes to the source directly, so the clip's family must
		// be loaded first.
		audioSourcesSFX[ (int) audioEnum ].loop = isLooping;
		PlaySFX( audioEnum, delayTime, overrideExistingPlayback );
	}
	
	/// <summary>
	/// Play a specified SFX with optional parameters that allow for immediate playback setting updates.
	/// </summary>
	public static void PlaySFX( AudioClipEnum audioEnum, ulong delayTime, bool overrideExistingPlayback, bool isLooping, float pan, float pitch, int priority, float time, float volume )
	{
		UpdateSFXPlaybackSettings( audioEnum, isLooping, pan, pitch, priority, time, volume );
		
		PlaySFX( audioEnum, delayTime, overrideExistingPlayback );
	}
	
	/// <summary>
	/// Stops playback of the specified SFX.
	/// </summary>
	public static void StopSFX( AudioClipEnum audioEnum )
	{
		sfxPauseStates[ (int) audioEnum ] = false;
		StopAudioSource( audioSourcesSFX[ (int) audioEnum ] );
	}
	
	/// <summary>
	/// Pauses the playback of the specified SFX.
	/// </summary>
	public static void PauseSFX( AudioClipEnum audioEnum, bool paused )
	{

        if (audioSourcesSFX[(int)audioEnum] == null)
        {
            PlayErrorBuzz();
        }
        else
        {
            // Only change pause state if we have to - prevents messing up continue sounds
            if (sfxPauseStates[(int)audioEnum] != paused)
            {
                // The flag is stored only if the source really changed state. Pausing a source
                // that isn't playing leaves the flag false.
                bool pausedStateChanged = PauseAudioSource(audioSourcesSFX[(int)audioEnum], paused);

                if (pausedStateChanged)
                    sfxPauseStates[(int)audioEnum] = paused;
            }
        }
	}
	
	/// <summary>
	/// Determines whether the specified SFX is currently playing.
	/// </summary>
	public static bool IsSFXPlaying( AudioClipEnum audioEnum )
	{
		return IsAudioSourcePlaying( audioSourcesSFX[ (int) audioEnum ] );
	}
	
	/// <summary>
	/// Updates the SFX playback settings without restarting the audio clip.
	/// </summary>
	public static void UpdateSFXPlaybackSettings( AudioClipEnum audioEnum, bool isLooping, float pan, float pitch, int priority, float time, float volume )
	{
		UpdateAudioSourceSettings( audioSourcesSFX[ (int) audioEnum ], isLooping, pan, pitch, priority, time, volume );
	}
	/// <summary>
	/// Gets the clips length in seconds.
	/// </summary>
	/// <returns>The clip length in seconds.</returns>
	/// <param name="audioEnum">Audio enum.</param>
	public static float GetAudioClipLengthInSeconds( AudioClipEnum audioEnum )
	{
		return audioLibrary.GetAudioClip (audioEnum).length;
	}
	/// <summary>
	/// Gets the clip length in samples.
	/// </summary>
	/// <returns>The clip length in samples.</returns>
	/// <param name="audioEnum">Audio enum.</param>
	public static int GetAudioClipLengthInSamples( AudioClipEnum audioEnum )
	{
		return audioLibrary.GetAudioClip (audioEnum).samples;
	}
	
	/// <summary>
	/// Stops playback of all SFX in the most recently loaded audio family.
	/// </summary>
	public static void StopAllSFX()
	{
		// After LoadAudioFamily every existing SFX source belongs to CurrentFamily, so this covers
		// them all. The null check keeps StopSFX from buzzing.
		if ( null != audioLibrary.CurrentFamily )
		{
			foreach ( AudioClipEnum audioEnum in audioLibrary.CurrentFamily )
			{
				if ( null != audioSourcesSFX[ (int) audioEnum ] )
				{
					StopSFX( audioEnum );
				}
			}
		}
	}
	
	/// <summary>
	/// Pauses the playback of all SFX in the most recently loaded audio family.
	/// </summary>
	public static void PauseAllSFX( bool paused )
	{
		if ( null != audioLibrary.CurrentFamily )
		{
			foreach ( AudioClipEnum audioEnum in audioLibrary.CurrentFamily )
			{
				if ( null != audioSourcesSFX[ (int) audioEnum ] )
				{
					PauseSFX( audioEnum, paused );
				}
			}
		}
	}
	
	/// <summary>
	/// Updates the playback settings for all SFX in the most recently loaded audio family.
	/// </summary>
	public static void UpdateAllSFXPlaybackSettings( bool isLooping, float pan, float pitch, int priority, float time, float volume )
	{
		if ( null != audioLibrary.CurrentFamily )
		{
			foreach ( AudioClipEnum audioEnum in audioLibrary.CurrentFamily )
			{
				if ( null != audioSourcesSFX[ (int) audioEnum ] )
				{
					UpdateSFXPlaybackSettings( audioEnum, isLooping, pan, pitch, priority, time, volume );
				}
			}
		}
	}
	
	#endregion
	
	#region Public 'AudioSource' manipulation methods: Shared
	
	/// <summary>
	/// Stop all background music and SFX.
	/// </summary>
	public static void StopAllAudio()
	{
		StopMusic();
		StopAllSFX();
	}
	
	/// <summary>
	/// Pause all background music and SFX.
	/// </summary>
	public static void PauseAllAudio( bool paused )
	{
		PauseMusic( paused );
		PauseAllSFX( paused );
	}
	
	/// <summary>
	/// Update all playback settings for both background music and SFX.
	/// </summary>
	public static void UpdateAllPlaybackSettings( bool isLooping, float pan, float pitch, int priority, float time, float volume )
	{
		UpdateMusicPlaybackSettings( pan, pitch, priority, time, volume );
		UpdateAllSFXPlaybackSettings( isLooping, pan, pitch, priority, time, volume );
	}
	
	#endregion
	
	#region Public library interaction methods
	
	/// <summary>
	/// Load all SFX audio clips corresponding to the audio enums specified by the requested
	/// audio family enum. Also stops all audio sources and re-creates them appropriately to
	/// prevent duplicate AudioSources for the same AudioClip simultaneously.
	/// </summary>
	public static void LoadAudioFamily( AudioFamilyEnum audioFamily, bool forceGarbageCollection )
	{
		// Order: stop playback, destroy the old sources, load the new clips, then create sources
		// for them.
		StopAllAudio();
		// Emptying the array first is what forces LoadSfxAudioSources to create new sources, since
		// it only fills null slots.
		UnloadSfxAudioSources();
		
		audioLibrary.LoadAudioFamily( audioFamily, false );
		
		LoadSfxAudioSources( audioFamily );
		
		if ( forceGarbageCollection ) { GarbageCollector.ExecuteGC( null); }
	}
	
	#endregion
	
	#region Private 'AudioSource' configuration methods
	
	/// <summary>
	/// Creates the music AudioSource with default parameters.
	/// </summary>
	private static AudioSource CreateAudioSourceMusic()
	{
		return CreateAudioSource( AudioClipEnum.None, true, defaultMusicPriority );
	}
	
	/// <summary>
	/// Creates the AudioSource associated with the specified audio enum.
	/// </summary>
	private static AudioSource CreateAudioSourceSFX( AudioClipEnum audioEnum )
	{
		return CreateAudioSource( audioEnum, false, defaultSfxPriority );
	}
	
	/// <summary>
	/// Creates the error buzz AudioSource with default parameters.
	/// </summary>
	private static AudioSource CreateAudioSourceErrorBuzz()
	{
		// Uses the AudioClip overload, so the buzz clip bypasses the enum range check.
		return CreateAudioSource( audioLibrary.ErrorBuzzClip, false, defaultErrorBuzzPriority );
	}
	
	/// <summary>
	/// Creates an AudioSource with default parameters based on the specified audio clip enum.
	/// </summary>
	private static AudioSource CreateAudioSource( AudioClipEnum audioEnum, bool isLooping, int priority )
	{
		// Enum values at or past NumAudioClipEnums get a source with no clip instead of a library
		// lookup.
		AudioClip audioClip = ( (int) audioEnum < (int) AudioClipEnum.NumAudioClipEnums ) ? audioLibrary.GetAudioClip( audioEnum ) : null;
		
		return CreateAudioSource( audioClip, isLooping, priority );
	}
	
	/// <summary>
	/// Creates an AudioSource with default parameters based on the specified audio clip.
	/// </summary>
	private static AudioSource CreateAudioSource( AudioClip audioClip, bool isLooping, int priority )
	{
		return CreateAudioSource( audioClip, isLooping, default_pan, default_pitch, priority, default_time, default_volume );
	}
	
	/// <summary>
	/// Creates and AudioSource component with specified input parameters, attaches it to the remote GameObject, and returns the AudioSource object.
	/// </summary>
	private static AudioSource CreateAudioSource( AudioClip audioClip, bool isLooping, float pan, float pitch, int priority, float time, float volume )
	{
		// Every source is a component on the one shared GameObject; unloading destroys the
		// component only.
		AudioSource audioSource = audioGameObject.AddComponent<AudioSource>();
		
		audioSource.clip				= audioClip;
		audioSource.loop				= isLooping;
		audioSource.pan					= pan;
		audioSource.pitch				= pitch;
		audioSource.priority			= priority;
		audioSource.time				= time;
		audioSource.volume				= volume;
		
		audioSource.bypassEffects		= true;
		// New sources follow the current Muted setting.
		audioSource.mute				= muted;
		audioSource.timeSamples			= 0;
		// With this set, AudioListener.volume does not change these sources.
		audioSource.ignoreListenerVolume	= true;
		audioSource.playOnAwake			= false;
		audioSource.velocityUpdateMode	= AudioVelocityUpdateMode.Auto;
		
		/////// 3D Sound Variables ///////
        // These are only used in 3D games.
		audioSource.dopplerLevel		= 1;
		audioSource.minDistance			= 1;
		audioSource.maxDistance			= 500;
		// A panLevel of 0 makes the source fully 2D, so the 3D settings around it have no audible
		// effect.
		audioSource.panLevel			= 0;
		audioSource.rolloffMode			= AudioRolloffMode.Logarithmic;
		audioSource.spread				= 0;
		
		return audioSource;
	}
	
	#endregion
	
	#region Private 'AudioSource' manipulation methods
	
	private static void PlayAudioSource( AudioSource audioSource, ulong delayTime, bool overrideExistingPlayback )
	{
		if ( null == audioSource || null == audioSource.clip )
		{
			PlayErrorBuzz();
		}
		else
		{
			// With override the source is stopped first, so Play starts the clip over.
			if ( overrideExistingPlayback )
			{
				audioSource.Stop();
			}
			
			// Play's ulong argument is a delay in samples at 44100 Hz; 5000 is about 0.11 s.
			if ( false == audioSource.isPlaying || overrideExistingPlayback )
			{
				audioSource.Play( delayTime );
			}
		}
	}
	
	private static void StopAudioSource( AudioSource audioSource )
	{
		if ( null == audioSource )
		{
			PlayErrorBuzz();
		}
		else
		{
			// A paused source is not playing, but is stopped too, so it starts over.
			audioSource.Stop();
		}
	}
	
	// Returns whether the pause state of the AudioSource was changed.
	private static bool PauseAudioSource( AudioSource audioSource, bool paused )
	{
		bool pausedStateChanged = false;
		
		if ( null == audioSource || null == audioSource.clip )
		{
			PlayErrorBuzz();
		}
		else if ( paused && audioSource.isPlaying )
		{
			pausedStateChanged = true;
			
			audioSource.Pause();
		}
		else if ( false == paused && false == audioSource.isPlaying )
		{
			pausedStateChanged = true;
			
			audioSource.Play();
		}
		
		// Returns false when nothing changed, for example pausing a stopped source or resuming one
		// already playing.
		return pausedStateChanged;
	}
	
	private static bool IsAudioSourcePlaying( AudioSource audioSource )
	{
		bool isPlaying = false;
		
		// A missing source counts as not playing, besides the buzz.
		if ( null == audioSource )
		{
			PlayErrorBuzz();
		}
		else
		{
			isPlaying = audioSource.isPlaying;
		}
		
		return isPlaying;
	}
	
	private static void UpdateAudioSourceSettings( AudioSource audioSource, bool isLooping, float pan, float pitch, int priority, float time, float volume )
	{
		if ( null == audioSource )
		{
			PlayErrorBuzz();
		}
		else
		{
			audioSource.loop		= isLooping;
			audioSource.pan			= pan;
			audioSource.pitch		= pitch;
			audioSource.priority	= priority;
			audioSource.time		= time;
			audioSource.volume		= volume;
		}
	}
	
	#endregion
	
	#region Private support methods
	
	/// <summary>
	/// Stops all 'AudioSource' components, removes them from the game object, and sets the associated variables to null.
	/// </summary>
	private static void UnloadSfxAudioSources()
	{
		for ( int i = 0; i < audioSourcesSFX.Length; i++ )
		{
			if ( null != audioSourcesSFX[i] )
			{
				// Object.Destroy takes effect at the end of the frame; the slot is cleared now so
				// no call reaches the dying source.
				Object.Destroy( audioSourcesSFX[i] );
				
				audioSourcesSFX[i]	= null;
			}
			
			// Pause flags are reset for every slot, including empty ones.
			sfxPauseStates[i] = false;
		}
	}
	
	/// <summary>
	/// Loads the specified SFX audio source group.
	/// </summary>
	private static void LoadSfxAudioSources( AudioFamilyEnum audioFamily )
	{
		switch ( audioFamily )
		{
			case AudioFamilyEnum.Naive:
			{
				LoadSfxAudioSources( audioLibrary.AudioFamilyNaive );
				
				break;
			}
			// Only the Naive family is handled; any other value logs an error and leaves no SFX
			// sources.
			default:
			{
                Debug.LogError("Attempting to load invalid audio family in AudioManager.");
				break;
			}
		}
	}
	
	/// <summary>
	/// Load all SFX audio sources from an audio family's array of audio clips.
	/// </summary>
	private static void LoadSfxAudioSources( AudioClipEnum[] audioFamily )
	{
		foreach ( AudioClipEnum audioEnum in audioFamily )
		{
			// Duplicate enums in a family get a single source.
			if ( null == audioSourcesSFX[ (int) audioEnum ] )
			{
				audioSourcesSFX[ (int) audioEnum ] = CreateAudioSourceSFX( audioEnum );
			}
		}
	}
	
	/// <summary>
	/// Plays the error buzz.
	/// </summary>
	private static void PlayErrorBuzz()
	{
		// Release builds stay silent on errors; the buzz plays only in debug builds.
		if ( Debug.isDebugBuild )
		{
			// Stopped first so a repeated error restarts the buzz from the beginning.
			audioSourceErrorBuzz.Stop();
			audioSourceErrorBuzz.Play();
		}
	}
	
	#endregion
	
	#region Static public enums
	
	public enum FadeEnum
	{
		Fade_In	= 0,
		Fade_Out	= 1
	};
	
	#endregion
}
