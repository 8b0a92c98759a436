/*
 * Runs the door-style loading transition. On Start, a coroutine adjusts music for the screen being
 * left or entered, slides the two doors to the middle, and then hands off to GameManager phase 2.
 * PlayExitLoadingTransitionEffect first waits for unused assets to unload. It then plays door
 * audio and screen-specific music, turns the handles one after the other, slides the doors apart
 * and calls phase 4. Both coroutines take their timing from the constants below, and GameManager
 * learns when each stage is done only through these two phase calls.
 */
using UnityEngine;
using System.Collections;

public class LoadingGuiScript : MonoBehaviour
{
    public GameObject effObjDoorLeft;
    public GameObject effObjDoorRight;
    public GameObject effObjHandleLeftRotator;
    public GameObject effObjHandleRightRotator;

    const float doorMoveTime = 0.5f;
    const float handleTurnTime = 1.0f;
    const float specialEaseBufferTime = 0.1f;

    public const float exitTransitionEffectTime = 1.6f;

    void Start()
    {
        StartCoroutine(PlayEnterLoadingTransitionEffect());
    }

    IEnumerator PlayEnterLoadingTransitionEffect()
    {
        // The pending destination screen decides whether music fades out or in.
        GameScreenEnum defGSE = GameManager.DeferredLoadingGameScreen;
        
        if (defGSE == GameScreenEnum.Puzzle 
            || defGSE == GameScreenEnum.StickerBook
            || GameManager.CurrentGameScreen == GameScreenEnum.StickerBook)

        {
            // Music fades out over 0.25 s when heading to the puzzle or sticker book, or when
            // leaving the sticker book.
            StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_Out, 0.25f, true));
        }
        else if (GameManager.CurrentGameScreen == GameScreenEnum.Puzzle && defGSE != GameScreenEnum.PuzzleComplete)
        {
            // Leaving a puzzle for anything other than PuzzleComplete resets playback settings
            // first, then fades the music in over 2.25 s.
            AudioManager.UpdateMusicPlaybackSettings(0f, 1f, 128, 0f, 0f);
            StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_In, 2.25f, false));
        }

        Hashtable moveLeftDoorHashTable = new Hashtable();
        Hashtable moveRightDoorHashTable = new Hashtable();

        // The doors close to x = ±0.5 at y = 0, each keeping its own z.
        moveLeftDoorHashTable.Add("position", new Vector3(0.5f, 0.0f, effObjDoorLeft.transform.position.z));
        moveLeftDoorHashTable.Add("time", doorMoveTime);
        moveLeftDoorHashTable.Add("easetype", iTween.EaseType.easeInQuad);

        moveRightDoorHashTable.Add("position", new Vector3(-0.5f, 0.0f, effObjDoorRight.transform.position.z));
        moveRightDoorHashTable.Add("time", doorMoveTime);
        moveRightDoorHashTable.Add("easetype", iTween.EaseType.easeInQuad);

        // Waiting one frame before the tweens start.
        yield return null;

        iTween.MoveTo(effObjDoorLeft, moveLeftDoorHashTable);
        iTween.MoveTo(effObjDoorRight, moveRightDoorHashTable);

        // Together these waits cover the 0.5 s slide plus a 0.1 s buffer, so phase 2 runs about
        // 0.6 s after the tweens start.
        yield return new WaitForSeconds(doorMoveTime);

        yield return new WaitForSeconds(specialEaseBufferTime);

        GameManager.ExecuteLoadScreenTransitionPhase2();
    }

    public void PlayDoorAudio(bool _isShort)
    {
        AudioClipEnum clip = (_isShort == true) ? AudioClipEnum.SFX_bikini_door_short : AudioClipEnum.SFX_bikini_door_open_long;

        AudioManager.PlaySFX(clip);
    }

    public void PlayExitLoadingTransitionEffect()
    {
        StartCoroutine(PlayExitEffect());
    }

    IEnumerator PlayExitEffect()
    {
        // The doors stay shut until the asset unload finishes, polled once per frame.
        AsyncOperation gcOperation = Resources.UnloadUnusedAssets();

        while (!gcOperation.isDone)
        {
            yield return null;
        }


        Hashtable moveLeftDoorHashTable = new Hashtable();
        Hashtable moveRightDoorHashTable = new Hashtable();
        Hashtable turnLeftHandleHashTable = new Hashtable();
        Hashtable turnRightHandleHashTable = new Hashtable();

        // The exit targets are 200 units along x from the left door's current position, leftward
        // for one door and rightward for the other.
        moveLeftDoorHashTable.Add("position", effObjDoorLeft.transform.position - new Vector3(200.0f, 0.0f, 0.0f));
        moveLeftDoorHashTable.Add("time", doorMoveTime);
        moveLeftDoorHashTable.Add("easetype", iTween.EaseType.easeInQuad);

        moveRightDoorHashTable.Add("position", effObjDoorLeft.transform.position + new Vector3(200.0f, 0.0f, 0.0f));
        moveRightDoorHashTable.Add("time", doorMoveTime);
        moveRightDoorHashTable.Add("easetype", iTween.EaseType.easeInQuad);

        turnLeftHandleHashTable.Add("rotation", new Vector3(0.0f, 0.0f, 45.0f));
        turnLeftHandleHashTable.Add("time", handleTurnTime);
        turnLeftHandleHashTable.Add("easetype", iTween.EaseType.easeInBounce);

        turnRightHandleHashTable.Add("rotation", new Vector3(0.0f, 0.0f, -45.0f));
        turnRightHandleHashTable.Add("time", handleTurnTime);
        turnRightHandleHashTable.Add("easetype", iTween.EaseType.easeInBounce);
        
        // True unless the current screen is Puzzle. Example: current Puzzle gives false, so
        // PlayDoorAudio plays the long door clip.
        bool notGoingToPuzzle = (GameManager.CurrentGameScreen == GameScreenEnum.Puzzle) ? false : true;
        PlayDoorAudio(notGoingToPuzzle);

        float crapVolume = 1.0f;
        AudioClipEnum crapClip = AudioClipEnum.MUSIC_Peldelin_stickerbook;

        // When coming back from the sticker book, the opening track is started at volume 0 instead
        // of the sticker book track.
        if (GameManager.LastGameScreen == GameScreenEnum.StickerBook)
        {
            crapClip = AudioClipEnum.MUSIC_Peldelin_opening;
            crapVolume = 0.0f;
        }

        // Music restarts only when the sticker book is the current or the last screen.
        if (GameManager.CurrentGameScreen == GameScreenEnum.StickerBook || 
            GameManager.LastGameScreen == GameScreenEnum.StickerBook)
        {   
            AudioManager.PlayMusic(crapClip, 0, true, 0, 1, 128, 0, crapVolume);
        } 

        if (GameManager.CurrentGameScreen == GameScreenEnum.StickerBook)
        {
            // Entering the sticker book fades its track in over 1.5 s.
            StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_In, 1.5f));
        }
        
        iTween.RotateTo(effObjHandleLeftRotator, turnLeftHandleHashTable);
        // The right handle starts 0.25 s after the left; waiting the full handle time afterwards
        // means the doors start 1.25 s after the left handle.
        yield return new WaitForSeconds(0.25f);
        iTween.RotateTo(effObjHandleRightRotator, turnRightHandleHashTable);

        yield return new WaitForSeconds(handleTurnTime);

        iTween.MoveTo(effObjDoorLeft, moveLeftDoorHashTable);
        iTween.MoveTo(effObjDoorRight, moveRightDoorHashTable);

        // The doors get their 0.5 s slide plus one extra frame before phase 4 runs.
        yield return new WaitForSeconds(doorMoveTime);
        
        yield return null;

        GameManager.ExecuteLoadScreenTransitionPhase4();
    }
}
