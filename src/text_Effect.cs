/*
 * Shrinks a Text's font size by one point per frame, jumping back to the starting size when it
 * reaches zero, for blinkTime real-time seconds after startEffect, then restores the size. Update
 * starts the effect by itself whenever the text colour is exactly red.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_Effect : MonoBehaviour
{
    Text effectText;
    int initialTextSize;
    private float timer;
    private float GlobelTimer;
    public float blinkTime;
    bool blink_enable;
    void Start()
    {
        initialTextSize = GetComponent<Text>().fontSize;
    }


    public void startEffect()
    {
        timer = Time.time;
        GlobelTimer = Time.realtimeSinceStartup;
        blink_enable = true;
    }



    void Update()
    {
        if (blink_enable)
        {
            blinkerOnPause();


        }
        else
        {
            if (GetComponent<Text>().color == Color.red)
            {
                startEffect();
            }
        }
    }

    void blinkerOnPause()
    {
        // Uses realtimeSinceStartup so the effect keeps running while the game is paused.
        if (Time.realtimeSinceStartup - GlobelTimer < blinkTime)
        {

            if (GetComponent<Text>().fontSize > 0)
                GetComponent<Text>().fontSize--;
            else GetComponent<Text>().fontSize = initialTextSize;
        }
        else
        {
            GetComponent<Text>().fontSize = initialTextSize;
            blink_enable = false;
        }


    }
}
