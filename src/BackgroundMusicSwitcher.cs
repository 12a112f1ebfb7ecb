using UnityEngine;

/// <summary>
/// Hands a scene's music to the persistent SoundManager, which plays it on the Canvas source when
/// sound is on.
/// </summary>
public class BackgroundMusicSwitcher : MonoBehaviour
{
    public void PlayAudio(AudioClip clip)
    {
        SoundManager.instance.PlayBackgroundMusic(clip);
    }
}
