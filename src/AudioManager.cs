/*
 * Pauses and resumes all game audio through the global AudioListener pause flag, and remembers an
 * explicit mute choice.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void AudioManage(bool audioIsStop)
    {
        AudioListener.pause = audioIsStop;
        StaticVariables.muteMusic = audioIsStop;
    }

    public virtual void PauseMusic()
    {
        AudioListener.pause = true;
    }

    public virtual void PlayMusic()
    {
        // A temporary PauseMusic is undone only when the user has not muted through
        // AudioManage(true).
        if (!StaticVariables.muteMusic) AudioListener.pause = false;
    }
}
