/*
 * Maps each AudioClipEnum value to a Resources path and caches the loaded AudioClip in an array
 * indexed by that value. The constructor fills the path table and loads the error buzz clip once.
 * LoadAudioFamily then clears the cache and loads every clip listed in the chosen family, after
 * which GetAudioClip reads slots directly. GetAudioClip returns null for a slot until a family
 * containing that clip has been loaded, so LoadAudioFamily must run first. The error buzz clip is
 * held apart from the cache and is kept through every reload.
 */
using UnityEngine;


public class AudioLibrary {
    // Constants
    private const string musicResourceFolder = "Music/";
    private const string sfxResourceFolder = "SFX/";




    // Private Data
    private AudioClip[] audioClips;
    /// <summary>
    /// Resources paths indexed by the clip's enum value, relative to a Resources folder and without
    /// file extension, as Resources.Load expects.
    /// </summary>
    private string[] audioFileNames;

    /// <summary>
    /// Loaded in the constructor and never cleared by UnloadAudioClips, so it stays available
    /// across family reloads.
    /// </summary>
    private readonly AudioClip audioClipErrorBuzz;
    
    /// <summary>
    /// The array last passed to LoadAudioClips; null until the first recognised family is loaded.
    /// </summary>
    private AudioClipEnum[] curFamily;

    /// <summary>
    /// Lists all 27 clip values, 8 music and 19 SFX, so loading this family fills every cache slot;
    /// order only affects load order, since each value picks its own slot.
    /// </summary>
    private readonly AudioClipEnum[] audioFamilyNaive
        = new AudioClipEnum[] {
            AudioClipEnum.MUSIC_Peldelin_opening,
            AudioClipEnum.MUSIC_Peldelin_lvl_1,
            AudioClipEnum.MUSIC_Peldelin_lvl_2,
            AudioClipEnum.MUSIC_Peldelin_lvl_3,
            AudioClipEnum.MUSIC_Peldelin_lvl_4,
            AudioClipEnum.MUSIC_Peldelin_lvl_5,
            AudioClipEnum.MUSIC_Peldelin_lvl_6,
            AudioClipEnum.MUSIC_Peldelin_stickerbook,
            AudioClipEnum.SFX_special_match,
            AudioClipEnum.SFX_warning_thief_teddy,
            AudioClipEnum.SFX_cloud_poof,
            AudioClipEnum.SFX_normal_match,
            AudioClipEnum.SFX_tile_donk,
            AudioClipEnum.SFX_tile_slide,
            AudioClipEnum.SFX_tile_ding,
            AudioClipEnum.SFX_tile_trapdoor,
            AudioClipEnum.SFX_activate_thief_teddy,
            AudioClipEnum.SFX_activate_blue_heart,
            AudioClipEnum.SFX_warning_blue_heart,
            AudioClipEnum.SFX_level_win,
            AudioClipEnum.SFX_bikini_door_open_long,
            AudioClipEnum.SFX_bikini_door_short,
            AudioClipEnum.SFX_level_unlock,
            AudioClipEnum.SFX_tile_launch,

            AudioClipEnum.SFX_timer_low,
            AudioClipEnum.SFX_timer_out,
            AudioClipEnum.SFX_timer_fill,
        };












    /////////////////////////////
    /// Constructor
    public AudioLibrary() {
        // Both arrays have NumAudioClipEnums (27) slots, one per clip value from 0 to 26; None
        // (28) falls past the end.
        audioClips = new AudioClip[(int)AudioClipEnum.NumAudioClipEnums];
        audioFileNames = new string[(int)AudioClipEnum.NumAudioClipEnums];

        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_opening] = musicResourceFolder + "peldelin-christmas-main-menu";
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_lvl_1] = musicResourceFolder + "peldelin-christmas-lvl-1";
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_lvl_2] = musicResourceFolder + "peldelin-christmas-lvl-2";
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_lvl_3] = musicResourceFolder + "peldelin-christmas-lvl-3";
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_lvl_4] = musicResourceFolder + "peldelin-christmas-lvl-4";
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_lvl_5] = musicResourceFolder + "peldelin-christmas-lvl-5";
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_lvl_6] = musicResourceFolder + "peldelin-christmas-lvl-6";
        // The stickerbook music slot is given the same path as level 4.
        audioFileNames[(int)AudioClipEnum.MUSIC_Peldelin_stickerbook] = musicResourceFolder + "peldelin-christmas-lvl-4";

        audioFileNames[(int)AudioClipEnum.SFX_normal_match] = sfxResourceFolder + "match-sound";
        audioFileNames[(int)AudioClipEnum.SFX_tile_donk] = sfxResourceFolder + "donk";
        audioFileNames[(int)AudioClipEnum.SFX_tile_slide] = sfxResourceFolder + "tile-slide1";
        audioFileNames[(int)AudioClipEnum.SFX_cloud_poof] = sfxResourceFolder + "cloud-poof";
        audioFileNames[(int)AudioClipEnum.SFX_tile_ding] = sfxResourceFolder + "tileslidesound2";
        audioFileNames[(int)AudioClipEnum.SFX_tile_trapdoor] = sfxResourceFolder + "Trapdoor exit swoosh";
        audioFileNames[(int)AudioClipEnum.SFX_activate_thief_teddy] = sfxResourceFolder + "Thief-teddy-prance";
        audioFileNames[(int)AudioClipEnum.SFX_activate_blue_heart] = sfxResourceFolder + "blue-heart";
        audioFileNames[(int)AudioClipEnum.SFX_warning_thief_teddy] = sfxResourceFolder + "ThiefTeddySwoosh";
        audioFileNames[(int)AudioClipEnum.SFX_warning_blue_heart] = sfxResourceFolder + "blueheart-break-vortex";
        audioFileNames[(int)AudioClipEnum.SFX_special_match] = sfxResourceFolder + "SPECIAL-MATCH-SOUND";
        audioFileNames[(int)AudioClipEnum.SFX_level_win] = sfxResourceFolder + "endLevelTahDah";
        audioFileNames[(int)AudioClipEnum.SFX_bikini_door_open_long] = sfxResourceFolder + "bikini-door-open1";
        audioFileNames[(int)AudioClipEnum.SFX_bikini_door_short] = sfxResourceFolder + "bikini-door-short";
        audioFileNames[(int)AudioClipEnum.SFX_level_unlock] = sfxResourceFolder + ("level-select-unlock1");
        audioFileNames[(int)AudioClipEnum.SFX_tile_launch] = sfxResourceFolder + ("launcher-button2");
        audioFileNames[(int)AudioClipEnum.SFX_timer_low] = sfxResourceFolder + ("clock-tick1");
        audioFileNames[(int)AudioClipEnum.SFX_timer_out] = sfxResourceFolder + ("out-of-time");
        audioFileNames[(int)AudioClipEnum.SFX_timer_fill] = sfxResourceFolder + ("timerFill");

        // Resources.Load returns null when no asset exists at the path, in which case
        // ErrorBuzzClip is null.
        audioClipErrorBuzz = (AudioClip)Resources.Load(sfxResourceFolder + "errorBuzz");        
        
        curFamily = null;
    }




    /////////////////////////////
    /// Accessors
    public AudioClip ErrorBuzzClip {
        get { return audioClipErrorBuzz; }
    }

    public AudioClipEnum[] CurrentFamily {
        get { return curFamily; }
    }

    public AudioClipEnum[] AudioFamilyNaive {
        get { return audioFamilyNaive; }
    }





    /////////////////////////////
    /// Package Functions

    public void LoadAudioFamily(AudioFamilyEnum audioFamily, bool forceGarbageCollection) {
        // Clearing first means every clip in the family is loaded again from Resources, even one
        // that was already cached.
        UnloadAudioClips();
        LoadAudioClips(audioFamily);
        if (forceGarbageCollection) {
            GarbageCollector.ExecuteGC( null );
        }
    }

    public AudioClip GetAudioClip(AudioClipEnum audioClipType) {
        // Valid only for the 27 clip values; None or NumAudioClipEnums indexes past the end and
        // throws. Returns null for a clip outside the loaded family or whose asset was not found.
        return audioClips[(int)audioClipType];
    }






    /////////////////////////////
    /// Private Functions
    private void UnloadAudioClips() {
        for (int i = 0; i < audioClips.Length; ++i ) {
            // Only drops the references; no clip is explicitly unloaded here.
            audioClips[i] = null;
        }
    }

    void LoadAudioClips(AudioFamilyEnum audioFamily) {
        switch (audioFamily) {
            case AudioFamilyEnum.Naive:
                LoadAudioClips(audioFamilyNaive);
                break;
            // An unrecognised family logs an error after the cache has already been cleared,
            // leaving every slot null and curFamily at its previous value.
            default:
                Debug.LogError("Attempting to load invalid audio family in AudioLibrary.");
                break;
        }
    }

    private void LoadAudioClips(AudioClipEnum[] audioFamily) {
        curFamily = audioFamily;

        foreach (AudioClipEnum audioClip in audioFamily) {
            // The null check skips slots already filled, which within one call only matters when
            // the family lists a value twice; a null result from Resources.Load leaves the slot
            // empty so the next load tries again.
            if (audioClips[(int)audioClip] == null) {
                audioClips[(int)audioClip] = (AudioClip)Resources.Load(audioFileNames[(int)audioClip]);
            }
        }
    }
}
