/*
 * Pauses or resumes time scale, audio and sprite animation, together or separately; the shorter
 * overloads reuse their first flag for the channels they omit.
 */
using UnityEngine;

public static class PauseManager
{
    private static bool isPaused;

    public static void SetPaused(bool paused)
    {
        SetPaused(paused, paused, paused);
    }

    public static void SetPaused(bool paused, bool audioPause)
    {
        SetPaused(paused, audioPause, paused);
    }

    public static void SetPaused(bool timeScalePause, bool audioPause, bool animationPause)
    {
        Time.timeScale = timeScalePause ? 0f : 1f;
        AudioManager.PauseAllAudio(audioPause);
        PauseAnimations(animationPause);

        // Bitwise OR: paused if any channel was paused, so an audio-only pause still makes
        // IsPaused true.
        isPaused = timeScalePause | audioPause | animationPause;
    }

    public static void PauseAnimations(bool paused)
    {
        if (paused)
        {
            SpriteAnimationPump.StopAnimationPump();
        }
        else
        {
            SpriteAnimationPump.Instance.StartAnimationPump();
        }
    }

    public static bool IsPaused()
    {
        return isPaused;
    }
}
