using UnityEngine;

/// <summary>
/// This handles a single AnimatedSprite component.  Sometimes you want to set the sprite to run a certain 
/// animation in an interval, or just some random percentage cycle. This automates that for a well 
/// built animation, like swirling cloud, etc.
/// </summary>
public class AnimationAutomator : MonoBehaviour
{
    #region Inspector Attributes
    public enum AnimCycleEnum
    {
        AtRandom,           //  Within a short but random time
        AtTimedIntervals,   //  At a specific interval
		OneShot,			//  Only plays one time then stops - best for uv animation
        Max
    }

    // Animation Group1
    public string[] animsToPlay;  //  in the given animation group we want the list of animation names to play.
    public AnimCycleEnum[] animCycles;  //  play types ie random or intervals
    public float[] animIntervals;    //  length of time between animations (interval or max random)
    #endregion Inspector Attributes

    private PackedSprite mySprite;

    private float[] times;   //  list of time intervals associated with animations
    /// <summary>
    /// Start validates the setup. If any check fails, the component is disabled and times stays
    /// null, so Update never runs.
    /// </summary>
    private void Start()
    {
        // The order matters: CheckForAnimations reads mySprite.animations, so it must run after
        // CheckForSprite has set mySprite. The && stops at the first failure.
        if (CheckForEqualInfoArrayLengths() && CheckForSprite() && CheckForAnimations())
        {
            // Each countdown starts at its full interval, so nothing plays on the first frame.
            times = new float[animIntervals.Length];
            for (int i = 0; i < times.Length; i++)
            {
                times[i] = animIntervals[i];
            }
        }
    }

    private void Update()
    {

        // Index i in animsToPlay, animCycles, animIntervals and times describes one animation, and
        // each index runs as its own timer.
        for (int i = 0; i < times.Length; i++)
        {
            times[i] -= Time.deltaTime;
            if (times[i] <= 0)
            {
                // random and int
                switch (animCycles[i])
                {
                    case AnimCycleEnum.AtTimedIntervals:
                        times[i] = animIntervals[i];
                        break;
                    case AnimCycleEnum.AtRandom:
                        // The next wait falls between the interval and twice the interval. For
                        // example, an interval of 2 gives 2 to 4 seconds.
                        times[i] = animIntervals[i] + animIntervals[i] * Random.value;
                        break;
                    case AnimCycleEnum.OneShot:
                        // An infinite countdown never reaches zero again, so a one-shot plays
                        // exactly once.
                        times[i] = Mathf.Infinity;
                        PlayAnimationOneShot(animsToPlay[i]);
                        break;
                }

                // OneShot was already played in the switch, so this skip keeps it from playing
                // twice in one frame.
                if (animCycles[i] != AnimCycleEnum.OneShot)
                {
                    mySprite.PlayAnim(animsToPlay[i]);
                }
            }
        }
    }

    /// <summary>
    /// Checks for equal info array lengths
    /// </summary>
    /// <returns></returns>
    private bool CheckForEqualInfoArrayLengths()
    {
        bool success = true;

        if (animsToPlay.Length != animCycles.Length ||
            animsToPlay.Length != animIntervals.Length ||
            animCycles.Length != animIntervals.Length)
        {
            Debug.LogError("AnimationController on " + gameObject.name + " does not have equal sizes on all three arrays!");
            // Disabling stops Update, which indexes all three arrays with the same i.
            enabled = success = false;
        }

        return success;
    }
    
    /// <summary>
    /// Checks for sprite we need to command
    /// </summary>
    /// <returns></returns>
    private bool CheckForSprite()
    {
        bool success = true;

        //  get the animated sprite - this should be the same object this component is on
        mySprite = gameObject.GetComponent<PackedSprite>();
        if (mySprite == null)
        {
            Debug.LogError("AnimationController on " + gameObject.name + " could not find its PackedSprite!");
            enabled = success = false;
        }

        return success;
    }

    /// <summary>
    /// Plays the animation one shot.
    /// </summary>
    /// <param name="_animToPlay">_anim to play.</param>
    private void PlayAnimationOneShot(string _animToPlay)
    {
        mySprite.PlayAnim(_animToPlay);
    }

    /// <summary>
    /// Checks for animations that are included in animsToPlay list exist on the sprite
    /// </summary>
    /// <returns></returns>
    private bool CheckForAnimations()
    {
        bool success = true;
        bool animExists;

        foreach (string animNameToCheck in animsToPlay)
        {
            animExists = false;
            foreach (UVAnimation anim in mySprite.animations)
            {
                if (anim.name == animNameToCheck)
                {
                    animExists = true;
                    break;
                }
            }

            if (!animExists)
            {
                Debug.LogError(animNameToCheck + " not found in " + gameObject.name + "'s list of animations!");
                // The loop keeps going after a miss, so every missing name is logged, not just the
                // first.
                enabled = success = false;
            }
        }

        return success;
    }
}
