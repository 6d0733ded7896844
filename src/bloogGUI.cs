/*
 * Draws an overlay texture on every GUI pass. Normally it covers the full screen. With notBlood,
 * it draws a square three eighths of the screen wide at a random horizontal slot. The texture
 * starts as screen_effect1 and changes to screen_effect2 after 0.3 seconds. The full-screen
 * version destroys itself after 0.6 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class bloogGUI : MonoBehaviour
{
    public Texture2D screen_effect1;
    public Texture2D screen_effect2;
    public Texture2D screen_effect;
    public bool flag;
    public bool notBlood;
    int random_ranger;
    float screen_width;
    float screen_height;

    public virtual void OnGUI()
    {
        if (notBlood)
            GUI.DrawTexture(
                new Rect(
                    Screen.width / 8 * random_ranger,
                    Screen.height / 8,
                    Screen.width / 8 * 3,
                    Screen.width / 8 * 3),
                screen_effect);
        else
            GUI.DrawTexture(
                new Rect(0, 0, Screen.width, Screen.height),
                screen_effect);
    }

    public virtual IEnumerator swaping()
    {
        screen_effect = screen_effect1;
        yield return new WaitForSeconds(0.3f);
        flag = true;
        screen_effect = screen_effect2;
    }

    public virtual void OnEnable()
    {
        if (notBlood)
        {
            flag = false;
            // Integer Random.Range excludes its upper bound, so the slot is 1 to 5. On a
            // 1000-pixel-wide screen, slot 5 puts the left edge at 125 * 5 = 625.
            random_ranger = UnityEngine.Random.Range(1, 6);
        }
    }

    public virtual void Start()
    {
        screen_width = Screen.width / 8;
        screen_height = Screen.height / 8;
        if (!notBlood) Destroy(gameObject, 0.6f);
    }

    public virtual void Update()
    {
        if (!flag) StartCoroutine_Auto(swaping());
    }
}
