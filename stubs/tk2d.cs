// Stand-in for the 2D Toolkit (tk2d) UI and sprite components that the game's scripts use:
// buttons with a press for the host, text meshes, sprites with a sprite collection, click sounds.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnClick;

    // The host's press: a touch down, then its release over the button.
    public void Press()
    {
        if (!gameObject.activeInHierarchy) return;
        if (OnDown != null) OnDown();
        if (OnClick != null) OnClick();
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    public void Commit()
    {
    }
}

public class tk2dSprite : MonoBehaviour
{
    // The sprite collection: each name gets its own id, in the order names are first asked for.
    private static readonly List<string> collection = new List<string>();

    public int spriteId;

    public int GetSpriteIdByName(string name)
    {
        if (!collection.Contains(name)) collection.Add(name);
        return collection.IndexOf(name);
    }

    public void SetSprite(string spriteName)
    {
        spriteId = GetSpriteIdByName(spriteName);
    }
}

public class tk2dUISoundItem : MonoBehaviour
{
    public AudioClip clickButtonSound;
}

public class tk2dUIAudioManager : MonoBehaviour
{
    private static tk2dUIAudioManager instance;

    public static tk2dUIAudioManager Instance
    {
        get
        {
            if (instance == null) instance = new GameObject("tk2dUIAudioManager").AddComponent<tk2dUIAudioManager>();
            return instance;
        }
    }

    public void Play(AudioClip clip)
    {
        AudioSource source = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
    }
}
