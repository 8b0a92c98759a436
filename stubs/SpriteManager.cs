// Stand-in for the SpriteManager sprite library (PackedSprite and its bases): a sprite holds a list
// of named frame animations and plays one at a time over game time, calling back when a one-shot
// animation ends. Nothing is drawn. Written from the game's calls.
using System;
using System.Globalization;
using UnityEngine;

[Serializable]
public class UVAnimation
{
    public string name;
    public int frameCount = 1;
    public float framerate = 30f;
    // 0 = play once, -1 = loop forever, n = play n more times.
    public int loopCycles;

    public UVAnimation()
    {
    }

    // "Name" or "Name:frames:fps:loop", as a view writes it.
    public UVAnimation(string spec)
    {
        string[] parts = spec.Split(':');
        name = parts[0].Trim();
        if (parts.Length > 1)
        {
            frameCount = int.Parse(parts[1], CultureInfo.InvariantCulture);
        }
        if (parts.Length > 2)
        {
            framerate = float.Parse(parts[2], CultureInfo.InvariantCulture);
        }
        if (parts.Length > 3)
        {
            loopCycles = int.Parse(parts[3], CultureInfo.InvariantCulture);
        }
    }

    // Length of one cycle in seconds.
    public float GetDuration()
    {
        return frameCount / framerate;
    }
}

public class SpriteAnimationPump
{
    public static readonly SpriteAnimationPump Instance = new SpriteAnimationPump();

    internal static bool running = true;

    public static void StopAnimationPump()
    {
        running = false;
    }

    public void StartAnimationPump()
    {
        running = true;
    }
}

public class SpriteBase : MonoBehaviour
{
    public delegate void AnimCompleteDelegate(SpriteBase sprite);

    int curAnimIndex = -1;
    bool playing;
    float frameTime;
    float framerate;
    int cyclesDone;
    AnimCompleteDelegate animComplete;

    int curFrame;

    public int CurAnimIndex
    {
        get { return curAnimIndex; }
        set
        {
            curAnimIndex = value;
            if (GetCurAnim() == null)
            {
                playing = false;
            }
        }
    }

    protected virtual UVAnimation[] AnimationList
    {
        get { return null; }
    }

    public void PlayAnim(string name)
    {
        UVAnimation[] list = AnimationList;
        for (int i = 0; list != null && i < list.Length; i++)
        {
            if (list[i] != null && list[i].name == name)
            {
                PlayAnim(i);
                return;
            }
        }
        Debug.LogWarning("Sprite " + gameObject.name + " has no animation " + name);
    }

    public void PlayAnim(int index)
    {
        UVAnimation[] list = AnimationList;
        if (list == null || index < 0 || index >= list.Length)
        {
            Debug.LogWarning("Sprite " + gameObject.name + " has no animation number " + index);
            return;
        }
        curAnimIndex = index;
        curFrame = 0;
        frameTime = 0f;
        cyclesDone = 0;
        framerate = list[index].framerate;
        playing = true;
    }

    public void StopAnim()
    {
        playing = false;
    }

    public UVAnimation GetCurAnim()
    {
        UVAnimation[] list = AnimationList;
        if (list == null || curAnimIndex < 0 || curAnimIndex >= list.Length)
        {
            return null;
        }
        return list[curAnimIndex];
    }

    // The delegate is called once, when the current one-shot animation ends.
    public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
    {
        animComplete = del;
    }

    public void SetFramerate(float fps)
    {
        framerate = fps;
    }

    void Update()
    {
        UVAnimation anim = GetCurAnim();
        if (!playing || anim == null || !SpriteAnimationPump.running || framerate <= 0f)
        {
            return;
        }
        frameTime += Time.deltaTime;
        float perFrame = 1f / framerate;
        while (playing && frameTime >= perFrame)
        {
            frameTime -= perFrame;
            if (curFrame < anim.frameCount - 1)
            {
                curFrame++;
                continue;
            }
            if (anim.loopCycles < 0 || cyclesDone < anim.loopCycles)
            {
                cyclesDone++;
                curFrame = 0;
                continue;
            }
            // A one-shot animation stays on its last frame; the callback may start another.
            playing = false;
            AnimCompleteDelegate del = animComplete;
            animComplete = null;
            if (del != null)
            {
                del(this);
            }
            break;
        }
    }
}

public class AutoSpriteBase : SpriteBase
{
    public UVAnimation[] animations = new UVAnimation[0];

    protected override UVAnimation[] AnimationList
    {
        get { return animations; }
    }

    public UVAnimation GetAnim(string name)
    {
        foreach (UVAnimation anim in animations)
        {
            if (anim != null && anim.name == name)
            {
                return anim;
            }
        }
        return null;
    }
}

public class PackedSprite : AutoSpriteBase
{
}
