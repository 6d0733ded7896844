/*
 * Tests the touch joystick. Touches are sent through Engine.Touch, one frame each, and the tests
 * check the player's position, facing, Move animator value and Joystick's static state.
 */
using System;
using UnityEngine;
using Xunit;

public class MovementTests
{
    /// <summary>
    /// A joystick only reacts to a finger that keeps moving, so Push resends a Moved touch before
    /// every frame.
    /// </summary>
    static void Push(Vector2 at, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Touch(at, TouchPhase.Moved);
            Build.Frames();
        }
    }

    [Fact]
    public void TheJoystickWalksThePlayerAlongItsFacingAndTurnsIt()
    {
        Build.Fresh();
        var p = Build.Player();
        var animator = p.GetComponent<Animator>();
        new GameObject("stick", typeof(Joystick));
        Engine.Touch(new Vector2(200, 200), TouchPhase.Began);
        Build.Frames();
        // 51 frames with the stick pushed straight up carry the player exactly 2 units along z.
        Push(new Vector2(200, 440), 51);
        Assert.Equal(2f, p.transform.position.z, 2);
        Assert.Equal(1, animator.GetInteger("Move"));
        Push(new Vector2(440, 200), 51);
        // Pushing right turns the player to a yaw of 120°.
        Assert.Equal(120f, p.transform.eulerAngles.y, 1);
        Engine.Touch(new Vector2(440, 200), TouchPhase.Ended);
        Build.Frames(2);
        Assert.Equal(0, animator.GetInteger("Move"));
        Assert.False(Joystick.actionOn);
    }

    [Fact]
    public void ASecondFingerTappingLeavesTheStickAndTheWalkAlone()
    {
        Build.Fresh();
        var p = Build.Player();
        new GameObject("stick", typeof(Joystick));
        Engine.Touch(new Vector2(200, 200), TouchPhase.Began);
        Build.Frames();
        Push(new Vector2(200, 440), 10);
        // Finger index 1 taps far to the right while finger 0 keeps pushing. After 20 pushes in
        // all, the stick still reads straight up, no action is set, and the walk reaches z 0.76
        // with no turn.
        Engine.Touch(new Vector2(1800, 100), TouchPhase.Began, 1);
        Push(new Vector2(200, 440), 1);
        Engine.Touch(new Vector2(1800, 100), TouchPhase.Ended, 1);
        Push(new Vector2(200, 440), 9);
        Assert.Equal((new Vector2(0, 1), false), (Joystick.position, Joystick.actionOn));
        Assert.Equal((0.76f, 0f), (MathF.Round(p.transform.position.z, 2), p.transform.eulerAngles.y));
    }
}
