// Stand-in for 2D Toolkit's tk2dSprite, tk2dSpriteAnimator and tk2dSpriteAnimationClip:
// only the members the game scripts call; sprite names and the starting clip are set by the host.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();
    public int spriteId;

    public void SetSprite(int id)
    {
        spriteId = id;
    }

    // An unknown name leaves the current sprite unchanged.
    public void SetSprite(string name)
    {
        int id = GetSpriteIdByName(name);
        if (id >= 0)
        {
            spriteId = id;
        }
    }

    public int GetSpriteIdByName(string name)
    {
        return spriteNames.IndexOf(name);
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip CurrentClip;
    public bool Playing;

    public void Play(string name)
    {
        CurrentClip = new tk2dSpriteAnimationClip { name = name };
        Playing = true;
    }

    public void Stop()
    {
        Playing = false;
    }
}

public class tk2dSpriteAnimationClip
{
    public string name;
}
