/*
 * Drives small visual and input scripts frame by frame and checks what they leave behind. Each
 * test starts a new run with Build.Fresh, builds a bare object carrying the script and the fields
 * it reads, then advances with Build.Frames and reads recorded state: font size, the GUI.drawn
 * list of (Rect, Texture) pairs, light and camera flags, and local Euler angles. Screen size,
 * touches and Joystick.position are set directly before the frames that must see them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    [Fact]
    public void ATextThatTurnsRedPulsesAndReturnsToItsSize()
    {
        Build.Fresh();
        var text = new GameObject("warning", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        text.fontSize = 30;
        text.gameObject.AddComponent<text_Effect>().blinkTime = 0.5f;
        // One frame first, so the script has started before the colour changes.
        Build.Frames();
        text.color = Color.red;
        Build.Frames(5);
        Assert.True(text.fontSize < 30);
        text.color = Color.white;
        // Thirty frames after the colour is white again, the size must be back at exactly the 30
        // it was given.
        Build.Frames(30);
        Assert.Equal(30, text.fontSize);
    }

    [Fact]
    public void TheBloodOverlayFillsTheScreenAndGoesAfterSixTenths()
    {
        Build.Fresh();
        Screen.width = 1920;
        Screen.height = 1080;
        var blood = new GameObject("blood").AddComponent<bloogGUI>();
        blood.screen_effect1 = new Texture2D();
        blood.screen_effect2 = new Texture2D();
        // Fifty frames make one second here (see the fan test), so 25 frames is 0.5 s, when the
        // overlay should still be drawn over the whole 1920×1080 screen using screen_effect2.
        Build.Frames(25);
        Assert.Equal((new Rect(0, 0, 1920, 1080), (Texture)blood.screen_effect2), GUI.drawn[0]);
        // Eight more frames reach 0.66 s, past the six tenths after which the object must be gone;
        // the null check uses Unity's equality, which reports a destroyed object as null.
        Build.Frames(8);
        Assert.True(blood == null);
    }

    [Fact]
    public void TheLightningFlickersThenStaysDarkForFiveSeconds()
    {
        Build.Fresh();
        var flash = new GameObject("lightning", typeof(Light)).AddComponent<lightining>();
        flash.light1 = flash.GetComponent<Light>();
        bool was = flash.light1.enabled;
        int switches = 0;
        // Counts every on/off change of the light over roughly the first three seconds.
        for (; Time.time < 2.99f; Build.Frames())
        {
            if (flash.light1.enabled != was) switches++;
            was = flash.light1.enabled;
        }
        // It flickers, rerolling at most once per half second.
        Assert.InRange(switches, 1, 5);
        // Two extra frames move the clock just past three seconds before the dark period is
        // checked up to 7.99 s.
        Build.Frames(2);
        for (; Time.time < 7.99f; Build.Frames()) Assert.False(flash.light1.enabled);
    }

    [Fact]
    public void TheFanTurns120DegreesASecond()
    {
        Build.Fresh();
        var fan = new GameObject("fan").AddComponent<FanRotation>();
        // Fifty frames of 0.02 s are one second, so 120 degrees a second gives y = 120, compared
        // to two decimals.
        Build.Frames(50);
        Assert.Equal(120f, fan.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void TheWeaponButtonSitsBottomRightAndShowsTheBoxWhileTouched()
    {
        Build.Fresh();
        Screen.width = 1920;
        Screen.height = 1080;
        var button = new GameObject("weapon button", typeof(GUITexture)).AddComponent<AlignGUI>();
        button.weaponBox = new Texture2D();
        Build.Frames();
        // 1728 is 90% of 1920 and 54 is 5% of 1080; the button is 160 pixels square.
        Assert.Equal(new Rect(1728, 54, 160, 160), button.GetComponent<GUITexture>().pixelInset);
        // (1800, 100) lies inside the inset, which spans x 1728 to 1888 and y 54 to 214.
        Engine.Touch(new Vector2(1800, 100), TouchPhase.Began);
        Build.Frames();
        Assert.Equal((new Rect(0, 0, 1920, 1080), button.weaponBox), GUI.drawn[0]);
        Engine.Touch(new Vector2(1800, 100), TouchPhase.Ended);
        Build.Frames();
        // Once the touch has ended, nothing is drawn in the next frame.
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void TheCameraPivotFacesBackWhileTheJoystickIsPulledDown()
    {
        Build.Fresh();
        var pivot = new GameObject("pivot").AddComponent<CamarPivotControler>();
        // Pulling straight down must turn the pivot to 180 within one frame; pushing up returns it
        // to 0.
        Joystick.position = new Vector2(0, -1);
        Build.Frames();
        Assert.Equal(180f, pivot.transform.localEulerAngles.y, 2);
        Joystick.position = new Vector2(0, 1);
        Build.Frames();
        Assert.Equal(0f, pivot.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void TheSecondCameraTurnsOnWhenTheObjectIsSeen()
    {
        Build.Fresh();
        var sign = new GameObject("sign", typeof(Renderer)).AddComponent<Visbility>();
        sign.SecondCam = new GameObject("second camera", typeof(Camera)).GetComponent<Camera>();
        // Turning the Renderer off and on makes the object count as unseen or seen.
        sign.GetComponent<Renderer>().enabled = false;
        Build.Frames();
        Assert.False(sign.SecondCam.enabled);
        sign.GetComponent<Renderer>().enabled = true;
        Build.Frames();
        Assert.True(sign.SecondCam.enabled);
    }
}
