// Plays the scenes as the start builds them, a job a test.
using Cinemachine;
using UnityEngine;
using Xunit;

public class RaceTests
{
    StringWriter output = new();
    RaptorController r;

    /// <summary>
    /// Output is captured so lines from print and AudioSource.Play can be checked; every test
    /// starts in the race scene.
    /// </summary>
    public RaceTests()
    {
        Console.SetOut(output);
        Game.Start("SampleScene");
        r = Game.gm.raptor;
    }

    bool Animated(string name) => r.animator.bools[name];
    float Noise => r.cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain;

    [Fact]
    public void MenuTurnsUntilAKeyLoadsTheRaceAndEscapeQuits()
    {
        Game.Start("Menu");
        // 50 frames of 0.02 s make one second; with speed 45, the expected forward <0.71, 0, 0.71>
        // is a 45-degree turn about y.
        Assert.Equal("podium facing <0.71, 0.00, 0.71>", Game.Play("50"));
        Game.Play("escape");
        // A set gm shows that the escape press also loaded the race.
        Assert.True(Engine.quit && Game.gm != null);
    }

    [Fact]
    public void UpPushesTheBallAlongTheFacing()
    {
        Game.Play("50 right");
        // Turns right for 50 frames first, so the push moves the ball off the z axis.
        Assert.Contains("rider at <1.99, 0.15,", Game.Play("20 up"));
        Assert.True(Animated("isSkating") && r.roller.drag == r.groundDrag && Noise == 0);
    }

    [Fact]
    public void LeftAndRightLeanTheRiderAndTheCamera()
    {
        Game.Play("left");
        Assert.True(r.cam.m_Lens.Dutch == -10 && Animated("leaningLeft"));
        Game.Play("right");
        Assert.True(r.cam.m_Lens.Dutch == 10 && Animated("leaningRight") && !Animated("leaningLeft"));
    }

    [Fact]
    public void OllieThrowsTheBallUpOnlyFromTheGround()
    {
        Assert.Contains("<0.00, 0.15, 0.00>", Game.Play("50 up space"));
        Assert.True(Animated("isCrouching") && !Animated("isSkating"));
        // After the ollie, ten free frames leave the ball in the air.
        Assert.EndsWith("grounded False", Game.Play("10"));
        Assert.True(r.roller.drag == r.airDrag && Noise == 2.5f);
        Game.Play("10 space");
        // One frame with no keys releases space, so its key-up can be seen.
        Game.Play("");
        Assert.Equal(0, r.ollieStrength);
        Assert.EndsWith("grounded True", Game.Play("30"));
        Game.Play("10 up");
        Assert.True(r.roller.transform.position.z > 0 && Animated("isSkating"));
    }

    [Fact]
    public void BoosterPushesAlongThePathAndPrintsTheName()
    {
        // Puts the ball inside the booster at z 60.
        r.roller.transform.position = new(0, 1, 60);
        Assert.Contains("rider at <0.00, 0.15, 61.57>", Game.Play("2"));
        Assert.Contains("Ball", output.ToString());
    }

    [Fact]
    public void CabbagesRaiseTheSpeed()
    {
        // Puts the ball inside the cabbage cart at z 40.
        r.roller.transform.position = new(0, 1, 40);
        Game.Play("");
        Assert.True(r.accelForce == 120 && r.cam.GetCinemachineComponent<CinemachineTransposer>().m_ZDamping == 2.5f);
        r.accelForce = 30;
        Game.gm.collectCabbages();
        Assert.Equal(120, r.accelForce);
    }

    [Fact]
    public void CheckpointsCountOnceAndTheFifthFinishes()
    {
        // Z 0 takes the ball off checkpoint 1, so going back to 80 enters it again and tests that
        // it counts once; 100 to 160 are checkpoints 2 to 5.
        foreach (var z in new[] { 80, 0, 80, 100, 120, 140, 160 })
        {
            r.roller.transform.position = new(0, 1, z);
            Game.Play("");
        }
        // The finish is reported while the game keeps running; quit follows ten frames later.
        Assert.StartsWith("0.12 | 5 / 5 | FINISHED!", Game.Play("245"));
        Assert.False(Engine.quit);
        Game.Play("10");
        Assert.True(Engine.quit);
        Assert.Contains("Checkpoint 5 plays\nCOMPLETE", output.ToString());
    }
}
