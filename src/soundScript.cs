/*
 * Chooses background music each frame from global game state and restarts the AudioSource only
 * when the wanted clip changes. It plays audioArray[2] while GameLogicTough is 5, otherwise
 * audioArray[0] with no enemies spawned and audioArray[1] with one or more. audioArray needs at
 * least three entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class soundScript : MonoBehaviour
{
    public AudioClip[] audioArray;
    public bool audioplay;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (StaticVariables.GameLogicTough == 5)
        {
            // Comparing the clip first keeps Play from restarting the track every frame.
            if (GetComponent<AudioSource>().clip != audioArray[2])
            {
                GetComponent<AudioSource>().clip = audioArray[2];
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (StaticVariables.EnemyNo_Instatntiate == 0)
            {
                if (GetComponent<AudioSource>().clip != audioArray[0])
                {
                    GetComponent<AudioSource>().clip = audioArray[0];
                    GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                // A negative enemy count matches neither branch and leaves the current clip
                // playing.
                if (StaticVariables.EnemyNo_Instatntiate > 0)
                {
                    if (GetComponent<AudioSource>().clip != audioArray[1])
                    {
                        GetComponent<AudioSource>().clip = audioArray[1];
                        GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
    }

    public virtual IEnumerator waitForFinishPlay()
    {
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        audioplay = false;
    }
}
