/*
 * Each test reloads the scene with Host.Load and feeds Host.Frame lines of mouse x, mouse y and
 * key names, then checks the summary string it returns: camera position last, player velocity,
 * scale and position inside.
 */
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void MouseTurnsCameraAroundPlayerAndHidesCursor()
    {
        Cursor.visible = true;
        Host.Load();
        Assert.False(Cursor.visible);
        Assert.EndsWith("(0.00, 3.00, -9.00)", Host.Frame("0 0"));
        Assert.EndsWith("(3.00, 3.00, -6.00)", Host.Frame("-90 0"));
    }

    [Fact]
    public void RockPullsCameraIn()
    {
        Host.Load();
        Assert.EndsWith("(-1.57, 2.05, -6.00)", Host.Frame("90 0"));
        GameObject.Find("Rock").transform.position = new Vector3(-18, 13, -6);
        // Relative to the player this spot is (-18, 12, 0), six times the camera's (-3, 2, 0)
        // offset, so the rock stays on that line but too far off to cut in.
        Assert.EndsWith("(-3.00, 3.00, -6.00)", Host.Frame("90 0"));
    }

    [Fact]
    public void KeysMoveAlongCameraHeading()
    {
        Host.Load();
        // The y is 0 because the player starts on the floor, where Frame clears the gravity it has
        // just added.
        Assert.Contains("velocity (0.20, 0.00, 0.20)", Host.Frame("0 0 W D"));
        Host.Load();
        Host.Frame("-90 0");
        Assert.Contains("velocity (-0.20, 0.00, 0.20)", Host.Frame("-90 0 W D"));
    }

    [Fact]
    public void SpaceJumpsOnlyFromGround()
    {
        Host.Load();
        // Two frames drawn before one physics step.
        Input.keys = new() { KeyCode.Space };
        GameObject.Find("Player").SendMessage("Update");
        Assert.Contains("velocity (0.00, 0.80, 0.00)", Host.Frame("0 0 Space"));
        // This frame only loses Frame's gravity step of 9.81 × 0.02 ≈ 0.196, from 0.80 to 0.61, so
        // holding Space adds nothing while the player is above the floor.
        Assert.Contains("velocity (0.00, 0.61, 0.00)", Host.Frame("0 0 Space"));
    }

    [Fact]
    public void ShiftCrouchesUntilReleased()
    {
        Host.Load();
        Assert.Contains("scale (1.00, 0.70, 1.00)", Host.Frame("0 0 LeftShift"));
        Assert.Contains("scale (1.00, 1.00, 1.00)", Host.Frame("0 0"));
    }

    [Fact]
    public void FallReturnsToStart()
    {
        Host.Load();
        GameObject.Find("Player").transform.position = new Vector3(5, -3, 5);
        Assert.StartsWith("player (0.00, 1.00, -6.00)", Host.Frame("0 0"));
    }
}
