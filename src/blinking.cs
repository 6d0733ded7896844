/*
 * Animates a UI Image or a GUITexture by fading its alpha in repeating cycles, and can slide the
 * object right and snap it back. Update drives the Image paths: blink cross-fades using game time,
 * and when activeWhenPaused is set, blink_pause or fast_blink_pause also set alpha from
 * realtimeSinceStartup, which keeps advancing when timeScale is zero. OnGUI handles the movement
 * and the GUITexture fade. Each timed path measures from its own stamp, clock or universalClock,
 * and resets that stamp at the end of a cycle.
 */
using UnityEngine;

public class blinking : MonoBehaviour
{

    private float clock;
    private float universalClock;
    public bool isGuitexture;
    public bool activeWhenPaused;
    UnityEngine.GUITexture gui;
    Color textureColor;
    public bool moving_item;
    public bool fast_blinking;
    Vector3 firstPos;
    Texture one;
    Texture two;
    void Start()
    {

        clock = Time.time;
        textureColor = Color.white;
        universalClock = Time.realtimeSinceStartup;
        if (isGuitexture)
        {
            gui = GetComponent<GUITexture>();
            // Makes a square one eighth of the screen width on each side; for example, a
            // 1920-pixel-wide screen gives 240 by 240.
            gui.pixelInset = new Rect(new Vector2(0, 0), new Vector2(Screen.width / 8, Screen.width / 8));
        }
        if (moving_item)
        {
            firstPos = transform.position;


        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGuitexture)
        {
            blink();
        }


        if (activeWhenPaused && !isGuitexture)
        {
            if (fast_blinking)
            {
                fast_blink_pause();
            }
            else
            {
                blink_pause();


            }
        }


    }
    void moveAlong()
    {
        transform.position += new Vector3(1, 0, 0);
    }
    /// <summary>
    /// Restarts the real-time cycles from zero alpha.
    /// </summary>
    public void start_time()
    {
        universalClock = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Half-second cycle: alpha rises from 0 to 0.25 over the first 0.25 s, then falls from 1
    /// toward 0.5 until 0.75 s, for example 0.75 at 0.5 s, and then the stamp resets.
    /// </summary>
    void fast_blink_pause()
    {
        if (Time.realtimeSinceStartup - universalClock < 0.25)
        {
            textureColor.a = (Time.realtimeSinceStartup - universalClock);
            GetComponent<UnityEngine.UI.Image>().color = textureColor;
        }
        else if (Time.realtimeSinceStartup - universalClock < 0.75 && Time.realtimeSinceStartup - universalClock > 0.25)
        {
            textureColor.a = 1 - (Time.realtimeSinceStartup - universalClock - 0.25f);
            GetComponent<UnityEngine.UI.Image>().color = textureColor;
        }
        else
        {
            universalClock = Time.realtimeSinceStartup;
        }


    }
    /// <summary>
    /// Two-second cycle: alpha climbs from 0 to 1 over the first second and falls back over the
    /// second, for example 0.5 at 1.5 s; at exactly 1 s the stamp resets.
    /// </summary>
    void blink_pause()
    {
        if (Time.realtimeSinceStartup - universalClock < 1)
        {
            textureColor.a = (Time.realtimeSinceStartup - universalClock);
            GetComponent<UnityEngine.UI.Image>().color = textureColor;
        }
        else if (Time.realtimeSinceStartup - universalClock < 2 && Time.realtimeSinceStartup - universalClock > 1f)
        {
            textureColor.a = 1 - (Time.realtimeSinceStartup - universalClock - 1);
            GetComponent<UnityEngine.UI.Image>().color = textureColor;
        }
        else
        {
            universalClock = Time.realtimeSinceStartup;
        }


    }
    /// <summary>
    /// After 1 s, a fade to 0 over half a second is requested on every frame; after 2 s, a fade to
    /// 0.5 is requested as well and clock restarts.
    /// </summary>
    void blink()
    {
        if ((Time.time - clock) > 1)
        {
            GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 0.5f, false);
        }



        if ((Time.time - clock) > 2)
        {
            GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0.5f, 0.5f, false);

            clock = Time.time;
        }
    }
    /// <summary>
    /// Moves 1 unit right per call until x passes the start by a quarter of the screen width in
    /// pixels, then snaps back to the start.
    /// </summary>
    private void OnGUI()
    {
        if (moving_item)
        {
            if (transform.position.x < firstPos.x + (Screen.width / 4))
            {
                moveAlong();
            }
            else
            {
                transform.position = firstPos;
            }
        }

        if (isGuitexture)
        {
            blink_texture();

        }
    }
    /// <summary>
    /// Same two-second rise and fall as blink_pause, but on game time and scaled to a peak of 0.3,
    /// for example 0.15 at 0.5 s.
    /// </summary>
    void blink_texture()
    {
        if ((Time.time - clock) < 1)
        {
            textureColor.a = (Time.time - clock) * 0.3f;
            GetComponent<GUITexture>().color = textureColor;
        }
        else if ((Time.time - clock) < 2)
        {
            textureColor.a = (1 - (Time.time - clock - 1)) * 0.3f;
            GetComponent<GUITexture>().color = textureColor;

        }
        else
        {
            clock = Time.time;
        }
    }


}
