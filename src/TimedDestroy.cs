/*
 * Destroys its game object die_time seconds after the object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedDestroy : MonoBehaviour
{
    public float die_time;

    public virtual void Start()
    {
        Destroy(transform.gameObject, die_time);
    }

    public virtual void Update()
    {
    }
}
